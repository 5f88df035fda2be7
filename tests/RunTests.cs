/*
 * Plays runs through Player and the game's own handlers and checks scoring, crashes, the two
 * control types, continue, pause, dash, the gear lever, the object pool, the tutorial wait, the
 * reminder popup and the bonus stage. Several tests restart and launch again within one test to
 * check what was saved.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void buttonRunTurnsAtCornersCollectsAndCrashesOnATurnWhereTheRailGoesOn()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		tap("MainUIManager", "onSelectStartButton");
		Player.drive(game, 40f);
		Assert.True(score(game) > 60, "score " + score(game));
		Assert.NotEqual("100", game.coinLabel.text);
		Assert.NotEqual("0/80", game.infectionLabel.text);
		Assert.False(game.resultPanel.activeSelf);

		while (Player.nextTurn(game) != null || Player.nextTurn(game, 2) != null) Player.drive(game, 1f / 60f);
		int turnedAt = score(game);
		game.onLeftButton();
		crash(game);
		Assert.True(game.resultPanel.activeSelf || game.continuePopupUI.activeSelf);
		Assert.True(score(game) <= turnedAt + 1, "turned at " + turnedAt + ", crashed at " + score(game));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void slideRunTurnsOnLongSwipesAndAShortOneIsIgnored()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.SLIDE);
		tap("MainUIManager", "onSelectStartButton");
		Player.drive(game, 20f);
		int before = score(game);
		Assert.True(before > 30, "score " + before);

		// Waits up to 600 frames, ten seconds, for a corner ahead, without input.
		for (int i = 0; i < 600 && Player.nextTurn(game) == null; i++) Engine.step(1f / 60f);
		GameData.HERO_WAY way = Player.nextTurn(game).Value;
		// A 20-unit swipe, against Player's 150, must be ignored, so the train misses the corner
		// and crashes.
		Player.swipe(way == GameData.HERO_WAY.UP ? new Vector2(0, 20) : way == GameData.HERO_WAY.LEFT ? new Vector2(-20, 0) : new Vector2(20, 0));
		crash(game);
		Assert.True(game.resultPanel.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void continueWithTooFewCoinsFlashesThenCloseGoesToResultsAnd500CoinsRevive()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON, 0, 10);
		tap("MainUIManager", "onSelectStartButton");
		driveUntilScore(game, 100);
		crash(game);
		Assert.True(game.continuePopupUI.activeSelf);
		int coins = GameData.getInstance().playData.coinCount;
		// There are too few coins for the 500-coin continue, so buying only flashes the gem label
		// and changes nothing.
		Assert.True(coins < 500);
		tap("ContinueManager", "onSelectBuy");
		Assert.True(game.continuePopupUI.GetComponent<ContinueManager>().gemLabel.GetComponent<TweenColor>().enabled);
		Assert.True(game.continuePopupUI.activeSelf);
		Assert.Equal(coins, GameData.getInstance().playData.coinCount);
		tap("ContinueManager", "onSelectClose");
		Engine.run(1f);
		Assert.True(game.resultPanel.activeSelf);

		// With 600 coins the second crash's buy takes 500, saves the new count and closes the
		// popup, and the run goes on.
		GameData.getInstance().playData.coinCount = 600;
		tap("MainUIManager", "onSelectStartButton");
		driveUntilScore(game, 100);
		crash(game);
		coins = GameData.getInstance().playData.coinCount;
		tap("ContinueManager", "onSelectBuy");
		Assert.Equal(coins - 500, GameData.getInstance().playData.coinCount);
		Assert.Equal((coins - 500).ToString(), SaveData.getInstance().getData(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.False(game.continuePopupUI.activeSelf);
		int revivedAt = score(game);
		Player.drive(game, 10f);
		Assert.True(score(game) > revivedAt, "revived at " + revivedAt);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void pauseIsIgnoredAtTheStartThenContinuesAfterTheCountOrGoesHomeAndSavesToggles()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		tap("MainUIManager", "onSelectStartButton");
		// A pause pressed right after start is ignored. After score 10 it takes effect, and three
		// seconds of driving leave the score unchanged.
		game.onPauseButton();
		Assert.False(GameData.getInstance().isPause);

		driveUntilScore(game, 10);
		game.onPauseButton();
		Assert.True(GameData.getInstance().isPause);
		int paused = score(game);
		Player.drive(game, 3f);
		Assert.Equal(paused, score(game));
		tap("PausePopupManager", "onSelectContinue");
		Player.drive(game, 5f);
		Assert.False(GameData.getInstance().isPause);
		Assert.True(score(game) > paused);

		// Escape pauses again, BGM is toggled and home is taken; after restart the saved toggle
		// reads off.
		Input.pressKey(KeyCode.Escape);
		Engine.step(1f / 60f);
		Assert.True(GameData.getInstance().isPause);
		tap("PausePopupManager", "onSelectBGM");
		tap("PausePopupManager", "onSelectHome");
		Assert.True(game.mainPanel.activeSelf);
		Assert.Empty(Engine.errors);

		restart();
		SaveData.getInstance().initSaveData();
		Assert.False(GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_BGM]);
	}

	[Fact]
	public void dashUsesATicketOrItsCoinPriceAndDrivesTheTrainTo200AndTooFewCoinsOpensTheShop()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON, 600, 100, 1);
		tap("MainUIManager", "onSelectStartButton");
		Engine.run(1f);
		// The dash uses the single ticket, saved as "0", and with no player input the train still
		// reaches 200 within 60 seconds.
		game.onDashButton();
		Assert.Equal("0", SaveData.getInstance().getData(SaveData.SAVE_DATA.DASH_TICKET));
		Engine.run(60f);
		Assert.True(score(game) >= 200, "score " + score(game));
		Assert.Empty(Engine.errors);

		restart();
		game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON, 600, 300, 0);
		tap("MainUIManager", "onSelectStartButton");
		Engine.run(1f);
		game.onDashButton();
		// With no ticket the dash is paid in coins, leaving "100" saved.
		Assert.Equal("100", SaveData.getInstance().getData(SaveData.SAVE_DATA.COIN_COUNT));

		restart();
		game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON, 600, 100, 0);
		tap("MainUIManager", "onSelectStartButton");
		Engine.run(1f);
		// With too few coins the power dash pauses the run and opens the coin shop, and coins stay
		// at 100.
		game.onPowerDashButton();
		Assert.True(GameData.getInstance().isPause);
		Assert.True(game.coinShopUI.activeSelf);
		Assert.Equal(100, GameData.getInstance().playData.coinCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theGearLeverStepsUpToTheTrainsMostGears()
	{
		SaveData.getInstance().initSaveData();
		// Roller is unlocked and selected in save data before launch. The lever's first press must
		// not reach max; the second must.
		GameData.getInstance().unlockTrain(GameData.TRAIN_ID.roller, true);
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TRAIN, GameData.TRAIN_ID.roller.ToString());
		SaveData.getInstance().updateSaveData();
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		tap("MainUIManager", "onSelectStartButton");
		Player.drive(game, 2f);
		SpeedLeverManager lever = game.speedPanel.GetComponent<SpeedLeverManager>();
		Assert.True(game.speedPanel.activeSelf);
		tap("SpeedLeverManager", "onPressLever");
		Assert.False(lever.leverMax.activeSelf);
		tap("SpeedLeverManager", "onPressLever");
		Assert.True(lever.leverMax.activeSelf);
		Player.drive(game, 5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void thePoolHandsOutAFreeObjectBeforeItsLastPlaceAndAfterARemoval()
	{
		launch();
		ObjectPoolManager pool = ObjectPoolManager.getInstance();
		ObjectPoolManager.OBJECT_TYPE type = ObjectPoolManager.OBJECT_TYPE.PVP_TICKET;
		pool.removeObject(type);
		List<MemoryPoolObject> objects = new List<MemoryPoolObject>();
		for (int i = 0; i < 4; i++) {
			objects.Add(new GameObject("ticket" + i).AddComponent<MemoryPoolObject>());
			pool.setObject(type, objects[i].gameObject);
		}
		// Three objects are taken and marked used, the fourth is marked directly and the first is
		// freed, so the next getObject must return the first.
		for (int i = 0; i < 3; i++) pool.getObject(type).GetComponent<MemoryPoolObject>().setUse();
		objects[3].setUse();
		objects[0].setUse(false);
		Assert.Same(objects[0].gameObject, pool.getObject(type));

		pool.resetObjectList(type);
		// After a reset, taking three and removing index 2, the next object handed out must be the
		// fourth.
		for (int i = 0; i < 3; i++) pool.getObject(type).GetComponent<MemoryPoolObject>().setUse();
		pool.removeObject(type, 2);
		Assert.Same(objects[3].gameObject, pool.getObject(type));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theFirstRunWaitsAtTheFirstCornersForTheRightSwipe()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectStartButton");
		// Up to forty half-second runs, twenty seconds in all, until the train waits for the
		// player.
		for (int i = 0; i < 40 && Player.awaited(game) == null; i++) Engine.run(0.5f);
		GameData.HERO_WAY way = Player.awaited(game).Value;
		int waiting = score(game);
		// Sends the wrong way: LEFT when UP is awaited, otherwise UP. The score must not move for
		// three seconds, and then normal driving carries on.
		Player.turn(game, way == GameData.HERO_WAY.UP ? GameData.HERO_WAY.LEFT : GameData.HERO_WAY.UP);
		Engine.run(3f);
		Assert.Equal(waiting, score(game));
		Player.drive(game, 15f);
		Assert.True(score(game) > waiting + 10, "score " + score(game));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theReminderPopupPausesTheRunUntilItIsClosed()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.SLIDE);
		// One tutorial and three low scores make the reminder popup pause the run within two
		// seconds of the start.
		GameData.getInstance().playData.tutorialCount = 1;
		GameData.getInstance().playData.lowScoreCount = 3;
		tap("MainUIManager", "onSelectStartButton");
		Engine.run(2f);
		Assert.True(GameData.getInstance().isPause);
		tap("TutorialPopupManager", "onClose");
		Assert.False(GameData.getInstance().isPause);
		Player.drive(game, 5f);
		Assert.True(score(game) > 0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aFullTailGaugeOpensTheBonusStageWhoseCoinsAddAndAVideoDoubles()
	{
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.BONUS_TAIL_COUNT, "80");
		SaveData.getInstance().updateSaveData();
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		tap("MainUIManager", "onSelectStartButton");
		crash(game);
		tap("ResultMissionPopupManager", "onSelectNextButton");
		int coins = GameData.getInstance().playData.coinCount;
		tap("ResultScorePopupManager", "onSelectBonusButton");
		Engine.run(1f);
		Assert.True(game.bonusPanel.activeSelf);
		// Sixteen seconds of frames at 60 per second, pressing left every 20 frames, which is
		// three presses a second.
		for (int i = 0; i < 60 * 16; i++) {
			if (i % 20 == 0) game.onLeftButton();
			Engine.step(1f / 60f);
		}
		Engine.run(3f);
		int won = GameData.getInstance().playData.coinCount - coins;
		Assert.True(won > 0);
		tap("ResultBonusPopupManager", "onSelectBonusVideo");
		Engine.run(0.5f);
		// The bonus video pays the stage's coins again, so the total is start plus twice the win.
		Assert.Equal(coins + 2 * won, GameData.getInstance().playData.coinCount);
		Assert.Empty(Engine.errors);
	}
}
