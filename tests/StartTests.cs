/*
 * Plays through from launch to a finished run and checks that the best score is kept. The saved
 * data is set up before launch. The test starts a run, lets it end on the result panel, and then
 * checks the best score there and on the main menu after a restart.
 */
using StandIn;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void launchShowsMainMenuThenARunCrashesIntoResultsAndTheBestSurvivesARestart()
	{
		SaveData.getInstance().initSaveData();
		GameData.getInstance().playData.tutorialCount = 5;
		// The tutorial count is saved before launch, so the game starts with it already set.
		SaveData.getInstance().setData(SaveData.SAVE_DATA.TUTORIAL_COUNT, "5");
		SaveData.getInstance().updateSaveData();

		MainGame game = launch();
		Assert.True(game.mainPanel.activeSelf);
		Assert.Equal("100", game.mainPanel.GetComponent<MainUIManager>().mainCoinLabel.text);

		tap("MainUIManager", "onSelectStartButton");
		// Ten seconds of play are expected to end the run, with a positive score and the result
		// panel shown.
		Engine.run(10f);
		Assert.Empty(Engine.errors);
		int score = int.Parse(game.mainScoreLabel.text);
		Assert.True(score > 0);
		Assert.True(game.resultPanel.activeSelf);

		tap("ResultMissionPopupManager", "onSelectNextButton");
		Engine.run(1f);
		// The best-score label on the result panel must equal this run's score.
		Assert.Equal(score.ToString(), game.resultPanel.GetComponent<ResultPopupManager>().resultScorePanel.GetComponent<ResultScorePopupManager>().bestScoreLabel.text);

		restart();
		game = launch();
		// After the restart, the main menu shows the same best score.
		Assert.Equal(score.ToString(), game.mainBestLabel.text);
		Assert.Empty(Engine.errors);
	}
}
