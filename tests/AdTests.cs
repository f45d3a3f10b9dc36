/*
 * Each test starts a fresh GameRun, drives it with player commands such as "back" and "tap X", and
 * checks three things: the log text it printed, the coin balance read back through
 * MyPlayerPrefsManager, and which scene objects are active. The tests cover the video reward
 * button falling through the ad networks, the interstitial and banner requests, the Facebook share
 * reward, the Tapjoy balance, the More Games list fetched from a local HTTP server, and the hint
 * and help dialogs. Which networks answer is set by the ads argument or by StubSettings.Ads.
 * Environment variables are process-wide, so each test that sets one clears it in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class AdTests
{
	const string TryTomorrow = "No more videos today. Please try again tomorrow.";
	const string Grid = "/UI Root/Camera/InAppAdScreen/Scrollview/Grid";

	/// <summary>
	/// Each search starts at the index where the previous line was found, so the lines must appear
	/// in this order. Because the search starts at the start of that match rather than its end, two
	/// equal consecutive lines can be satisfied by one occurrence.
	/// </summary>
	static void AssertInOrder(string printed, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			at = printed.IndexOf(line, at, StringComparison.Ordinal);
			Assert.True(at >= 0, "\"" + line + "\" not in order in:\n" + printed);
		}
	}

	/// <summary>
	/// Captures only what the action appended, for calls made straight on components instead of
	/// through Do; it assumes Printed only grows.
	/// </summary>
	static string PrintedBy(GameRun game, Action action)
	{
		int start = game.Printed.Length;
		action();
		return game.Printed.Substring(start);
	}

	[Fact]
	public void VideoButtonWalksFlurryAdColonyVungleTapjoyThenPaysOneCoinAVideoThreeADay()
	{
		using (GameRun game = new GameRun())
		{
			// With no networks enabled, one tap tries Flurry, AdColony, Vungle and Tapjoy in that
			// order, each printing its failure, and then shows the try-tomorrow toast.
			string printed = game.Do("back", "tap CoinShopButton", "tap VideoButton");
			AssertInOrder(printed, "My Flurry spaceDidFailToReceiveAdEvent: Move the Blocks - Video", "AdColony: no video available",
				"Vungle: no video available", "Tapjoy: no content for VideoPlacement");
			Assert.Equal(TryTomorrow, GameRun.Text("/UI Root/Camera/ToastMessage/Label"));
			StubSettings.Ads.Add("vungle");
			// Three paid videos take a fresh run's 21 coins to 24.
			game.Do("wait 4", "tap VideoButton", "tap VideoButton", "tap VideoButton");
			Assert.Equal(24, GameRun.Coins);
			Assert.Null(GameRun.Find("ToastMessage"));
			// The fourth tap of the day is refused before any network is asked, so coins stay 24
			// and nothing mentions Flurry.
			printed = game.Do("tap VideoButton");
			Assert.Equal(24, GameRun.Coins);
			Assert.DoesNotContain("Flurry", printed);
			Assert.Equal(TryTomorrow, GameRun.Text("/UI Root/Camera/ToastMessage/Label"));
		}
	}

	[Fact]
	public void FlurryAdColonyAndTapjoyVideosEachPayOneCoin()
	{
		// Each network is enabled alone, so one tap must be served by that network.
		foreach (string network in new[] { "flurry", "adcolony", "tapjoy" })
		{
			using (GameRun game = new GameRun(ads: network))
			{
				game.Do("back", "tap CoinShopButton", "tap VideoButton");
				// A fresh run starts with 21 coins, so the message shows what one video paid, for
				// example 22 - 21 = 1.
				Assert.True(22 == GameRun.Coins, network + " paid " + (GameRun.Coins - 21));
			}
		}
	}

	[Fact]
	public void InterstitialAfter70ShowsAsksFlurryThenTapjoyAndBannerWithoutAdHandsOn()
	{
		using (GameRun game = new GameRun())
		{
			// A stored count of 70 makes the next Start tap request an interstitial.
			MyPlayerPrefsManager.saveCountForInterstitial(70);
			string printed = game.Do("back", "tap StartButton");
			const string flurry = "My Flurry spaceDidFailToReceiveAdEvent: Move the Blocks - Interstitial";
			AssertInOrder(printed, flurry, "Tapjoy: no content for InterstitialPlacement");
			// Equal first and last index means the Flurry interstitial failure is printed exactly
			// once, with no retry loop.
			Assert.Equal(printed.IndexOf(flurry), printed.LastIndexOf(flurry));
			Assert.Equal(2, MyPlayerPrefsManager.loadCountForInterstitial());
			MyFlurryManager manager = GameRun.Find("FlurryManager").GetComponent<MyFlurryManager>();
			// An Empty banner size prints nothing at all, while a real Banner size makes the
			// network selector try another network after Flurry.
			Assert.Equal("", PrintedBy(game, () => manager.ShowBanner(MyBannerSizeEnum.Empty)));
			Assert.Contains("My AdNetworkSelect ShowBanner_TryAnother: flurry", PrintedBy(game, () => manager.ShowBanner(MyBannerSizeEnum.Banner)));
		}
	}

	[Fact]
	public void FacebookShareGivesTenCoinsOnceAlsoAfterARestartAndScreenshotPostsAnImage()
	{
		using (GameRun game = new GameRun())
		{
			// The screenshot post pays nothing (coins stay 21); only the app share pays, 21 → 31.
			string printed = game.Do("back", "tap CoinShopButton", "tap FacebookScreenshotButton");
			Assert.Contains("FB.API me/photos POST image, message", printed);
			Assert.Equal(21, GameRun.Coins);
			game.Do("tap FacebookAppShareButton");
			Assert.Equal(31, GameRun.Coins);
			Assert.False(GameRun.Find("FacebookAppShareButton").GetComponent<UIButton>().isEnabled);
			printed = game.Do("tap FacebookAppShareButton", "tap FacebookScreenshotButton");
			Assert.Equal(31, GameRun.Coins);
			Assert.Contains("FB.API me/photos POST image, message", printed);
			// Restart keeps the same DataPath, so the already-paid share flag survives and a
			// second share still leaves 31.
			using (GameRun second = game.Restart())
			{
				second.Do("tap CoinShopButton", "tap FacebookAppShareButton");
				Assert.Equal(31, GameRun.Coins);
			}
		}
	}

	[Fact]
	public void TapjoyConnectPaysTheBalanceOnceAndShowsTheNoticeWhenReady()
	{
		// A Tapjoy balance of 7 is paid during startup, 21 → 28, and the notice placement is shown
		// without any video placement.
		using (GameRun game = new GameRun(ads: "tapjoy", tapjoyBalance: 7))
		{
			Assert.Equal(28, GameRun.Coins);
			Assert.Contains("Tapjoy: shows NoticePlacement", game.Printed);
			Assert.DoesNotContain("Tapjoy: shows VideoPlacement", game.Printed);
			// Receiving earned money again must not pay the same balance twice.
			GameRun.Find("TapjoyManager").GetComponent<MyTapjoyManager>().TapjoyReceiveEarnedMoney();
			Assert.Equal(28, GameRun.Coins);
		}
	}

	[Fact]
	public void MoreGamesListsTheServersAppsATapOpensTheirUrlAResumeReloadsAndOfflineShowsVerifyInternet()
	{
		string apps = Path.GetTempFileName();
		// Each app is one line of four pipe-separated fields: name, description, image and URL.
		File.WriteAllText(apps, "Tile Garden|Calm.|a.png|http://company.example/apps/a\nPaper Boats|Fold.|b.png|http://company.example/apps/b\n");
		string root = AppDomain.CurrentDomain.BaseDirectory;
		// Walks up from the test binaries to the folder holding Game.sln, so the server script
		// path is relative to the repository root.
		while (!File.Exists(Path.Combine(root, "Game.sln")))
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/in_app_ad_server.py 0 \"" + apps + "\"");
		start.WorkingDirectory = root;
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		Process server = Process.Start(start);
		try
		{
			// Port 0 lets the server pick a free port. The last space-separated token of its first
			// output line is taken as host:port for the proxy.
			string line = server.StandardOutput.ReadLine();
			Environment.SetEnvironmentVariable("http_proxy", "http://" + line.Substring(line.LastIndexOf(' ') + 1));
			using (GameRun game = new GameRun())
			{
				string printed = game.Do("back", "tap MoreGamesButton", "tap 7001");
				// Grid children are named from 7000 upward, one per app line in file order.
				Assert.Equal("Tile Garden", GameRun.Text(Grid + "/7000/Name"));
				Assert.Equal("Paper Boats", GameRun.Text(Grid + "/7001/Name"));
				Assert.Contains("OpenURL http://company.example/apps/b", printed);
				Assert.Null(GameRun.Find("lbl_verifyInternet"));
				// A third app is appended so the next pause can show whether the list is fetched
				// again.
				File.AppendAllText(apps, "Kite Days|Fly.|c.png|http://company.example/apps/c\n");
				game.Do("pause");
				Assert.Equal("Kite Days", GameRun.Text(Grid + "/7002/Name"));
				game.Do("back");
				GameRun.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.InAppAdScreen);
				// Reopening the screen and resuming must reload without duplicating entries, so
				// exactly three children remain.
				UnityEngine.Engine.Broadcast("OnApplicationPause", false);
				game.Do("wait 1");
				Assert.Equal(3, GameRun.Find(Grid).transform.childCount);
				// With the stub offline, opening the screen again shows the verify-internet label
				// and clears the grid.
				Environment.SetEnvironmentVariable("STUB_OFFLINE", "1");
				game.Do("back", "tap MoreGamesButton");
				Assert.NotNull(GameRun.Find("lbl_verifyInternet"));
				Assert.Equal(0, GameRun.Find(Grid).transform.childCount);
			}
		}
		finally
		{
			server.Kill();
			Environment.SetEnvironmentVariable("STUB_OFFLINE", null);
			Environment.SetEnvironmentVariable("http_proxy", null);
			File.Delete(apps);
		}
	}

	[Fact]
	public void MoreGamesWithServerErrorShowsVerifyInternet()
	{
		// Binds port 0 only to learn a free loopback port, then stops listening, so requests
		// through this proxy are refused.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		listener.Stop();
		try
		{
			using (GameRun game = new GameRun())
			{
				game.Do("back", "tap MoreGamesButton");
				Assert.NotNull(GameRun.Find("lbl_verifyInternet"));
				Assert.Null(GameRun.Find("lbl_loading"));
				Assert.Equal(0, GameRun.Find(Grid).transform.childCount);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}

	[Fact]
	public void HintDialogOkAndCancelRunTheDelegateAndCloseAndHelpDialogCloses()
	{
		using (GameRun game = new GameRun())
		{
			MyScreensLoader loader = GameRun.Find("GameManager").GetComponent<MyScreensLoader>();
			List<bool> answers = new List<bool>();
			game.Do("back");
			foreach (string button in new[] { "OkButton", "CancelButton" })
			{
				loader.OpenDialogBox(MyScreensEnum.HintDialogBox);
				// The delegate is set after each opening because every open creates a new dialog;
				// Ok should record true and Cancel false.
				GameRun.Find("HintDialogBox").GetComponent<MyHintDialogBoxManager>().dialogBoxDelegate = answers.Add;
				game.Do("tap " + button);
				Assert.Null(GameRun.Find("HintDialogBox"));
			}
			Assert.Equal(new[] { true, false }, answers);
			loader.OpenDialogBox(MyScreensEnum.HintDialogBox);
			UnityEngine.GameObject ok = GameRun.Find("OkButton");
			// Two clicks sent straight to the listener must record only one answer, so the
			// expected list grows by a single true.
			UIEventListener.Get(ok).onClick(ok);
			UIEventListener.Get(ok).onClick(ok);
			game.Do("wait 1");
			Assert.Equal(new[] { true, false, true }, answers);
			loader.OpenDialogBox(MyScreensEnum.HelpDialogBox);
			// Closing the help dialog must return to the start screen without raising the exit
			// dialog.
			game.Do("tap /UI Root/Camera/HelpDialogBox/CloseButton");
			Assert.Null(GameRun.Find("HelpDialogBox"));
			Assert.NotNull(GameRun.Find("StartScreen"));
			Assert.Null(GameRun.Find("ExitDialogBox"));
		}
	}
}
