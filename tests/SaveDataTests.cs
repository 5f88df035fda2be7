/*
 * Checks that the saved data survives a reload. The first test starts from a fresh store and
 * checks the starting coins, train and map. It then writes a new coin count and reads it back
 * after a reset. The second test saves a state from before the stage-70 update, then checks the
 * update's result and that a later stage choice survives another restart.
 */
using StandIn;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void firstStartOwnsLocomotiveAndGrasslandAndCoinsSurviveReload()
	{
		GameData game = GameData.getInstance();
		SaveData.getInstance().initSaveData();

		Assert.Equal(100, game.playData.coinCount);
		Assert.Equal(GameData.TRAIN_ID.locomotive, game.selectedTrain);
		Assert.Equal(GameData.MAP_ID.grassland, game.selectedMap);
		Assert.True(game.getTrainData(GameData.TRAIN_ID.locomotive).isGet);
		Assert.True(game.getMapData(GameData.MAP_ID.grassland).isGet);

		// The new count goes through setData as a string and is written by updateSaveData; both
		// steps are needed before the reset for it to be read back.
		game.playData.coinCount = 750;
		SaveData.getInstance().setData(SaveData.SAVE_DATA.COIN_COUNT, game.playData.coinCount.ToString());
		SaveData.getInstance().updateSaveData();

		Engine.reset();
		// Clearing the in-memory count means the next assert can pass only if initSaveData reads
		// 750 from stored data.
		game.playData.coinCount = 0;
		SaveData.getInstance().initSaveData();
		Assert.Equal(750, game.playData.coinCount);
	}

	[Fact]
	public void theStage70UpdateRunsOnceAndAStageChosenAfterItStays()
	{
		SaveData save = SaveData.getInstance();
		save.initSaveData();
		save.setData(SaveData.SAVE_DATA.BEST_STAGE, "69");
		// Removing this flag and saving the flag dictionary makes the stored state look as if the
		// stage update has not run yet.
		GameData.getInstance().onOffDic.Remove(GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL2);
		save.setData(SaveData.SAVE_DATA.ONOFF, save.getDictionaryToString(GameData.getInstance().onOffDic));
		save.updateSaveData();

		restart();
		SaveData.getInstance().initSaveData();
		// The stored best stage of 69 is expected back as 70 after the reload.
		Assert.Equal(70, GameData.getInstance().playData.bestStage);
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_STAGE_LEVEL, "5");
		SaveData.getInstance().updateSaveData();

		restart();
		SaveData.getInstance().initSaveData();
		// The stored "5" is expected back as STAGE_6 after the restart, and the flag saved on the
		// previous load keeps it from changing again.
		Assert.Equal(GameData.MODE_STAGE_ID.STAGE_6, GameData.getInstance().playData.selectedStageLevel);
	}
}
