/*
 * Drives the game through its UI handlers and checks what reaches the device layer. The
 * constructor routes every device call into a newline-separated log string, and each test searches
 * that log for the share intent, store links, analytics events or interstitial calls. runTo plays
 * one button-control run to a target score and leaves it on the results. Save data written before
 * launch sets the play count a test needs.
 */
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	private string calls = "";

	public PlatformTests()
	{
		// Each call is appended with a trailing newline, so consecutive calls show up joined by
		// "\n" in call order, which the video-ad check depends on.
		Engine.onDevice = call => calls += call + "\n";
	}

	/// <summary>
	/// Starts a run, drives it to at least the target score and crashes. It closes the continue
	/// popup if that opened, then runs one second so the result screens settle.
	/// </summary>
	private static void runTo(MainGame game, int target)
	{
		tap("MainUIManager", "onSelectStartButton");
		driveUntilScore(game, target);
		crash(game);
		if (game.continuePopupUI.activeSelf) tap("ContinueManager", "onSelectClose");
		Engine.run(1f);
	}

	[Fact]
	public void aNewBestOver200IsSharedAsAPngOfTheScreenThenTheResultsShow()
	{
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		runTo(game, 201);
		Assert.True(game.sharePopupUI.activeSelf);
		tap("SharePopupManager", "onShareButton");
		string[] pngs = Directory.GetFiles(dataPath, "*.png");
		Assert.Single(pngs);
		byte[] png = File.ReadAllBytes(pngs[0]);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, new ArraySegment<byte>(png, 0, 8));
		// Reads bytes 16 to 19 as a big-endian 32-bit integer, which is where the PNG header chunk
		// holds the image width; bytes 0, 0, 3, 32 give 800.
		Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
		Assert.Contains("ACTION_SEND", calls);
		Assert.Contains("startActivity", calls);
		tap("SharePopupManager", "onClose");
		Assert.True(game.resultPanel.activeSelf);
		Assert.False(game.sharePopupUI.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theReviewPopupAfterTheFifteenthPlayOpensTheReviewPageOrClosesToTheResults()
	{
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.PLAY_COUNT, "15");
		SaveData.getInstance().updateSaveData();
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		Assert.False(game.reviewPanel.activeSelf);
		runTo(game, 300);
		Assert.True(game.reviewPanel.activeSelf);
		tap("ReviewPopupManager", "moveReviewPage");
		// The review page is reached through the store details URI built from the game's package
		// name.
		Assert.Contains("market://details?id=" + GameData.getInstance().PACKAGE_NAME, calls);
		tap("ReviewPopupManager", "onClose");
		Assert.True(game.resultPanel.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theBackKeyOnTheMainMenuAsksToQuitAndYesQuits()
	{
		MainGame game = launch();
		tap("AttendPopupManager", "onGetButtonTouch");
		Engine.run(1f);
		tap("AttendPopupManager", "onOkButtonTouch");
		Engine.step(1f / 60f);
		Input.pressKey(KeyCode.Escape);
		Engine.step(1f / 60f);
		Assert.True(game.promotionPopupPanel.activeSelf);
		tap("PromotionPopupManager", "onSelectDownloadButton");
		// The download button must send the promoted app's package id to the device.
		Assert.Contains("com.pelrobex.InfiniteStaircase", calls);
		tap("PromotionPopupManager", "onSelectNoButton");
		Assert.False(game.promotionPopupPanel.activeSelf);
		Assert.False(Engine.quitRequested);

		Input.pressKey(KeyCode.Escape);
		Engine.step(1f / 60f);
		tap("PromotionPopupManager", "onSelectYesButton");
		Assert.True(Engine.quitRequested);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void analyticsGoOutAtTheLaunchAndAnInterstitialAfterPlays()
	{
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.PLAY_COUNT, "5");
		SaveData.getInstance().updateSaveData();
		MainGame game = launchAfterTutorial(GameData.CONTROL_TYPE.BUTTON);
		Assert.Contains("unityCallSendGoogleAnalytics(setting, control, control_button)", calls);
		// At most two plays, leaving the loop early once an interstitial call is in the log.
		for (int play = 0; play < 2 && !calls.Contains("unityCallShowInterstitial"); play++) {
			Engine.run(30f);
			runTo(game, 1);
			tap("ResultMissionPopupManager", "onSelectNextButton");
			Engine.run(1f);
		}
		Assert.Contains("unityCallShowInterstitial", calls);
		tap("MainUIManager", "onSelectMissionButton");
		tap("MissionCellManager", "showVideoAds");
		// The video-ad mission event must log the Firebase call directly before the Analytics one,
		// with nothing between them.
		Assert.Contains("activity.unityCallSendFirebase(ads, video, mission)\nactivity.unityCallSendGoogleAnalytics(ads, video, mission)", calls);
		Assert.Empty(Engine.errors);
	}
}
