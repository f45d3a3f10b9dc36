/*
 * These tests play the level screens end to end. Before driving the UI, they seed the run's SQLite
 * files in its data folder: SolvedLevels in libgamestate.dll, boards in QUESTION of libquest.dll,
 * and the last played level. They then check which screens are active under the camera, the block
 * names and move count, stars, and coins. Seeding must happen after the GameRun is created,
 * because the run chooses the data folder.
 */
using System;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

public class PlayTests
{
	const string Blocks = "/UI Root/Camera/PlayScreen/Grid_Container/Block_Container";
	const string Camera = "/UI Root/Camera";

	/// <summary>
	/// Names of the active children, sorted.
	/// </summary>
	static string Names(string path)
	{
		// Uses activeSelf rather than activeInHierarchy and sorts ordinally, so the expected
		// strings list names in byte order, separated by single spaces.
		return string.Join(" ", GameRun.Find(path).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.Select(t => t.name).OrderBy(n => n, StringComparer.Ordinal));
	}

	static string Grid(string screen)
	{
		return Camera + "/" + screen + "/Scrollview/Grid";
	}

	static string[] Swipes(string moves)
	{
		// For example "up left" gives "swipe up" and "swipe left"; the moves must be separated by
		// single spaces.
		return moves.Split(' ').Select(m => "swipe " + m).ToArray();
	}

