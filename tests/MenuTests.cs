/*
 * Checks the menus by calling their handlers directly and reading the game's data and widgets.
 * Several tests restart and launch again to show that a purchase, selection or claim survives in
 * the saved data. A few set saved data before launching (mode, tutorial count, control,
 * attendance) to begin past the tutorial or on a chosen attendance day.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The main panel's MainUIManager, which holds the menu's sub-screens and its coin label.
	/// </summary>
	private static MainUIManager menu(MainGame game) { return game.mainPanel.GetComponent<MainUIManager>(); }

	/// <summary>
	/// A label flashes while its TweenColor is enabled; the tests read that as the sign of too few
	/// coins.
	/// </summary>
	private static bool flashing(UILabel label) { return label.GetComponent<TweenColor>().enabled; }

	[Fact]
	public void aTrainIsBoughtWithItsCoinsAndSelectedWhileTooFewCoinsOnlyFlash()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectCharacterButton");
		CharacterSelectManager trains = menu(game).characterSelectUI.GetComponent<CharacterSelectManager>();
		while (trains.trainNameLabel.text != "Sushi") tap("CharacterSelectManager", "onRightButton");
		// Selecting a train that isn't owned, with too few coins, only flashes the coin label and
		// shows no buy button.
		tap("CharacterSelectManager", "onSelectButton");
		Assert.True(flashing(menu(game).mainCoinLabel));
		Assert.False(trains.buyButton.activeSelf);

		// Lets a second of frames pass before the next attempt.
		Engine.run(1f);
		GameData.getInstance().playData.coinCount = 1500;
		tap("CharacterSelectManager", "onSelectButton");
		Assert.True(trains.buyButton.activeSelf);
		// The background button closes the buy offer without buying anything.
		tap("CharacterSelectManager", "onBuyBgButton");
		Assert.False(trains.buyButton.activeSelf);
		tap("CharacterSelectManager", "onSelectButton");
		// Sushi costs 1000 coins here (1500 leaves 500); selecting the train again makes it the
		// chosen one.
		tap("CharacterSelectManager", "onBuyButton");
		Assert.Equal(500, GameData.getInstance().playData.coinCount);
		tap("CharacterSelectManager", "onSelectButton");
		Assert.Equal(GameData.TRAIN_ID.sushi, GameData.getInstance().selectedTrain);
		Assert.Empty(Engine.errors);

		// After a restart, the selection, ownership and coin count come back from the saved data
		// alone.
		restart();
		game = launch();
		Assert.Equal(GameData.TRAIN_ID.sushi, GameData.getInstance().selectedTrain);
		Assert.True(GameData.getInstance().getTrainData(GameData.TRAIN_ID.sushi).isGet);
		Assert.Equal("500", menu(game).mainCoinLabel.text);
	}

	[Fact]
	public void aTailCellBuysItsTailAndSelectsIt()
	{
		MainGame game = launch();
		GameData.getInstance().playData.coinCount = 400;
		tap("MainUIManager", "onSelectCharacterButton");
		CharacterSelectManager trains = menu(game).characterSelectUI.GetComponent<CharacterSelectManager>();
		trains.tailObjectList[1].obj.GetComponent<CharacterTailCellManager>().onSelectTail();
		tap("CharacterSelectManager", "onSelectButton");
		tap("CharacterSelectManager", "onBuyButton");
		// Touching the bought tail's cell again selects it; 400 coins less its 300 price leaves
		// 100.
		trains.tailObjectList[1].obj.GetComponent<CharacterTailCellManager>().onSelectTail();
		Assert.Equal(100, GameData.getInstance().playData.coinCount);
		Assert.True(GameData.getInstance().getTailData(GameData.TAIL_ID.locomotive2).isActive);
		Assert.Equal(GameData.TAIL_ID.locomotive2, GameData.getInstance().selectedTail);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theCollectionShowsTheTrainOfTheChosenCell()
	{
		MainGame game = launch();
		GameData.getInstance().unlockTrain(GameData.TRAIN_ID.subway);
		tap("MainUIManager", "onSelectCharacterButton");
		tap("CharacterSelectManager", "onSelectCollectionButton");
		CollectionCellManager subway = null;
		// The subway cell is found by its trainID, not by its place in the list.
		foreach (CollectionCellManager cell in Engine.findAll<CollectionCellManager>()) {
			if (cell.trainID == GameData.TRAIN_ID.subway) subway = cell;
		}
		subway.selectCell();
		tap("CollectionManager", "onSelectButton");
		CharacterSelectManager trains = menu(game).characterSelectUI.GetComponent<CharacterSelectManager>();
		Assert.Equal("Subway", trains.trainNameLabel.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aCoinMapIsBoughtAndSelectedOrTooFewCoinsOpenTheCoinShop()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectMapButton");
		MapSelectManager maps = menu(game).mapSelectUI.GetComponent<MapSelectManager>();
		while (maps.mapNameLabel.text != "Factory") tap("MapSelectManager", "onRightButton");
		// With too few coins, selecting a map that isn't owned opens the coin shop.
		tap("MapSelectManager", "onSelectButton");
		Assert.True(game.coinShopUI.activeSelf);

		GameData.getInstance().playData.coinCount = 12000;
		tap("MapSelectManager", "onSelectButton");
		// Factory costs 10000 coins, so 12000 leaves 2000.
		tap("MapSelectManager", "onBuyButton");
		Assert.Equal(2000, GameData.getInstance().playData.coinCount);
		tap("MapSelectManager", "onSelectButton");
		Assert.Equal(GameData.MAP_ID.factory, GameData.getInstance().selectedMap);
		Assert.Empty(Engine.errors);

		restart();
		launch();
		Assert.Equal(GameData.MAP_ID.factory, GameData.getInstance().selectedMap);
		Assert.True(GameData.getInstance().getMapData(GameData.MAP_ID.factory).isGet);
	}

	[Fact]
	public void stageModeIsLockedBelowBest50()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectModeButton");
		// With the starting best score, choosing stage mode leaves NORMAL selected.
		tap("ModeSelectManager", "onRightButton");
		tap("ModeSelectManager", "onSelectButton");
		Assert.Equal(GameData.MODE_ID.NORMAL, GameData.getInstance().selectedMode);

		// A best score of 50 unlocks stage mode, and the choice is saved as the text "STAGE".
		GameData.getInstance().playData.bestScore = 50;
		tap("MainUIManager", "onSelectModeButton");
		tap("ModeSelectManager", "onRightButton");
		tap("ModeSelectManager", "onSelectButton");
		Assert.Equal(GameData.MODE_ID.STAGE, GameData.getInstance().selectedMode);
		Assert.Equal("STAGE", SaveData.getInstance().getData(SaveData.SAVE_DATA.SELECTED_MODE));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aClearedStageGetsAStarAndOpensTheNext()
	{
		// The save starts in stage mode past the tutorial with control type 0, so Start opens the
		// stage popup.
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MODE, "STAGE");
		SaveData.getInstance().setData(SaveData.SAVE_DATA.TUTORIAL_COUNT, "5");
		SaveData.getInstance().setData(SaveData.SAVE_DATA.CONTROL_TYPE, "0");
		SaveData.getInstance().updateSaveData();
		MainGame game = launch();
		tap("MainUIManager", "onSelectStartButton");
		Assert.True(game.stageModePopupUI.activeSelf);
		StageModeCellManager first = null;
		// The first cell that is active and enabled is taken, since inactive cells are in the list
		// too.
		foreach (StageModeCellManager cell in Engine.findAll<StageModeCellManager>()) {
			if (first == null && cell.isActiveAndEnabled) first = cell;
		}
		first.onSelectButton();
		tap("StageModeManager", "onSelectButton");
		// Sixty seconds of driving is enough to clear stage 1.
		Player.drive(game, 60f);
		tap("ResultMissionPopupManager", "onSelectNextButton");
		Assert.Equal(1, GameData.getInstance().stageModeLevelDic[GameData.MODE_STAGE_ID.STAGE_1]);
		Assert.Equal(1, GameData.getInstance().playData.bestStage);
		Assert.Empty(Engine.errors);

		restart();
		// initSaveData alone, without a launch, loads the saved data into the new GameData. There
		// the cleared stage keeps its level, and the selection has moved on to stage 2.
		SaveData.getInstance().initSaveData();
		Assert.Equal(1, GameData.getInstance().stageModeLevelDic[GameData.MODE_STAGE_ID.STAGE_1]);
		Assert.Equal(GameData.MODE_STAGE_ID.STAGE_2, GameData.getInstance().playData.selectedStageLevel);
	}

	[Fact]
	public void attendanceGivesTheDaysRewardOncePerDay()
	{
		MainGame game = launch();
		AttendPopupManager attend = Engine.findAll<AttendPopupManager>()[0];
		// The first claim of the day gives 300 coins.
		attend.onGetButtonTouch();
		Engine.run(1f);
		Assert.Equal(300, GameData.getInstance().playData.coinCount);
		// A second claim on the same day adds nothing.
		attend.onGetButtonTouch();
		Engine.run(1f);
		Assert.Equal(300, GameData.getInstance().playData.coinCount);
		Assert.Empty(Engine.errors);

		// Once the day has been claimed, the next launch creates no attendance popup.
		restart();
		launch();
		Assert.Empty(Engine.findAll<AttendPopupManager>());
	}

	[Theory]
	[InlineData(6)]
	[InlineData(15)]
	public void theSeventhDayGivesAMapAndTheSixteenthATrainThatTheUnlockPopupSelects(int attended)
	{
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_COUNT, attended.ToString());
		SaveData.getInstance().updateSaveData();
		MainGame game = launch();
		// Claiming day 7 (after 6) or day 16 (after 15) opens the unlock panel. Its select button
		// then selects the map or the train that was given.
		Engine.findAll<AttendPopupManager>()[0].onGetButtonTouch();
		Engine.run(2f);
		Assert.True(game.unlockPanel.activeSelf);
		tap("UnlockPopupManager", "onSelectButton");
		if (attended == 6) Assert.Equal(GameData.MAP_ID.snack, GameData.getInstance().selectedMap);
		else Assert.Equal(GameData.TRAIN_ID.cupcake, GameData.getInstance().selectedTrain);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aFinishedSetStartsTheNextAtItsFirstDayEvenAfterAQuitBeforeTheClaim()
	{
		SaveData.getInstance().initSaveData();
		// A count of 16 finishes a set. Launching moves it to the next set at its first day,
		// before anything is claimed.
		SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_COUNT, "16");
		SaveData.getInstance().updateSaveData();
		launch();
		Assert.Equal(1, GameData.getInstance().playData.attendSetCount);
		Assert.Equal(0, GameData.getInstance().playData.attendCount);

		// Quitting without claiming keeps the new set's first day: the popup still shows and the
		// counts stay the same.
		restart();
		launch();
		Assert.True(Engine.findAll<AttendPopupManager>()[0].gameObject.activeSelf);
		Assert.Equal(1, GameData.getInstance().playData.attendSetCount);
		Assert.Equal(0, GameData.getInstance().playData.attendCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theSystemLanguagePicksTextsAndTitle()
	{
		Environment.SetEnvironmentVariable("INFINITE_TRAIN_LANGUAGE", "Korean");
		try {
			MainGame game = launch();
			Assert.Equal(LanguageManager.LANGUAGE_TYPE.KOREAN, LanguageManager.getInstance().languageType);
			Assert.Equal("ui_main_title", game.mainTitle.spriteName);
		} finally {
			// Clearing the setting makes later tests fall back to English.
			Environment.SetEnvironmentVariable("INFINITE_TRAIN_LANGUAGE", null);
		}
	}
}
