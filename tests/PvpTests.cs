/*
 * Exercises turn-based PvP without a real opponent. openTurnbase seeds the ticket save and opens
 * the turn-based popup, and friendMatch types a room name and starts a friend match. handshake
 * marks a connection step as both received and sent, and receive hands GPGSManager a JSON message
 * as if the other game sent it. Tests check the match menu rules, message parsing under a
 * comma-decimal culture, who goes first, ticket use, forfeits, result payouts and tier levels.
 */
using System;
using System.Globalization;
using System.Text;
using StandIn;
using UnityEngine;
using Xunit;

public class PvpTests : GameTest
{
	private static PvpPopupManager pvp(MainGame game) { return game.mainPanel.GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>(); }

	// The turn-based PvP popup, with the PvP tickets saved before the launch.
	private static MainGame openTurnbase(int tickets = 0)
	{
		Environment.SetEnvironmentVariable("INFINITE_TRAIN_RELAY_PORT", "18491");
		// Tickets are saved before launch; the default of zero is the case where a world match is
		// refused.
		SaveData.getInstance().initSaveData();
		SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_TICKET, tickets.ToString());
		SaveData.getInstance().updateSaveData();
		MainGame game = launch();
		Engine.run(1f);
		tap("MainUIManager", "onSelectPvpButton");
		tap("PvpSelectPopupManager", "onSelectTurnbase");
		return game;
	}

	private static void friendMatch(string room)
	{
		tap("PvpPopupManager", "onSelectFriendButton");
		tap("PvpPopupFriendManager", "openKeyboard");
		// One frame is stepped after typing, before friend match is pressed.
		TouchScreenKeyboard.current.type(room);
		Engine.step(1f / 60f);
		tap("PvpPopupManager", "onSelectFriendMatchButton");
	}

	// A step of the handshake, sent and answered by the other game.
	private static void handshake(GPGSManager.PVP_STATE state)
	{
		GPGSManager gpgs = GPGSManager.getInstance();
		gpgs.setPvpState(state);
		// Both acknowledgements are set after setPvpState, then 0.6 seconds of running let the
		// game act on them before the caller's checks.
		gpgs.connectStepList[(int)state][GPGSManager.REQUEST_STATE.RECEIVE_OK] = true;
		gpgs.connectStepList[(int)state][GPGSManager.REQUEST_STATE.SEND_OK] = true;
		Engine.run(0.6f);
	}

	private static void receive(string json)
	{
		GPGSManager.getInstance().OnRealTimeMessageReceived(true, "other", Encoding.Default.GetBytes(json));
	}

	[Fact]
	public void aWorldMatchNeedsATicketAFriendMatchNoneAndALongRoomNameIsAnInputError()
	{
		MainGame game = openTurnbase();
		tap("PvpPopupManager", "onSelectWorldMatchEasyButton");
		// With no ticket the world-match button only starts the ticket label's color tween and
		// leaves the match panel closed.
		Assert.True(pvp(game).pvpWorldPanel.GetComponent<PvpPopupWorldManager>().pvpTicketLabel.GetComponent<TweenColor>().enabled);
		Assert.False(pvp(game).pvpMatchPanel.activeSelf);

		// A name of more than twenty characters opens an error popup instead of a match; once it
		// is closed, a short name starts the match with no ticket.
		friendMatch("a room name longer than twenty");
		Assert.True(game.popupPanel.activeSelf);
		Assert.False(pvp(game).pvpMatchPanel.activeSelf);
		tap("PopupManager", "onSelectOkButton");
		friendMatch("room42");
		Assert.True(pvp(game).pvpMatchPanel.activeSelf);
		Assert.True(GPGSManager.getInstance().pvpData.isFriendPvp);
		GPGSManager.getInstance().leaveRoom();
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theOtherGamesMessagesShowItsPlayerAndItsEmoticon()
	{
		MainGame game = openTurnbase();
		friendMatch("alone");
		GPGSManager.getInstance().OnRoomConnected(true);
		Assert.Equal(GPGSManager.PVP_STATE.INSERT_ROOM, GPGSManager.getInstance().pvpData.pvpState);
		// A type 1 message carries the opponent's profile, and its train name must come out as the
		// TRAIN_ID enum.
		receive("{\"reqtype\":\"0\",\"type\":\"1\",\"train\":\"shark\",\"win\":\"7\",\"lose\":\"2\",\"userid\":\"u2\",\"name\":\"rival\"}");
		Assert.Equal(GameData.TRAIN_ID.shark, GPGSManager.getInstance().enemyInfo.trainID);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE uses a comma as its decimal separator, so "1.5" must still parse to 1.5f there.
		// The culture is restored in finally.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			GPGSManager.getInstance().setPvpState(GPGSManager.PVP_STATE.READY_GAME);
			receive("{\"reqtype\":\"0\",\"type\":\"4\",\"stage\":\"3\",\"speed\":\"1.5\"}");
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(1.5f, GPGSManager.getInstance().pvpData.stageSpeed);
		GPGSManager.getInstance().leaveRoom();
		Assert.Equal(7, GPGSManager.getInstance().enemyInfo.winCount);
		Assert.Equal("rival", pvp(game).pvpMatchPanel.GetComponent<PvpPopupMatchManager>().enemyNameLabel.text);

		// A type 11 message with sequence 2 shows the opponent's emoticon as the smile sprite of
		// the shark train received earlier; it must hide within three seconds.
		receive("{\"reqtype\":\"0\",\"type\":\"11\",\"sequence\":\"2\"}");
		EmoticonManager emoticon = game.getPvpTopUI().GetComponent<PvpGameUIManager>().enemyEmoticonIcon.GetComponent<EmoticonManager>();
		Assert.True(emoticon.gameObject.activeSelf);
		Assert.Equal("ui_pvp_talk_shark_smile", emoticon.GetComponent<UISprite>().spriteName);
		Engine.run(3f);
		Assert.False(emoticon.gameObject.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theHigherCountGoesFirstAndOnEqualCountsTheMoreWins()
	{
		MainGame game = openTurnbase();
		friendMatch("alone");
		GPGSManager gpgs = GPGSManager.getInstance();
		game.setActiveGPGS(true);
		// Sets both random counts and both win counts, then replays CHECK_FIRST. 5 against 3 goes
		// first and 3 against 5 does not. In a 4 to 4 tie the side with 9 wins against 2 goes
		// first.
		Action<int, int, int, int> check = (mine, theirs, myWins, theirWins) => {
			gpgs.playerInfo.randomCount = mine;
			gpgs.enemyInfo.randomCount = theirs;
			GameData.getInstance().playData.pvpWinCount = myWins;
			gpgs.enemyInfo.winCount = theirWins;
			handshake(GPGSManager.PVP_STATE.CHECK_FIRST);
		};
		check(5, 3, 0, 0);
		Assert.True(gpgs.playerInfo.isFirst);
		check(3, 5, 0, 0);
		Assert.False(gpgs.playerInfo.isFirst);
		check(4, 4, 9, 2);
		Assert.True(gpgs.playerInfo.isFirst);
		Assert.False(gpgs.enemyInfo.isFirst);
		gpgs.leaveRoom();
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void aWorldMatchUsesItsTicketWhenTheGameStarts()
	{
		MainGame game = openTurnbase(2);
		tap("PvpPopupManager", "onSelectWorldMatchEasyButton");
		Assert.True(pvp(game).pvpMatchPanel.activeSelf);
		GPGSManager gpgs = GPGSManager.getInstance();
		game.setActiveGPGS(true);
		handshake(GPGSManager.PVP_STATE.READY_GAME);
		// Reaching READY_GAME spends one of the two tickets, leaving "1" saved.
		Assert.Equal("1", SaveData.getInstance().getData(SaveData.SAVE_DATA.PVP_TICKET));
		Assert.True(game.gameTopUI.activeSelf);
		gpgs.leaveRoom();
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void anOpponentWhoLeavesAMatchLosesByForfeitEachTimeInOneGame()
	{
		MainGame game = openTurnbase(2);
		GPGSManager gpgs = GPGSManager.getInstance();
		PvpResultPopupManager result = game.mainPanel.GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>();
		int coins = GameData.getInstance().playData.coinCount;
		for (int match = 1; match <= 2; match++) {
			if (match == 2) {
				tap("MainUIManager", "onSelectPvpButton");
				tap("PvpSelectPopupManager", "onSelectTurnbase");
			}
			tap("PvpPopupManager", "onSelectWorldMatchEasyButton");
			game.setActiveGPGS(true);
			handshake(GPGSManager.PVP_STATE.READY_GAME);
			Assert.False(game.mainPanel.activeSelf);
			gpgs.disconnectEnemy();
			Assert.True(result.gameObject.activeInHierarchy);
			Assert.Equal("ui_pvp_text_out", result.enemyResult.spriteName);
			// Each forfeit pays 50 coins and one win. After match 1 that is start+50 and "1", and
			// after match 2 it is start+100 and "2".
			Assert.Equal(coins + 50 * match, GameData.getInstance().playData.coinCount);
			Assert.Equal(match.ToString(), SaveData.getInstance().getData(SaveData.SAVE_DATA.PVP_WIN_COUNT));
			tap("PvpResultPopupManager", "onSelectHome");
			Engine.run(0.5f);
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theWinnerGets50CoinsAndAWinTheLoserALossAndWinsRaiseTheTier()
	{
		MainGame game = launch();
		GameData.getInstance().pvpType = GameData.PVP_TYPE.TURNBASE;
		PvpResultPopupManager result = game.mainPanel.GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>();
		// No match is played: pvpType is set first, then the result popup is activated and given a
		// win directly.
		game.mainPanel.GetComponent<MainUIManager>().pvpResultUI.SetActive(true);
		int coins = GameData.getInstance().playData.coinCount;
		result.initPvpResultPopup(1, true);
		Assert.Equal(coins + 50, GameData.getInstance().playData.coinCount);
		Assert.Equal("1", SaveData.getInstance().getData(SaveData.SAVE_DATA.PVP_WIN_COUNT));

		restart();
		game = launch();
		GameData.getInstance().pvpType = GameData.PVP_TYPE.TURNBASE;
		result = game.mainPanel.GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>();
		game.mainPanel.GetComponent<MainUIManager>().pvpResultUI.SetActive(true);
		coins = GameData.getInstance().playData.coinCount;
		result.initPvpResultPopup(1, false);
		Assert.Equal(coins, GameData.getInstance().playData.coinCount);
		Assert.Equal("1", SaveData.getInstance().getData(SaveData.SAVE_DATA.PVP_LOSE_COUNT));

		// Win counts map to tiers: 19 is tier 1, 20 is tier 2 and 2440 is tier 15.
		Assert.Equal(1, GPGSManager.getInstance().getPvpTierLevel(19));
		Assert.Equal(2, GPGSManager.getInstance().getPvpTierLevel(20));
		Assert.Equal(15, GPGSManager.getInstance().getPvpTierLevel(2440));
		Assert.Empty(Engine.errors);
	}
}
