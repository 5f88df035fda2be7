using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty saved-data folder and an empty scene.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		// A fresh folder per test, so no saved data carries over from one test to the next.
		// Dispose deletes it with everything the game wrote there.
		dataPath = Path.Combine(Path.GetTempPath(), "infinite-train-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("INFINITE_TRAIN_DATA", dataPath);
		restart();
	}

	// What quitting and starting the game again does: an empty scene, and the game's plain singletons
	// as a new process has them; the saved data stays.
	protected static void restart()
	{
		Engine.reset();
		// GameData gets a new instance where the other singletons are cleared to null.
		renew(typeof(GameData), "_gameData", new GameData());
		renew(typeof(SaveData), "_saveData", null);
		renew(typeof(ObjectPoolManager), "_objectPoolManager", null);
		renew(typeof(GPGSManager), "_gpgsManager", null);
		renew(typeof(AchievementManager), "_achievementManager", null);
		renew(typeof(CombineBlockManager), "_combineBlockManager", null);
		renew(typeof(LanguageManager), "_languageManager", null);
		renew(typeof(GPGSGameSave), "_gameSave", null);
		// and the sign-in service's, as a new session of it has them.
		renew(typeof(GooglePlayGames.PlayGamesPlatform), "_instance", null);
	}

	private static void renew(Type type, string field, object value)
	{
		// GetField gives null for a renamed or non-static field, so this throws a
		// NullReferenceException instead of leaving stale state.
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	// The game as the host starts it: the scene, its first frame and the launch message.
	protected static MainGame launch()
	{
		Engine.onAdded = Program.wire;
		Program.createScene();
		// One frame runs before the launch message and one after it.
		Engine.step(1f / 60f);
		Engine.sendMessage("NativeConnect", "StartGame", Program.uuid());
		Engine.step(1f / 60f);
		return (MainGame)GameData.getInstance().getMainGame();
	}

	// Saved data as after the tutorial runs, then the launch.
	protected static MainGame launchAfterTutorial(GameData.CONTROL_TYPE control, int bestScore = 0, int coins = 100, int tickets = 0)
	{
		SaveData save = SaveData.getInstance();
		save.initSaveData();
		save.setData(SaveData.SAVE_DATA.TUTORIAL_COUNT, "5");
		save.setData(SaveData.SAVE_DATA.TUTORIAL_BUTTON_COUNT, "5");
		save.setData(SaveData.SAVE_DATA.CONTROL_TYPE, ((int)control).ToString());
		save.setData(SaveData.SAVE_DATA.BEST_SCORE, bestScore.ToString());
		save.setData(SaveData.SAVE_DATA.COIN_COUNT, coins.ToString());
		save.setData(SaveData.SAVE_DATA.DASH_TICKET, tickets.ToString());
		// Written before launch(), so the launch reads these values.
		save.updateSaveData();
		return launch();
	}

	protected static int score(MainGame game) { return int.Parse(game.mainScoreLabel.text); }

	protected static void driveUntilScore(MainGame game, int target)
	{
		// At most 600 drives of 0.5 s, which is 300 s of game time. The assert reports the score
		// reached.
		for (int i = 0; i < 600 && score(game) < target; i++) Player.drive(game, 0.5f);
		Assert.True(score(game) >= target, "score " + score(game));
	}

	// Runs without turning until the train has crashed at a corner and the next screen shows.
	protected static void crash(MainGame game)
	{
		// At most 40 × 0.5 s = 20 s. It asserts nothing, so callers check which screen showed.
		for (int i = 0; i < 40 && !game.resultPanel.activeSelf && !game.continuePopupUI.activeSelf; i++) Player.drive(game, 0.5f, false);
	}

	protected static void tap(string className, string methodName)
	{
		MonoBehaviour mb = Engine.findHandler(className);
		Assert.True(mb != null, "no " + className);
		// GetMethod finds only public methods, and the call passes no arguments. A missing name
		// gives null and throws here.
		mb.GetType().GetMethod(methodName).Invoke(mb, null);
	}

	public void Dispose()
	{
		Engine.reset();
		// A test's device hook, such as the one PlatformTests sets, must not outlive the test.
		Engine.onDevice = call => { };
		Directory.Delete(dataPath, true);
	}
}
