/*
 * xUnit tests that start the game through GameRun, feed it input steps with Do, restart it, and
 * check scene objects, coins, texts and saved preferences. Some tests write preferences directly
 * through MyPlayerPrefsManager between steps, then restart or tap to see whether the game honours
 * them.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartGivesCoinsCopiesDatabasesAndOpensStartScreen()
	{
		using (GameRun game = new GameRun(lang: "es_ES.UTF-8", culture: "es-ES"))
		{
			// A first start under a Spanish locale grants coins and saves Spanish; after the
			// restart the count is still 21, so the grant is not repeated.
			Assert.Equal(21, GameRun.Coins);
			Assert.True(File.Exists(Path.Combine(game.DataPath, "libgamestate.dll")));
			Assert.Equal("Spanish", MyPlayerPrefsManager.loadLanguage());
			Assert.NotNull(GameRun.Find("StartScreen"));
			Assert.NotNull(GameRun.Find("DailyFreeCoinDialogBox"));
			using (GameRun second = game.Restart())
			{
				Assert.Equal(21, GameRun.Coins);
				Assert.Equal("Spanish", Localization.language);
			}
		}
	}

	static void SaveFreeCoinDate(int days)
	{
		// Invariant culture keeps day and month names and the AM/PM marker in English, whatever
		// culture the run uses.
		MyPlayerPrefsManager.saveLastFreeCoinDateTime(DateTime.Now.AddDays(days).ToString("ddd dd MMM h:mm tt yyyy", CultureInfo.InvariantCulture));
	}

	[Fact]
	public void DailyCoinOnANewDayButNotForALaterSavedDate()
	{
		using (GameRun game = new GameRun())
		{
			// A saved date one day back makes the next start offer the daily coin again.
			SaveFreeCoinDate(-1);
			using (game.Restart())
				Assert.NotNull(GameRun.Find("DailyFreeCoinDialogBox"));
			SaveFreeCoinDate(1);
			using (game.Restart())
			{
				// 22 is the 21 from the first start plus the coin from the previous restart; a
				// saved date one day ahead shows no dialog and adds nothing.
				Assert.Equal(22, GameRun.Coins);
				Assert.Null(GameRun.Find("DailyFreeCoinDialogBox"));
			}
		}
	}

	[Fact]
	public void SoundOffIsKeptAcrossAStartAndOnPlaysAgain()
	{
		using (GameRun game = new GameRun())
		{
			// The leading back closes the daily coin dialog that a first start opens.
			game.Do("back", "tap SoundOnButton");
			using (GameRun second = game.Restart())
			{
				Assert.Null(GameRun.Find("SoundOnButton"));
				// Do returns the run's output, and no "Sound " entry may appear while sound is
				// off.
				Assert.DoesNotContain("Sound ", second.Do("tap StartButton", "back"));
				Assert.Contains("Sound SoundClick", second.Do("tap SoundOffButton"));
				Assert.NotNull(GameRun.Find("SoundOnButton"));
			}
		}
	}

	[Fact]
	public void LanguageChoiceSwitchesTitleAndTextsAndIsKeptButCloseChangesNothing()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("back", "tap SelectLanguageButton", "tap CloseButton");
			Assert.Null(GameRun.Find("SelectLanguageDialogBox"));
			Assert.NotNull(GameRun.Find("TitleEnglish"));
			// Unity adds "(Clone)" to the names of instantiated objects.
			game.Do("tap SelectLanguageButton", "tap SpanishButton(Clone)");
			Assert.NotNull(GameRun.Find("TitleSpanish"));
			Assert.Null(GameRun.Find("TitleEnglish"));
			using (GameRun second = game.Restart())
			{
				second.Do("tap StartButton");
				Assert.Equal("Nivel: 1-1-1", GameRun.Text("LevelLabel"));
			}
		}
	}

	static void SaveLevelToPlay(int category, int stage, int level)
	{
		MyPlayerPrefsManager.saveCategoryToPlay(category);
		MyPlayerPrefsManager.saveStageToPlay(stage);
		MyPlayerPrefsManager.saveLevelToPlay(level);
	}

	[Fact]
	public void StartOpensTheTutorialLevelUntilThreeAreSolvedThenTheCategories()
	{
		using (GameRun game = new GameRun())
		{
			// These swipes solve two tutorial levels.
			game.Do("back", "tap StartButton", "swipe right", "tap NextButton", "swipe left", "swipe up", "tap NextButton", "back");
			SaveLevelToPlay(2, 2, 1);
			game.Do("tap StartButton");
			// The saved 2-2-1 is ignored while the tutorial is unfinished.
			Assert.Equal("Level: 1-1-3", GameRun.Text("LevelLabel"));
			game.Do("swipe up", "swipe left", "swipe up");
			using (GameRun second = game.Restart())
			{
				second.Do("tap StartButton");
				Assert.NotNull(GameRun.Find("ChooseCategoryScreen"));
				Assert.Null(GameRun.Find("PlayScreen"));
			}
		}
	}

	[Fact]
	public void ContinueOpensTheLastPlayedLevel()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("back", "tap StartButton", "swipe right", "tap NextButton", "back");
			SaveLevelToPlay(2, 2, 3);
			game.Do("tap ContinueButton");
			// Continue opens 1-1-2, the level reached in play, not the 2-2-3 written to the
			// preferences.
			Assert.Equal("Level: 1-1-2", GameRun.Text("LevelLabel"));
		}
	}

	[Fact]
	public void BackClosesDialogFirstWalksScreensAndEndsInTheExitDialog()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("back", "tap StartButton", "swipe right", "back");
			Assert.Equal("Level: 1-1-2", GameRun.Text("LevelLabel"));
			game.Do("tap CoinShopButton", "back");
			Assert.Null(GameRun.Find("CoinShopDialogBox"));
			Assert.NotNull(GameRun.Find("PlayScreen"));
			game.Do("back");
			Assert.Null(GameRun.Find("PlayScreen"));
			// At the start screen back opens the exit dialog, and its BackButton closes it again.
			game.Do("back", "tap BackButton");
			Assert.Null(GameRun.Find("ExitDialogBox"));
			Assert.NotNull(GameRun.Find("StartScreen"));
			game.Do("back", "tap ExitButton");
			Assert.True(Engine.QuitRequested);
		}
	}
}
