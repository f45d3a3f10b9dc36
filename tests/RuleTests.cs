/*
 * These checks test game rules apart from the UI. They cover the move search on board strings, the
 * SQLite table helpers of MyDatabaseManager, the per-level hint rows in libhint.dll, and the daily
 * video limit kept in MyPlayerPrefsManager. All but the first two checks need a GameRun for its
 * data folder and scene objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void SearchGivesTheFirstMoveOfAShortestSolutionOrNothing()
	{
		MySearchAlgorithm search = new GameObject("Search").AddComponent<MySearchAlgorithm>();
		// Search returns the first move of a shortest solution, or an empty string when the board
		// cannot be solved.
		Assert.Equal("down", search.Search("1F:1F:1T:3F:1F|2F:1F:1T:3F:1F|2F:3F:1T:1F:1F|1F:1F:1F:1F:1F|1F:1F:1F:2F:1F"));
		Assert.Equal("up", search.Search("3F|1T|1F|1F"));
		Assert.Equal("", search.Search("3T:1F"));
		Assert.Equal("", search.Search("3F:2F:1T"));
	}

	static string[] Rows(SqliteDataReader reader)
	{
		List<string> rows = new List<string>();
		while (reader.Read())
			rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(i => reader[i])));
		reader.Close();
		return rows.ToArray();
	}

	[Fact]
	public void TableHelpersWriteReadSelectWithBoundValuesAndDelete()
	{
		MyDatabaseManager db = new MyDatabaseManager("URI=file:" + Path.GetTempFileName());
		db.CreateTable("t", new[] { "n", "s" }, new[] { "INT", "TEXT" }).Close();
		// The insert helpers take raw SQL literals, so text arrives already quoted, with quotes
		// doubled as in 'it''s'.
		db.InsertInto("t", new[] { "1", "'a'" }).Close();
		db.InsertIntoSpecific("t", new[] { "s", "n" }, new[] { "'it''s'", "2" }).Close();
		Assert.Equal(new[] { "1 a", "2 it's" }, Rows(db.ReadFullTable("t")));
		Assert.Equal(new[] { "2 it's" }, Rows(db.SelectWhere("t", new[] { "n", "s" }, new[] { "n", "s" }, new[] { ">", "=" }, new[] { "0", "it's" })));
		// SelectWhere binds its values, so this quoted text is compared literally and matches no
		// row.
		Assert.Empty(Rows(db.SelectWhere("t", new[] { "n" }, new[] { "s" }, new[] { "=" }, new[] { "a' OR 'a'='a" })));
		db.DeleteContents("t").Close();
		Assert.Empty(Rows(db.ReadFullTable("t")));
		// Arrays of unequal length reach SQLite as malformed statements and throw SqliteException.
		Assert.Throws<SqliteException>(() => db.SelectWhere("t", new[] { "n" }, new[] { "n", "s" }, new[] { "=" }, new[] { "1" }));
		Assert.Throws<SqliteException>(() => db.InsertIntoSpecific("t", new[] { "n" }, new string[0]));
		Assert.Throws<SqliteException>(() => db.CreateTable("u", new[] { "n" }, new string[0]));
		db.CloseSqlConnection();
	}

	static string[] Hints(GameRun game)
	{
		SqliteConnection connection = new SqliteConnection("URI=file:" + Path.Combine(game.DataPath, "libhint.dll"));
		connection.Open();
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = "select * from optionsState order by level";
		string[] rows = Rows(command.ExecuteReader());
		connection.Close();
		return rows;
	}

	[Fact]
	public void SaveHintsKeepsOneRowPerLevelAndRemoveHintsDeletesOnlyItsOwn()
	{
		using (GameRun game = new GameRun())
		{
			MyQuestionManager question = GameRun.Find("GameManager").GetComponent<MyQuestionManager>();
			question.category = 1;
			question.stage = 2;
			question.level = 3;
			// Saving twice for level 3 keeps one row holding the later value 2.
			question.saveHints(1);
			question.saveHints(2);
			question.level = 1;
			question.saveHints(5);
			Assert.Equal(new[] { "1 2 1 5 5", "1 2 3 2 2" }, Hints(game));
			// Only the row of the current level, level 1, is removed.
			question.removeHints();
			Assert.Equal(new[] { "1 2 3 2 2" }, Hints(game));
		}
	}

	static bool VideoAllowed(MyVideoAdManager video, int days)
	{
		// Stores a last-video date shifted by the given number of days, using 12-hour hh, and sets
		// the count to 3, the daily limit, before asking.
		MyPlayerPrefsManager.saveLastVideoDateTime(DateTime.Now.AddDays(days).ToString("MM-dd-yy hh:mm:ss", CultureInfo.InvariantCulture));
		MyPlayerPrefsManager.saveVideoPlayTimes(3);
		return video.verifyIfPlayVideo();
	}

	[Fact]
	public void VideoCountResetsOnANewDayAndTodayOrALaterDateRefuses()
	{
		using (new GameRun())
		{
			MyVideoAdManager video = GameRun.Find("VideoAdManager").GetComponent<MyVideoAdManager>();
			// A date from yesterday allows a video and resets the count to 0.
			Assert.True(VideoAllowed(video, -1));
			Assert.Equal(0, MyPlayerPrefsManager.loadVideoPlayTimes());
			Assert.False(VideoAllowed(video, 0));
			Assert.False(VideoAllowed(video, 1));
			// After the refusals, the stored date is expected to read today again, even though
			// tomorrow was written last.
			Assert.StartsWith(DateTime.Now.ToString("MM-dd-yy ", CultureInfo.InvariantCulture), MyPlayerPrefsManager.loadLastVideoDateTime());
		}
	}
}
