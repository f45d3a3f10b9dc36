using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartGivesCoinsCopiesDatabasesAndOpensStartScreen()
	{
		using (GameRun game = new GameRun(lang: "es_ES.UTF-8"))
		{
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
}
