/*
 * Drives the settings popup through simulated taps and checks the results across restarts. It
 * covers toggled options and the Google Play sign-in button, with its achievements and leaderboard
 * score. It also covers coupon redemption against a local GameServer, cloud save and load, and the
 * coin shop, gem shop and e-mail calls sent to the device. Tests that change static Engine hooks,
 * the environment or a server reset them in a finally block, so later tests do not inherit them.
 */
using System;
using System.IO;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using Xunit;

public class SettingTests : GameTest
{
	/// <summary>
	/// Gets the SettingManager on the settings popup, which the login test uses to read the Google
	/// button's sprite.
	/// </summary>
	private static SettingManager settings(MainGame game) { return game.settingPopup.GetComponent<SettingManager>(); }

	[Fact]
	public void settingsChangedAndClosedAreThereAfterARestart()
	{
		MainGame game = launch();
		tap("MainUIManager", "onSelectSettingButton");
		// Each option is tapped once, and after the restart the asserts expect BGM and sound off,
		// vibrator on and BUTTON control.
		tap("SettingManager", "onSelectBGM");
		tap("SettingManager", "onSelectSound");
		tap("SettingManager", "onSelectVibrator");
		tap("SettingManager", "onSelectControl");
		tap("SettingManager", "onSelectClose");
		Assert.False(game.settingPopup.activeSelf);

		restart();
		launch();
		GameData data = GameData.getInstance();
		Assert.False(data.configInfo.isOnBGM);
		Assert.False(data.configInfo.isOnSound);
		Assert.True(data.configInfo.isOnVibrator);
		Assert.Equal(GameData.CONTROL_TYPE.BUTTON, data.playData.controlType);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theLoginButtonSignsOutAndInAndAchievementsAreRecorded()
	{
		MainGame game = launch();
		// Running one second lets the sign-in finish before the test checks the login and the
		// recorded ACHIEVEMENT_ID_1.
		Engine.run(1f);
		Assert.True(game.isGPGSLogin());
		Assert.Contains("ACHIEVEMENT_ID_1", PlayGamesPlatform.Instance.achievements);
		tap("MainUIManager", "onSelectSettingButton");
		// While signed in, the button shows the logout sprite; after a tap signs out, it shows the
		// login sprite.
		Assert.Equal("ui_setting_googleplay_logout", settings(game).googleLoginButton.GetComponent<UISprite>().spriteName);
		tap("SettingManager", "onGoogleLogin");
		Assert.False(game.isGPGSLogin());
		Assert.Equal("ui_setting_googleplay_login", settings(game).googleLoginButton.GetComponent<UISprite>().spriteName);
		tap("SettingManager", "onGoogleLogin");
		Engine.run(1f);
		Assert.True(game.isGPGSLogin());
		Assert.Equal("ui_setting_googleplay_logout", settings(game).googleLoginButton.GetComponent<UISprite>().spriteName);
		// The score is expected on the platform under LEADERBOARD_ID with the same value, 123.
		AchievementManager.getInstance().setScore(123);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("LEADERBOARD_ID", 123), PlayGamesPlatform.Instance.scores);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aCouponGrantsOnceAnUnknownOneIsRefusedAShortOneIgnoredAndNoServerIsANetworkError()
	{
		string folder = Path.Combine(dataPath, "server");
		string table = Path.Combine(dataPath, "coupons.txt");
		// Each table line holds a code and two numbers; the test expects TICKET05 to give 5 dash
		// tickets.
		File.WriteAllText(table, "COIN1000 1 1000\nTICKET05 11 5\n");
		// The environment variable points the game at the local server started on the same port.
		Environment.SetEnvironmentVariable("INFINITE_TRAIN_SERVER", "127.0.0.1:18391");
		GameServer server = new GameServer("127.0.0.1:18391", table, folder);
		server.serveInBackground();
		Engine.waitForNetwork = true;
		string message = null;
		// Keeps only the latest ShowMessageBox call, so each coupon attempt can be checked against
		// its message.
		Engine.onDevice = call => { if (call.Contains("ShowMessageBox")) message = call; };
		try {
			launch();
			tap("MainUIManager", "onSelectSettingButton");
			// Clears the message first, so a null afterwards shows that this attempt raised no
			// message box.
			Action<string> coupon = code => {
				message = null;
				tap("SettingManager", "onSelectCoupon");
				TouchScreenKeyboard.current.type(code);
				Engine.run(0.5f);
			};
			coupon("TICKET05");
			Assert.Equal(5, GameData.getInstance().playData.dashTicket);
			Assert.Contains(LanguageManager.getInstance().getMessage(GameData.MESSAGE_TYPE.COUPON_COMPLETE), message);
			// Using the same code a second time leaves the tickets at 5 and shows COUPON_USED
			// instead.
			coupon("TICKET05");
			Assert.Equal(5, GameData.getInstance().playData.dashTicket);
			Assert.Contains(LanguageManager.getInstance().getMessage(GameData.MESSAGE_TYPE.COUPON_USED), message);
			coupon("NOSUCHCD");
			Assert.Contains(LanguageManager.getInstance().getMessage(GameData.MESSAGE_TYPE.COUPON_NOT_USE), message);
			// A code shorter than the eight-character ones is expected to produce no message at
			// all.
			coupon("SHORT");
			Assert.Null(message);
			// With the server stopped, the COIN1000 request fails, and NETWORK_ERROR is expected.
			server.stop();
			coupon("COIN1000");
			Assert.Contains(LanguageManager.getInstance().getMessage(GameData.MESSAGE_TYPE.NETWORK_ERROR), message);
			Assert.Empty(Engine.errors);
		} finally {
			// Stopping the server again also covers the case where an assert failed before the
			// first stop.
			server.stop();
			Engine.waitForNetwork = false;
			Engine.onDevice = call => { };
			Environment.SetEnvironmentVariable("INFINITE_TRAIN_SERVER", null);
		}
	}

	[Fact]
	public void aCloudSaveIsRestoredByALoadThatQuitsAndTheNextStartHasItsCoins()
	{
		MainGame game = launch();
		Engine.run(1f);
		tap("MainUIManager", "onSelectSettingButton");
		tap("SettingManager", "onSelectSaveGame");
		tap("PopupManager", "onSelectYesButton");
		Engine.run(0.5f);
		// Confirming the save is expected to write the save file under dataPath/saved-games.
		Assert.True(File.Exists(Path.Combine(dataPath, "saved-games", "infinitetrain_savedata")));

		// The coins are changed after the save, so the restart can show whether the loaded save
		// replaced them.
		GameData.getInstance().playData.coinCount = 9999;
		GameData.getInstance().updateCoinCount(true);
		tap("SettingManager", "onSelectLoadGame");
		tap("PopupManager", "onSelectYesButton");
		Engine.run(0.5f);
		// Loading needs two yes confirmations and then an OK, after which the game asks to quit.
		tap("PopupManager", "onSelectYesButton");
		Engine.run(0.5f);
		tap("PopupManager", "onSelectOkButton");
		Assert.True(Engine.quitRequested);
		Assert.Empty(Engine.errors);

		restart();
		launch();
		// After the restart, the coins equal the saved 100 rather than 9999.
		Assert.Equal(100, GameData.getInstance().playData.coinCount);
	}

	[Fact]
	public void buyingCoinsIsRefusedUnpaidAndTheEMailReachesTheDevice()
	{
		string calls = "";
		// Every device call is logged on its own line, so later asserts can search for call names
		// and messages.
		Engine.onDevice = call => calls += call + "\n";
		try {
			MainGame game = launch();
			int timedOut = 0;
			// The panel with a one-second timeout is expected to close within 1.5 seconds, and the
			// callback count is asserted at the end.
			game.showConnectPanel("loading", 1f, () => timedOut++);
			Engine.run(1.5f);
			Assert.False(game.connectPanel.activeSelf);
			tap("MainUIManager", "onSelectCoinShop");
			Assert.True(game.coinShopUI.activeSelf);
			tap("CoinShopManager", "onSelectItem1");
			// Buying shows the connect panel, and the failed purchase must leave the coin count at
			// 100.
			Assert.True(game.connectPanel.activeSelf);
			Engine.run(0.5f);
			Assert.Contains("unityCallBuyItem", calls);
			Assert.Contains(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED), calls);
			Assert.Equal(100, GameData.getInstance().playData.coinCount);
			Assert.Equal(1, timedOut);
			tap("CoinShopManager", "onSelectClose");

			tap("MainUIManager", "onSelectGemShop");
			Assert.True(game.gemShopUI.activeSelf);
			tap("GemShopManager", "onSelectClose");
			Assert.False(game.gemShopUI.activeSelf);

			tap("MainUIManager", "onSelectSettingButton");
			tap("SettingManager", "onSelectEMail");
			Assert.Contains("unityCallSendEMail", calls);
			Assert.Empty(Engine.errors);
		} finally {
			Engine.onDevice = call => { };
		}
	}
}
