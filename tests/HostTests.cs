/*
 * Drives the game only through the host's text commands and checks what the host prints, as a
 * player who sees nothing else would. The console is redirected into a buffer, so host() can
 * return just the text its commands printed. follow() reads that text and answers each [rail] hint
 * with a swipe or a tap. Dispose restores the console and clears the engine's show callbacks
 * before the base class deletes the saved data.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

// The start as a player uses it: the host's commands, and only what the host prints.
public class HostTests : GameTest, IDisposable
{
	private readonly StringWriter _printed = new StringWriter();
	private readonly TextWriter _console = Console.Out;

	public HostTests()
	{
		Console.SetOut(_printed);
		Program.print();
	}

	/// <summary>
	/// Redeclaring IDisposable on this class makes this Dispose the one called through the
	/// interface. It calls base.Dispose last, so the data folder is removed only after the console
	/// and callbacks are restored.
	/// </summary>
	public new void Dispose()
	{
		Console.SetOut(_console);
		Engine.onShow = (c, text) => { };
		Engine.onShown = (go, shown) => { };
		base.Dispose();
	}

	// Runs the commands, each with its frame, and returns what they printed.
	private string host(params string[] commands)
	{
		int from = _printed.GetStringBuilder().Length;
		foreach (string command in commands) {
			// When Program.run returns true, a 0.017-second wait follows, about one frame at 60
			// per second, so the command's effects are printed before the next command runs.
			if (Program.run(command)) Program.run("wait 0.017");
		}
		return _printed.ToString().Substring(from);
	}

	// A player who sees only what the host prints: answers each [rail] line with what it says, until
	// `until` is printed.
	private string follow(string until, float seconds)
	{
		StringBuilder seen = new StringBuilder();
		bool slide = GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.SLIDE;
		for (float t = 0; t < seconds && !seen.ToString().Contains(until); t += 0.05f) {
			// Answers can print new hints. Their text becomes the next round's input, so this loop
			// ends only when a round of answers prints nothing, and every round's text is added to
			// seen.
			for (string printed = host("wait 0.05"); printed != ""; ) {
				seen.Append(printed);
				string answered = "";
				// Group 1 is a hint's swipe direction and group 2 its turn side; group 3 is the
				// command a waiting hint names, which is run as given. In slide control a swipe
				// starts at 100,100 and ends at 100,200 for up, 0,100 for left or 200,100 for
				// right.
				foreach (Match hint in Regex.Matches(printed, @"\[rail\] [a-z ,]+: (up|left|right) \(turn (left|right)\)|\[rail\] waiting: (tap .+)")) {
					if (hint.Groups[3].Success) answered += host(hint.Groups[3].Value);
					else if (slide) answered += host("touch 100 100", hint.Groups[1].Value == "up" ? "touch 100 200" : hint.Groups[1].Value == "left" ? "touch 0 100" : "touch 200 100", "release");
					else answered += host(hint.Groups[2].Value == "left" ? "tap MainGame.onLeftButton" : "tap MainGame.onRightButton");
				}
				printed = answered;
			}
		}
		return seen.ToString();
	}

	[Fact]
	public void aPlayerWhoFollowsTheHintsClearsStage1TwiceInOneGame()
	{
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MODE, "STAGE");
		SaveData.getInstance().setData(SaveData.SAVE_DATA.TUTORIAL_COUNT, "5");
		SaveData.getInstance().updateSaveData();
		launch();
		int corners = -1;
		for (int play = 1; play <= 2; play++) {
			host("tap MainUIManager.onSelectStartButton", "tap StageModeCellManager#1.onSelectButton", "tap StageModeManager.onSelectButton");
			string run = follow("[shown] resultPanel", 60);
			host("wait 3", "tap ResultMissionPopupManager.onSelectNextButton");
			// Stage 1's level counts clears, so it equals the play number. The second run must
			// pass as many corners as the first did.
			Assert.Equal(play, GameData.getInstance().stageModeLevelDic[GameData.MODE_STAGE_ID.STAGE_1]);
			if (corners >= 0) Assert.Equal(corners, Regex.Matches(run, @"\[rail\] corner").Count);
			corners = Regex.Matches(run, @"\[rail\] corner").Count;
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void everyWaitIsHintedTheSameWayAsTheLastTooAndInButtonControlWithItsButton()
	{
		// A track whose revive after the tutorial waits for the same swipe as the tutorial's last wait.
		typeof(UnityEngine.Random).GetField("_random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(2));
		MainGame game = launch();
		host("tap MainUIManager.onSelectStartButton");
		string run = follow("mainScoreLabel: 100", 90);
		run += host("wait 10", "tap ContinueManager.onSelectVideo", "wait 1");
		MatchCollection waits = Regex.Matches(run, @"\[rail\] waiting: (\w+)");
		// With this seed there are exactly four waits, and the wait after the revive matches the
		// one before it.
		Assert.Equal(4, waits.Count);
		Assert.Equal(waits[2].Groups[1].Value, waits[3].Groups[1].Value);
		Assert.Empty(Engine.errors);

		restart();
		game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON, 0, 100, 1);
		host("tap MainUIManager.onSelectStartButton", "wait 1", "tap MainGame.onDashButton");
		run = follow("mainScoreLabel: 205", 60);
		// After score 200 the waiting hint must name a MainGame button to tap.
		Assert.Contains("[rail] waiting: tap MainGame.on", run.Substring(run.IndexOf("mainScoreLabel: 200")));
		Assert.Contains("mainScoreLabel: 205", run);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void tapReachesTheNthActiveScriptOfItsClassAndHandsOnAnIntArgument()
	{
		MainGame game = launch();
		GameData data = GameData.getInstance();
		data.updateMissionData(2, data.getMissionData(2).conditionCount, null, true);
		host("tap MainUIManager.onSelectMissionButton", "tap MissionCellManager#1.onSelectReward");
		Assert.Equal(100, data.playData.coinCount);
		host("tap MissionCellManager#3.onSelectReward");
		Assert.Equal(300, data.playData.coinCount);
		// With "#N" naming the Nth active script of a class, #4 matches none, and the host prints
		// a message instead of making a call.
		Assert.Contains("no MissionCellManager#4 in the scene", host("tap MissionCellManager#4.onSelectReward"));

		// The second tail costs the 300 coins just collected, leaving 0.
		host("tap MainUIManager.onSelectCharacterButton", "tap CharacterTailCellManager#2.onSelectTail", "tap CharacterSelectManager.onSelectButton", "tap CharacterSelectManager.onBuyButton");
		Assert.True(data.getTailData(GameData.TAIL_ID.locomotive2).isActive);
		Assert.Equal(0, data.playData.coinCount);
		data.unlockTrain(GameData.TRAIN_ID.roller);
		host("tap CharacterSelectManager.onSelectCollectionButton", "tap CollectionCellManager#5.selectCell", "tap CollectionManager.onSelectButton");
		Assert.Equal("Roller Coaster", game.mainPanel.GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().trainNameLabel.text);

		// Buying gems reaches the device as a call that the host prints, and the gem count stays
		// 0.
		Assert.Contains("[device] activity.unityCallBuyItem(1)", host("tap MainUIManager.onSelectGemShop", "tap GemShopManager.onSelectItem 1"));
		Assert.Equal(0, data.playData.gemCount);
		Assert.Empty(Engine.errors);
	}
}
