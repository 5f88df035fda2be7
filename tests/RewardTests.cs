/*
 * Tests missions and coin rewards. missionCells returns the active mission cells from top to
 * bottom, and the tests drive them through claims and videos. Other tests check the level-up bonus
 * paid on opening the mission screen and the slot and result videos on the score page that
 * playToTheScorePage reaches. The last test checks the maps getRandomMap draws for a given total
 * score.
 */
using System.Collections.Generic;
using StandIn;
using Xunit;

public class RewardTests : GameTest
{
	private static List<MissionCellManager> missionCells()
	{
		List<MissionCellManager> cells = Engine.findAll<MissionCellManager>().FindAll(c => c.isActiveAndEnabled);
		// Sorting by local y descending puts the topmost cell first, and the tests treat index 0
		// as mission 0.
		cells.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
		return cells;
	}

	[Fact]
	public void threeMissionsShowTheirProgressAndARunMovesThem()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectMissionButton");
		List<MissionCellManager> cells = missionCells();
		Assert.Equal(3, cells.Count);
		Assert.StartsWith("0/", cells[0].gaugeLabel.text);
		GameData.MissionInfo before = GameData.getInstance().getMissionData(0);
		GameData.ScoreData score = new GameData.ScoreData();
		score.score = 1000;
		score.tailCount = 80;
		GameData.getInstance().updateMissionScore(score, false);
		// Any of the three missions may be the one a 1000-point, 80-tail run advances, so the
		// check passes if any count grew.
		Assert.True(GameData.getInstance().getMissionData(0).nowCount > before.nowCount || GameData.getInstance().getMissionData(1).nowCount > 0 || GameData.getInstance().getMissionData(2).nowCount > 0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aCompleteMissionPays200DrawsANewOneAndWaitsWhileAnIncompleteOnePaysNothing()
	{
		MainGame game = launch();
		GameData data = GameData.getInstance();
		// Sets mission 0's count to its condition count, which makes it complete; cells[1] stays
		// incomplete, so its claim pays nothing.
		data.updateMissionData(0, data.getMissionData(0).conditionCount, null, true);
		tap("MainUIManager", "onSelectMissionButton");
		List<MissionCellManager> cells = missionCells();
		int coins = data.playData.coinCount;

		cells[1].onSelectReward();
		Assert.Equal(coins, data.playData.coinCount);

		cells[0].onSelectReward();
		Assert.Equal(coins + 200, data.playData.coinCount);
		// The claim counts one clear and draws a new mission 0 at zero, and the three missions
		// keep distinct types. A second claim while the complete mark shows pays nothing until the
		// video clears that mark.
		Assert.Equal(1, data.playData.missionClearCount);
		Assert.Equal(0, data.getMissionData(0).nowCount);
		List<GameData.MISSION_TYPE> types = new List<GameData.MISSION_TYPE>();
		for (int i = 0; i < 3; i++) {
			GameData.MissionInfo m = data.getMissionData(i);
			Assert.DoesNotContain(m.missionType, types);
			types.Add(m.missionType);
		}
		Assert.True(cells[0].complete.activeSelf);
		cells[0].onSelectReward();
		Assert.Equal(coins + 200, data.playData.coinCount);

		cells[0].showVideoAds();
		Engine.run(0.5f);
		Assert.False(cells[0].complete.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theFifthClaimRaisesTheMissionLevelAndPaysItsBonus()
	{
		MainGame game = launch();
		GameData data = GameData.getInstance();
		// Five clears are set before the mission screen opens. Opening it raises the level to 2,
		// resets clears to 0, pays 500 and shows the reward popup.
		data.playData.missionClearCount = 5;
		int coins = data.playData.coinCount;
		tap("MainUIManager", "onSelectMissionButton");
		Assert.Equal(2, data.playData.missionLevel);
		Assert.Equal(0, data.playData.missionClearCount);
		Assert.Equal(coins + 500, data.playData.coinCount);
		Assert.True(game.rewardPanel.activeSelf);
		Engine.run(1f);
		tap("RewardPopupManager", "onSelectClose");
		Assert.False(game.rewardPanel.activeSelf);
		Assert.Empty(Engine.errors);
	}

	// A run that crashes at its first corner, then the score page.
	private static MainGame playToTheScorePage()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		tap("MainUIManager", "onSelectStartButton");
		crash(game);
		tap("ResultMissionPopupManager", "onSelectNextButton");
		Engine.run(0.5f);
		return game;
	}

	[Fact]
	public void theSlotSpinsAfterTheVideoPaysItsCoinsThenCountsDown()
	{
		MainGame game = playToTheScorePage();
		int coins = GameData.getInstance().playData.coinCount;
		tap("RewardSlotButtonManager", "onSelectRewardSlotButton");
		tap("RewardSlotPopupManager", "onSelectVideo");
		Engine.run(10f);
		int won = GameData.getInstance().playData.coinCount - coins;
		// The slot's win must land between 100 and 500 and be saved; a second press of the slot
		// button must not reopen the slot.
		Assert.InRange(won, 100, 500);
		Assert.Equal(GameData.getInstance().playData.coinCount.ToString(), SaveData.getInstance().getData(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.True(game.rewardPanel.activeSelf);
		UnityEngine.Input.pressKey(UnityEngine.KeyCode.Escape);
		Engine.step(1f / 60f);
		Assert.False(game.rewardPanel.activeSelf);

		tap("RewardSlotButtonManager", "onSelectRewardSlotButton");
		Assert.False(game.rewardSlotUI.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theResultVideoPays200Coins()
	{
		MainGame game = playToTheScorePage();
		int coins = GameData.getInstance().playData.coinCount;
		tap("ResultScorePopupManager", "onSelectVideButton");
		Engine.run(1f);
		Assert.Equal(coins + 200, GameData.getInstance().playData.coinCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aMapTotalMissionIsDrawnOnAMapOfTheGameThatTheTotalScoreHasOpened()
	{
		GameData data = GameData.getInstance();
		SaveData.getInstance().initSaveData();
		data.playData.totalScore = 10000;
		// Fifty draws with a total score of 10000; each must name a known map whose maxExp is at
		// most 10000.
		for (int i = 0; i < 50; i++) {
			GameData.MAP_ID map = data.getRandomMap();
			Assert.True(data.mapInfoDic.ContainsKey(map.ToString()), map.ToString());
			Assert.True(data.mapInfoDic[map.ToString()].maxExp <= 10000);
		}
	}
}