	static void Sql(GameRun game, string database, string sql, params object[] values)
	{
		using (SqliteConnection db = new SqliteConnection("URI=file:" + Path.Combine(game.DataPath, database)))
		{
			db.Open();
			SqliteCommand command = new SqliteCommand(sql, db);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Writes solved rows with 3 stars, e.g. "1-1-1 1-1-2".
	/// </summary>
	static void Solved(GameRun game, string levels)
	{
		// "1-2-3" binds category 1, stage 2 and level 3, with stars fixed at 3. int.Parse throws
		// on a part that is not a number.
		foreach (string level in levels.Split(' '))
			Sql(game, "libgamestate.dll", "insert into SolvedLevels values (@p0, @p1, @p2, 3)", level.Split('-').Select(n => (object)int.Parse(n)).ToArray());
	}

	[Fact]
	public void ChoosingCategoryStageAndLevelOpensThatLevelAndBackWalksTheChain()
	{
		using (GameRun game = new GameRun())
		{
			Solved(game, "1-1-1 1-1-2 1-1-3");
			game.Do("back", "tap StartButton");
			Assert.Equal("Category1 Category2", Names(Grid("ChooseCategoryScreen")));
			game.Do("tap Category1");
			// Solving all three levels of stage 1 shows 3/3 on stage 5001, while untouched stage
			// 5002 shows 0/3.
			Assert.Equal("3/3", GameRun.Text(Grid("ChooseStageScreen") + "/5001/ProgressBarText"));
			Assert.Equal("0/3", GameRun.Text(Grid("ChooseStageScreen") + "/5002/ProgressBarText"));
			game.Do("tap 5002");
			Assert.Equal("6001 6002 6003", Names(Grid("ChooseLevelScreen")));
			game.Do("tap 6002");
			Assert.Equal("Level: 1-2-2", GameRun.Text("LevelLabel"));
			// Each back step drops one screen, and every list screen comes with the TopBar, until
			// only StartScreen is left.
			foreach (string screens in new[] { "ChooseLevelScreen TopBar", "ChooseStageScreen TopBar", "ChooseCategoryScreen TopBar", "StartScreen" })
			{
				game.Do("back");
				Assert.Equal(screens, Names(Camera));
			}
		}
	}

	[Fact]
	public void SwipesMoveBlocksUntilATileOrBlockStopsThemAndRestartRedraws()
	{
		using (GameRun game = new GameRun())
		{
			// The board has rows separated by '|' and cells separated by ':'. Four rows of four
			// cells make the 16 Grid children checked below.
			Sql(game, "libquest.dll", "update QUESTION set question = @p0 where category = 1 and stage = 2 and level = 2",
				"1F:2F:1T:1T|1F:1T:1T:1F|1F:1F:2F:1F|1F:1F:2F:3F");
			MyDatabaseManager.SaveLastPlayLevelToDB(1, 2, 2);
			game.Do("back", "tap ContinueButton");
			// Each pair is a command and the expected active block names followed by the move
			// count. The repeated "swipe up" moves nothing and leaves the count at 3, and Restart
			// restores the start layout and sets the count to 0.
			string[][] steps = {
				new[] { "swipe down", "block2:3 block3:1 block3:2 block4:2 1" },
				new[] { "swipe right", "block2:3 block3:2 block4:1 block4:2 2" },
				new[] { "swipe up", "block2:2 block3:1 block4:1 block4:2 3" },
				new[] { "swipe up", "block2:2 block3:1 block4:1 block4:2 3" },
				new[] { "swipe left", "block1:2 block3:1 block3:2 block4:1 4" },
				new[] { "tap RestartButton", "block2:2 block3:1 block3:2 block4:1 0" } };
			foreach (string[] step in steps)
			{
				game.Do(step[0]);
				Assert.Equal(step[1], Names(Blocks) + " " + GameRun.Text("CountLabel"));
			}
			Assert.Equal(16, GameRun.Find("/UI Root/Camera/PlayScreen/Grid_Container/Grid").transform.childCount);
		}
	}

	[Fact]
	public void SolvingShowsTheEndDialogKeepsTheBestStarsAndNextOpensTheNextLevel()
	{
		using (GameRun game = new GameRun())
		{
			Solved(game, "1-1-1 1-1-2 1-1-3");
			game.Do("back", "tap StartButton", "tap Category1", "tap 5002");
			// Six and seven swipes both give 2 stars, and the later worse run keeps 2. Four swipes
			// then raise the label to 3, so the level list shows the best result.
			string[][] plays = {
				new[] { "right left right right up up", "2 **" },
				new[] { "left right right up left right up", "2 **" },
				new[] { "right right up up", "2 ***" } };
			foreach (string[] play in plays)
			{
				game.Do("tap 6002");
				game.Do(Swipes(play[0]));
				Assert.NotNull(GameRun.Find("EndLevelDialogBox"));
				game.Do("tap NextButton");
				Assert.Equal("Level: 1-2-3", GameRun.Text("LevelLabel"));
				game.Do("back");
				Assert.Equal(play[1], GameRun.Text(Grid("ChooseLevelScreen") + "/6002/Label"));
			}
		}
	}

	[Fact]
	public void StarsDropAtThirtyAndSeventyFivePercentAboveMinSteps()
	{
		using (GameRun game = new GameRun())
		{
			MyQuestionManager question = GameRun.Find("GameManager").GetComponent<MyQuestionManager>();
			MyScreensLoader loader = GameRun.Find("GameManager").GetComponent<MyScreensLoader>();
			game.Do("back");
			// Each case is count, min_steps and expected stars. 129/100 is 29% over and keeps 3
			// stars; 13/10 is 30% over and drops to 2; 174/100 is 74% over and keeps 2; 7/4 is 75%
			// over and drops to 1.
			foreach (int[] c in new[] { new[] { 129, 100, 3 }, new[] { 13, 10, 2 }, new[] { 174, 100, 2 }, new[] { 7, 4, 1 } })
			{
				question.count = c[0];
				question.min_steps = c[1];
				loader.OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
				game.Do("wait 0.5");
				Assert.Equal(c[2], new[] { "Star1", "Star2", "Star3" }.Count(star => GameRun.Find(star) != null));
				loader.GoBack();
				// Waiting zero seconds lets the dialog close before the next case opens another.
				game.Do("wait 0");
			}
		}
	}

	[Fact]
	public void LastLevelOfStageAndCategoryPayOnceAndLeadToTheirLists()
	{
		using (GameRun game = new GameRun())
		{
			Solved(game, "1-1-1 1-1-2 1-2-1 1-2-2");
			MyDatabaseManager.SaveLastPlayLevelToDB(1, 1, 3);
			game.Do("back", "tap ContinueButton");
			game.Do(Swipes("up left up"));
			game.Do("tap NextButton");
			// Finishing 1-1-3 completes stage 1, so the stage dialog follows and coins go from 21
			// to 26.
			Assert.Equal("EndStageDialogBox PlayScreen TopBar", Names(Camera));
			Assert.Equal(26, GameRun.Coins);
			game.Do("tap NextButton", "wait 1");
			Assert.Equal("ChooseStageScreen TopBar", Names(Camera));
			game.Do("tap 5002", "tap 6003");
			game.Do(Swipes("left up left up up"));
			game.Do("tap NextButton", "tap NextButton", "wait 1");
			Assert.Equal("EndCategoryDialogBox PlayScreen TopBar", Names(Camera));
			// Finishing 1-2-3 completes stage 2 and category 1, taking coins from 26 to 41.
			Assert.Equal(41, GameRun.Coins);
			game.Do("tap NextButton", "wait 2");
			Assert.Equal("ChooseCategoryScreen TopBar", Names(Camera));
			// Replaying 1-1-3 after the stage has been paid leads to the level list, and coins
			// stay 41.
			game.Do("tap Category1", "tap 5001", "tap 6003");
			game.Do(Swipes("up left up"));
			game.Do("tap NextButton");
			Assert.Equal("ChooseLevelScreen TopBar", Names(Camera));
			Assert.Equal(41, GameRun.Coins);
		}
	}

	[Fact]
	public void LastLevelOfTheGameShowsTheEndGameDialogThenTheStartScreen()
	{
		using (GameRun game = new GameRun())
		{
			Solved(game, "1-1-1 1-1-2 1-1-3 1-2-1 1-2-2 1-2-3 2-1-1 2-1-2");
			MyDatabaseManager.SaveNewSolvedStageToDB(1, 1);
			MyDatabaseManager.SaveNewSolvedStageToDB(1, 2);
			MyDatabaseManager.SaveNewSolvedCategoryToDB(1);
			MyDatabaseManager.SaveLastPlayLevelToDB(2, 1, 3);
			game.Do("back", "tap ContinueButton");
			game.Do(Swipes("up down left left up right up right"));
			game.Do("tap NextButton", "tap NextButton", "wait 1", "tap NextButton", "wait 2");
			Assert.Equal("EndGameDialogBox PlayScreen TopBar", Names(Camera));
			// From the starting 21 coins, finishing the game's last level brings the total to 36.
			Assert.Equal(36, GameRun.Coins);
			game.Do("tap NextButton");
			Assert.Equal("StartScreen", Names(Camera));
		}
	}

	[Fact]
	public void HintCostsACoinAndMakesTheFirstMoveOrExplainsWhyNot()
	{
		using (GameRun game = new GameRun())
		{
			MyDatabaseManager.SaveLastPlayLevelToDB(2, 1, 1);
			game.Do("back", "tap ContinueButton", "tap HintButton");
			// A hint makes the first move itself, so the count is 1, and it costs one coin, 21 →
			// 20.
			Assert.Equal("block1:3 block2:3 block4:5 1", Names(Blocks) + " " + GameRun.Text("CountLabel"));
			Assert.Equal(20, GameRun.Coins);
			MyPlayerPrefsManager.saveCoin(0);
			game.Do("tap HintButton");
			// With no coins the message is NoCoin, and Ok leads to the coin shop.
			Assert.Equal(Localization.Get("NoCoin"), GameRun.Text("Message"));
			game.Do("tap OkButton");
			Assert.Equal("CoinShopDialogBox PlayScreen TopBar", Names(Camera));
			MyPlayerPrefsManager.saveCoin(3);
			game.Do("back", "swipe left", "tap HintButton");
			// After the swipe left, the search finds no solution, so the message is NoSolution and
			// the 3 coins are kept.
			Assert.Equal(Localization.Get("NoSolution"), GameRun.Text("Message"));
			Assert.Equal(3, GameRun.Coins);
			game.Do("tap OkButton");
			Assert.Equal("PlayScreen TopBar", Names(Camera));
		}
	}
}
