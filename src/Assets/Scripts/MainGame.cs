/*
 * Runs a Unity rail game in which a train moves block by block along generated track, the player
 * turns it by swipe or by relative buttons, and a wrong turn drops it off the rails. Start and
 * startGame set up pools, speed tables and UI, and _initGame builds the opening track. Update then
 * fires one step per step time through _moveHero, which checks the turn against _blockWayList,
 * collects coins, tickets and tails, raises the speed, and has _createRandomBlock keep about ten
 * rows of track ahead. A failed step runs _runDropAction and then _completeDropAction, which leads
 * to the continue, review, share or result popups, or in turn-based PvP to match bookkeeping in
 * GPGSManager. State is shared through this object's lists and the GameData, GPGSManager and
 * ObjectPoolManager singletons, and the bonus, dash, tutorial and revive states each take over
 * Update until their flags clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;


/// <summary>
/// Registers itself with GameData in Awake, so other managers reach it through
/// GameData.getInstance().getMainGame() and use its show, play and getMainUI members to reach
/// popups, sounds and UI roots.
/// </summary>
public class MainGame : MonoBehaviour , IMainGame {

	/// <summary>
	/// Direction of a failed step. _moveHero stores it in _dropWay from the current heading just
	/// before _runDropAction starts the fall.
	/// </summary>
	public enum DROP_WAY
	{
		UP , LEFT , RIGHT
		
	}

	public enum MAIN_PREFAB
	{
		BLOCK ,
		HERO ,
		ZOMBIE ,
		BG_CELL ,
		COIN ,
		COMBO ,
		DASH_BLOCK ,
		REVIVE_EFFECT ,
		REVIVE_SLIDE ,
		TUTORIAL_POPUP ,
		TRAIN_DUST ,
		TRAIN_EFFECT ,
		WEATHER ,
		MISS
	}

	public GameObject blockPrefab;
	public GameObject heroPrefab;
	public GameObject zombiePrefab;
	public GameObject bgCellPrefab;
	public GameObject coinPrefab;
	public GameObject pvpTicketPrefab;
	public GameObject dashBlockPrafab;
	public GameObject reviveEffectPrefab;
	public GameObject reviveSlidePrefab;
	public GameObject tutorialPopupPrefab;
	public GameObject trainDustPrefab;
	public GameObject trainEffectPrefab;
	public GameObject weatherPrefab;
	public GameObject missPrefab;
	public GameObject gameStartPrefab;
	public GameObject turnPointPrefab;
	public GameObject rewardSlotUIPrefab;
	public GameObject GPGSProcess;
	public GameObject characterSpriteCollection;
	public GameObject characterSpriteCollection2;




	public GameObject pausePopup;
	public GameObject settingPopup;
	public GameObject missionPopup;
	public GameObject gameTopNormal;
	public GameObject gameTopStage;
	public UILabel mainScoreLabel;
	public UILabel mainStageLabel;
	public GameObject mainBestPanel;
	public GameObject mainBestText;
	public GameObject mainBestNew;
	public UILabel mainBestLabel;
	public UILabel coinLabel;
	public GameObject mainTailPanel;
	public UILabel infectionLabel;
	public UISprite tailGaugeBar;
	public GameObject mainPanel;
	public GameObject resultPanel;
	public GameObject gameTopUI;
	public GameObject gameTopMoveUI;
	public GameObject gameBottomUI;
	public GameObject tutorialUI;
	public GameObject gameShareUI;
	public GameObject stageModePopupUI;
	public UILabel gameShareLabel;
	public UISprite gameShareBest;
	public UISprite gameShareTitle;
	public GameObject gameTopSinglePanel;
	public GameObject gameTopPvpPanel;
	public GameObject gameTopRealtimePvpPanel;
	public GameObject stageResultAnimation;
	public GameObject coinShopUI;
	public GameObject gemShopUI;
	public GameObject unlockPanel;
	public GameObject continuePopupUI;
	public GameObject sharePopupUI;
	public GameObject shopPopupUI;
	public GameObject rewardPanel;
	public GameObject rewardSlotUI;
	public GameObject connectPanel;
	public GameObject mainTrainPanel;
	public GameObject countPanel;
	public GameObject gameCamera;
	public GameObject gamePanel;
	public GameObject stationPanel;
	public GameObject startLine;
	public GameObject clearLine;
	public GameObject popupPanel;
	public GameObject promotionPopupPanel;
	public GameObject reviewPanel;
	public GameObject comboAnimation;

	public GameObject dashPanel;
	public GameObject dashTicketPanel;
	public UILabel dashTicketLabel;
	public GameObject controlButtonPanel;
	public GameObject controlButtonLeftTouch;
	public GameObject controlButtonRightTouch;
	public GameObject controlButtonUpTouch;
	public GameObject controlButtonUpTouchButton;
	public GameObject dashButton;
	public GameObject dashButtonBuy;
	public GameObject dashButtonTicketPanel;
	public GameObject dashButtonCoinPanel;
	public UILabel dashButtonCoinLabel;
	public GameObject dashButtonLock;
	public GameObject dashButtonFree;
	public GameObject powerDashButton;
	public GameObject powerDashButtonTicketPanel;
	public GameObject powerDashButtonCoinPanel;
	public UILabel powerDashButtonCoinLabel;
	public GameObject powerDashButtonBuy;
	public GameObject speedPanel;
	public UILabel speedLabel;
	public UILabel touchLabel;

	public GameObject bonusPanel;
	public UISprite bonusGaugeBar;
	public tk2dSpriteAnimator bonusTextAnimation;

	public UISprite mainTitle;

	public AudioSource mainBGM;

	public GameObject adsBg;


	public string message = string.Empty;

	private GameObject _heroObj;
	/// <summary>
	/// Seconds per automatic step at the start of a run. _setTrainSpeed replaces it with the
	/// startspeed value of its JSON, which is 0.35 with the table set in Start, and _initData
	/// copies it into _moveTime for each run.
	/// </summary>
	private float START_MOVE_SPEED = 0.3f;
	/// <summary>
	/// Step time used in place of the normal table in realtime PvP runs; _initGame assigns it to
	/// _moveTime for that mode.
	/// </summary>
	private float PVP_START_MOVE_SPEED = 0.24f;
	/// <summary>
	/// Fixed step time on the bonus map: _updateBonusTouchEvent moves the train up one row each
	/// time 0.1 seconds have passed.
	/// </summary>
	private float BONUS_MOVE_SPEED = 0.1f;
	/// <summary>
	/// Grid cell where the next generated block goes. _createBlock places a block here and then
	/// moves the cell one step in that block's way, so the cell sits just past the last block of
	/// track.
	/// </summary>
	private int _nowBlockPosX;
	private int _nowBlockPosY;
	/// <summary>
	/// Heading the train is moving in. Each step compares it with the way into the new block, and a
	/// mismatch drops the train.
	/// </summary>
	private GameData.HERO_WAY _heroWay;
	/// <summary>
	/// Direction queued for the following step. When it is set, _moveHero(bool) shortens the next
	/// wait and the next step applies it through the directional _moveHero overload.
	/// </summary>
	private GameData.HERO_WAY? _nextHeroWay;
	private bool _isOnNextHeroWay;
	/// <summary>
	/// Index in _blockList of the block under the train. Upcoming turns are read from _blockWayList
	/// at _heroIndex + 1 and + 2, so track has to exist beyond the train, which _createRandomBlock
	/// keeps about ten rows deep.
	/// </summary>
	private int _heroIndex;
	/// <summary>
	/// Seconds since the last step. Update adds Time.deltaTime each frame, and each step resets it
	/// to zero.
	/// </summary>
	private float _nowTime;
	/// <summary>
	/// Base seconds per step for this run. _initGame sets it per mode, and _upSpeed or _upPvpSpeed
	/// shorten it as the score rises; in normal mode _getMoveTime may use the gear speed instead.
	/// </summary>
	private float _moveTime;
	/// <summary>
	/// Adjustment to the wait before the next automatic step. _moveHero(bool) sets it to 30% of the
	/// step time on entering a corner block and to minus 80% when a direction is queued, and each
	/// fired step or player turn resets it to zero. With a 0.35 s step, a corner block waits 0.35 +
	/// 0.105 = 0.455 s. The turn-based PvP branch of Update subtracts it instead of adding it.
	/// </summary>
	private float _moveTurnTime;

	/// <summary>
	/// First block index not yet released by _destroyBlocks, or the first bonus row not yet
	/// destroyed on the bonus map, so each cleanup pass starts where the previous one stopped.
	/// </summary>
	private int _destroyBlockIndex;
	private int MAX_CREATE_BLOCK_COUNT = 100;
	/// <summary>
	/// Becomes true when the train reaches block 5, or row 3 on the bonus map. Until then no points
	/// are counted, the speed does not rise, background tiles do not scroll and the pause button
	/// does nothing.
	/// </summary>
	private bool _isStartCamera;
	private float _gameCameraZoomFactor;

	
	/// <summary>
	/// Steps taken since the last player turn. _addMoveCount files it into _comboList when a turn
	/// comes within two steps and then resets it, and _moveHero(bool) checks combos once it passes
	/// two.
	/// </summary>
	private int _moveCount;

	/// <summary>
	/// Set when the continue popup revives the train, so _isShowContinuePopup refuses a second
	/// continue in the same run.
	/// </summary>
	private bool _isUseContinue;
	/// <summary>
	/// True from a revive until the player gives the input the hint shows. While it is set, the
	/// stopped train accepts only input that matches _reviveBlockWay.
	/// </summary>
	private bool _isReviveTrain;
	/// <summary>
	/// Way into the block after the train, set by _showTouchButton or _showSlide. Resume input, by
	/// slide or by relative button, must produce this way to restart the run.
	/// </summary>
	private GameData.BLOCK_WAY _reviveBlockWay;
	/// <summary>
	/// The revive effect, revive slide hint, weather and miss objects are each created on first use
	/// and then reused across runs.
	/// </summary>
	private GameObject _reviveEffect;
	private GameObject _reviveSlide;
	private GameObject _weatherObject;
	private GameObject _missObject;

	/// <summary>
	/// Blocks created since the current combined segment began. _combineBlock resets it and
	/// _createBlock counts it up. _createTrapBlock refuses while it is below two, so no trap is
	/// placed while the first two blocks of a segment are being created.
	/// </summary>
	private int _createCombinBlockIndex;
	/// <summary>
	/// Score at or below which a run counts as low while tutorials are still active. Three such
	/// runs reopen the turn tutorial.
	/// </summary>
	private int TUTORIAL_LOW_SCORE = 100;
	private AudioSource _audio;

	private int _blockRandomIndex;
	/// <summary>
	/// Keeps playBGM from restarting music that is already playing; stopBGM clears it.
	/// </summary>
	private bool _isPlayBGM;

	/// <summary>
	/// True from the start of a fall until the result flow or a revive. Meanwhile Update fires no
	/// automatic steps, and a turn attempt only plays the miss animation.
	/// </summary>
	private bool _isRunDropAction;

	/// <summary>
	/// Guided tutorial inside a run. _tutorialSequence counts its stages: at 1, 3 and 5 it waits
	/// for the next corner and stops the train there; at 2, 4 and 6 it waits for the matching
	/// input; and the input at 6 ends the tutorial.
	/// </summary>
	private bool _isShowTutorial;
	private int _tutorialSequence;

	/// <summary>
	/// Length in seconds of a bonus run. _updateBonusTime ends the run when bonusTime reaches this
	/// value.
	/// </summary>
	private float MAX_BONUS_TIME = 15f;

	/// <summary>
	/// Makes sure the new-best marker is switched on only once per run.
	/// </summary>
	private bool _isActiveMainBestText;

	/// <summary>
	/// Best score needed before the dash button is offered. POWER_DASH_MIN_SCORE is the best score
	/// needed for the power dash button as well.
	/// </summary>
	public static int DASH_MIN_SCORE = 300;
	public static int POWER_DASH_MIN_SCORE = 500;
	/// <summary>
	/// Score at which a normal or power dash stops. _useDash copies the matching value into
	/// _dashInfo.maxCount, and _runDash compares the running score with it.
	/// </summary>
	public static int DASH_MAX_COUNT = 200;
	public static int POWER_DASH_MAX_COUNT = 400;
	private static int	DASH_PRICE = 200;


	/// <summary>
	/// Current speed-up step: every DECREASE_BLOCK_COUNT points the step time drops by
	/// DECREASE_SPEED seconds. Both values are replaced whenever the score equals a speed table
	/// entry's startblock.
	/// </summary>
	private int DECREASE_BLOCK_COUNT = 20;
	private float DECREASE_SPEED = 0.01f;
	/// <summary>
	/// Cap on the zombie list. When a tail is collected while this many zombies are listed, the
	/// oldest zombie is destroyed.
	/// </summary>
	private int MAX_CREATE_TRAIL_TAIL = 20;



	
	/// <summary>
	/// Track blocks of the run in creation order. Entries stay in the list after their sprites are
	/// released, with obj set to null, so block indices remain valid for the whole run.
	/// </summary>
	private List<BlockInfo> _blockList = new List<BlockInfo> ();
	/// <summary>
	/// Bonus map rows, each holding three lane rails.
	/// </summary>
	private List<BonusBlockInfo> _bonusBlockList = new List<BonusBlockInfo> ();
	/// <summary>
	/// Dead-end spur ends placed by _createTrapBlock beside the real track.
	/// </summary>
	private List<BlockInfo> _trapBlockList = new List<BlockInfo>();
	/// <summary>
	/// Background tile grid. _moveBgTile recycles these tiles as the train advances instead of
	/// creating new ones.
	/// </summary>
	private List<BgTileInfo> _bgTileList = new List<BgTileInfo>();
	/// <summary>
	/// Segment types used so far. In stage and turn-based PvP runs it holds instead the planned
	/// segment list, consumed through _nowStageModeIndex.
	/// </summary>
	private List<GameData.BLOCK_TYPE> _blockTypeList = new List<GameData.BLOCK_TYPE> ();
	/// <summary>
	/// Way into each block: entry i equals _blockList[i].blockWay, and the list holds one more
	/// entry than _blockList because _initGame seeds it with CENTER before any block exists. So
	/// _blockWayList[_heroIndex + 1] is the move the train must make to reach the next block.
	/// </summary>
	private List<GameData.BLOCK_WAY> _blockWayList = new List<GameData.BLOCK_WAY>();

	private DROP_WAY _dropWay;

	/// <summary>
	/// Trap flags. TrapInfo is a struct, but it is held in a field, so its flags are changed in
	/// place; see TrapInfo.
	/// </summary>
	private TrapInfo _trapInfo = new TrapInfo();
	private DashInfo _dashInfo = new DashInfo();
	/// <summary>
	/// Bonus map state (active flag, lane, coin run length, timers), reset by initInfo in
	/// startGame.
	/// </summary>
	private GameData.BonusInfo _bonusInfo = new GameData.BonusInfo();

	/// <summary>
	/// Tail zombies placed on the track, each with the block index it stands on. Collected tails
	/// follow the train through _moveZombies.
	/// </summary>
	private List<ZombieInfo> _zombieList = new List<ZombieInfo>();
	/// <summary>
	/// Coins placed on track, keyed by block index so each step can match them against the train's
	/// index.
	/// </summary>
	private List<CoinInfo> _coinList = new List<CoinInfo>();
	/// <summary>
	/// Bonus coins, keyed by lane and row instead of block index.
	/// </summary>
	private List<BonusCoinInfo> _bonusCoinList = new List<BonusCoinInfo>();
	private List<PvpTicketInfo> _pvpTicketList = new List<PvpTicketInfo>();
	/// <summary>
	/// Pools of smoke and corner effect objects, reused by _getTrainDust and _getTrainEffect.
	/// </summary>
	private List<GameObject> _trainDustList = new List<GameObject>();
	private List<GameObject> _trainEffectList = new List<GameObject>();


	/// <summary>
	/// Per-run score, tail, coin, combo and medal counters. initData resets them in _initData, and
	/// the result popup displays them.
	/// </summary>
	private GameData.ScoreData _scoreData = new GameData.ScoreData();

	/// <summary>
	/// Spawn gap counters for tail zombies and trap spurs: nowCount counts blocks since the last
	/// spawn, and createCount is the random gap to the next one.
	/// </summary>
	private CreateObjectInfo _createTail = new CreateObjectInfo ();
	private CreateObjectInfo _createTrap = new CreateObjectInfo ();
	/// <summary>
	/// Counts blocks toward the next PvP ticket.
	/// </summary>
	private CreatePvpTicketInfo _createPvpTicketInfo = new CreatePvpTicketInfo();

	/// <summary>
	/// Current bounds of the background tile grid. _moveBgTile shifts them by one cell on each
	/// scroll.
	/// </summary>
	private int _minRailPositionX;
	private int _maxRailPositionX;
	private int _minRailPositionY;
	private int _maxRailPositionY;

	/// <summary>
	/// Mouse press position and a drag-in-progress flag for bonus lane swipes and resume swipes.
	/// Those paths use only index 0.
	/// </summary>
	private Vector3[] _startTouch = new Vector3[2];
	private bool[] _isTouchBg = new bool[2];
	/// <summary>
	/// Highest tile variant number for the current map, used by _getRandomTileName for its rare
	/// tiles.
	/// </summary>
	private int _maxRailCell;

	/// <summary>
	/// Sorting order counters. Each new block or block object takes the next lower order, so later
	/// track draws beneath earlier track.
	/// </summary>
	private LayerInfo _layerInfo = new LayerInfo();

	/// <summary>
	/// Set by _isShowSharePopup when the run beat only the selected train's best, and passed on to
	/// the share UI.
	/// </summary>
	private bool _isCharacterBest;
	/// <summary>
	/// Swipe start for each touch finger, indexed by Touch.fingerId, plus whether that finger can
	/// still trigger a turn.
	/// </summary>
	private GameData.TouchInfo[] _touchInfoList = new GameData.TouchInfo[5];
	/// <summary>
	/// While the countdown is playing, _pressBackKey ignores the back key, and it does the same
	/// while _isShowConnectPanel is set.
	/// </summary>
	private bool _isPlayCountAnimation;
	private bool _isShowConnectPanel;
	/// <summary>
	/// Set once _initTurnPointAnimation has reset the turn markers, so that reset runs only once
	/// per run after the guidance period.
	/// </summary>
	private bool _isInitTurnAnimation;

	/// <summary>
	/// Step counts (one or two) of turns made in quick succession. _checkComboCount scores them and
	/// then clears the list.
	/// </summary>
	private List<int> _comboList = new List<int>();
	/// <summary>
	/// Next index into _blockTypeList in stage and turn-based PvP runs.
	/// </summary>
	private int _nowStageModeIndex;
	/// <summary>
	/// Makes sure only one finish block is marked. _isStageClear and _stageClearTime drive the
	/// two-second delay after a clear.
	/// </summary>
	private bool _isCreateStageCompleteBlock;
	private bool _isStageClear;
	private float _stageClearTime;

	/// <summary>
	/// Dash trail sprites. _runDash destroys them in batches while dashing and destroys all of them
	/// when the dash ends.
	/// </summary>
	private List<GameObject> _dashObjectList = new List<GameObject>();
	/// <summary>
	/// Lever gear, from 1 up to the train's maxGear, and its step time. _getMoveTime uses the gear
	/// speed whenever it is shorter than _moveTime.
	/// </summary>
	private int _gearLevel;
	private float _gearSpeed;

	/// <summary>
	/// When true, rails, coins and tickets come from ObjectPoolManager and are released with
	/// setUse(false); otherwise they are instantiated and destroyed.
	/// </summary>
	private bool _isUseMemoryPool = true;
	/// <summary>
	/// Three reusable turn marker objects, created in _createTurnPointList.
	/// </summary>
	private List<GameObject> _turnPointEffectList = new List<GameObject> ();

	/// <summary>
	/// True while ShareScreenshot runs, so shareImage does not start a second capture.
	/// </summary>
	private bool isProcessing;
	private float _characterPositionY;


	private static Action<bool> no;

	/// <summary>
	/// Runs before any Start, so GameData can reach this object early. SaveData.initSaveData runs
	/// before the BGM, sound and vibration switches are copied from onOffDic into configInfo.
	/// </summary>
	void Awake()
	{
		_audio = GetComponent<AudioSource>();

		GameData.getInstance().setMainGame(this);

		SaveData.getInstance ().initSaveData ();
		GameData.getInstance().configInfo.isOnBGM = GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_BGM];
		GameData.getInstance().configInfo.isOnSound = GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_SOUND];
		GameData.getInstance().configInfo.isOnVibrator = GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_VIBRATOR];

		IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin ();
	}

	/// <summary>
	/// Hides the ad background, moves the top UI to y 100, and lets the setting popup refresh its
	/// remove-ads state.
	/// </summary>
	public void removeAds()
	{
		adsBg.SetActive (false);
		gameTopMoveUI.transform.localPosition = new Vector3(0, 100, 0);
		settingPopup.GetComponent<SettingManager>().updateRemoveAds();
	}

	private void onDestory()
	{}

	private void _initUnityAds()
	{
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	}

	private void _initBanner()
	{
	}
	
	private void _initInterstitial()
	{
	}


	/// <summary>
	/// Forwards to PluginManager.
	/// </summary>
	public void showInterstitial()
	{
		PluginManager.getInstance().showInterstitial ();
	}

	/// <summary>
	/// Starts Google Play Games sign-in once: isTryLogin blocks re-entry until the authentication
	/// callback clears it. The platform is configured with saved games, then initialized and
	/// activated, and tryLoginDelay authenticates half a second later.
	/// </summary>
	public void initGPGSLogin()
	{
		if (GPGSManager.getInstance ().isTryLogin) {
			return;
		}
		GPGSManager.getInstance ().isTryLogin = true;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames ().Build();

		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.Activate ();

		StartCoroutine ("tryLoginDelay");
	}

	/// <summary>
	/// Authenticates through Social.localUser. On success it records the login, grants
	/// ACHIEVEMENT_1 and copies the user name and id. Whatever the outcome, it passes the result to
	/// the isCompleteGPGSLogin callback, if one is set, and clears that callback so it runs only
	/// once.
	/// </summary>
	public void tryGPGSLogin(){
		Social.localUser.Authenticate((bool success) =>
		 {
			if(success){
				GPGSManager.getInstance().isLoginGPGS = true;
				AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_1);

				GPGSManager.getInstance().playerInfo.name = Social.localUser.userName;
				GPGSManager.getInstance().playerInfo.userID = Social.localUser.id;

				

			}
			if(GameData.getInstance().isCompleteGPGSLogin != null){
				GameData.getInstance().isCompleteGPGSLogin(success);
				GameData.getInstance().isCompleteGPGSLogin = null;
			}
		    GPGSManager.getInstance().isTryLogin = false; 
		 });
	}

	public void tryGPGSLogout(){
		if (isGPGSLogin ()) {
			PlayGamesPlatform.Instance.SignOut ();
		}
	}

	public bool isGPGSLogin(){
		return PlayGamesPlatform.Instance.IsAuthenticated ();
	}
	
	IEnumerator tryLoginDelay() {
		yield return new WaitForSeconds (0.5f);
		tryGPGSLogin ();
	}

	public GameObject getPvpTopUI()
	{
		return gameTopPvpPanel;
	}

	public GameObject getRealtimePvpTopUI()
	{
		return gameTopRealtimePvpPanel;
	}

	/// <summary>
	/// Mirrors the flag into GameData and shows or hides the GPGS process object.
	/// OnApplicationPause reads the flag when the app resumes.
	/// </summary>
	public void setActiveGPGS(bool isActive){
		GameData.getInstance ().isActiveGPGSProcess = isActive;
		GPGSProcess.SetActive (isActive);
	}
	
	/// <summary>
	/// Picks a heading that differs from the way into the next block, so compareWay rejects the
	/// step unless it lands on a trap spur. If the next block is entered moving UP, it picks LEFT
	/// or RIGHT at random; otherwise it picks UP.
	/// </summary>
	private GameData.HERO_WAY getDropWay()
	{
		GameData.HERO_WAY heroWay;
		GameData.BLOCK_WAY blockWay = _blockWayList[_heroIndex + 1];
		if (blockWay == GameData.BLOCK_WAY.UP) {
			int randomIndex = UnityEngine.Random.Range(0, 2);
			if (randomIndex == 0)
				heroWay = GameData.HERO_WAY.LEFT;
			else
				heroWay = GameData.HERO_WAY.RIGHT;
		} else {
			heroWay = GameData.HERO_WAY.UP;
		}
		
		return heroWay;
	}

	/// <summary>
	/// Makes the train drop for the opponent's failure and shows the failed result on the enemy
	/// side. It does nothing while a drop is already running.
	/// </summary>
	private void _enemyDropAction()
	{
		if (_isRunDropAction) {
			return;	
		}

		_moveHero (getDropWay (), 0, false);
		_playPvpFailedAniamtion ();
	}

	private void _playPvpFailedAniamtion()
	{
		stageResultAnimation.GetComponent<StageResultAnimationManager>().playFailedAnimation();
		gameTopPvpPanel.GetComponent<PvpGameUIManager> ().setEnemyResult (PvpGameUIManager.PVP_RESULT.FAILED);
	}

	/// <summary>
	/// Called when the opponent's drop is reported. Before the camera starts, the drop is only
	/// flagged in enemyInfo.isDrop, and _moveHero(bool) applies it on a later step once
	/// _isStartCamera is true.
	/// </summary>
	public void runEnemyDropAction(){
		if (_isStartCamera) {
			_enemyDropAction();
		} else {
			GPGSManager.getInstance().enemyInfo.isDrop = true;
		}
	}

    private void _loadInterstitial()
	{
	}
	
	private void HandleOnClosed(object sender, EventArgs args)
	{
		_loadInterstitial();
	}

	/// <summary>
	/// Pools and panels are prepared before the UI reads GameData, and the speed tables are loaded
	/// before any run starts, since _initData copies START_MOVE_SPEED into _moveTime.
	/// </summary>
	void Start()
	{
		_initUnityAds ();

		// Preloads 50 rails, 20 coins and 2 PvP tickets. _setObjectList skips any type whose pool
		// already has objects, so repeated calls add nothing.
		if (_isUseMemoryPool) {
			_setObjectList (ObjectPoolManager.OBJECT_TYPE.RAIL , 50);
			_setObjectList (ObjectPoolManager.OBJECT_TYPE.COIN , 20);
			_setObjectList (ObjectPoolManager.OBJECT_TYPE.PVP_TICKET , 2);
		}

		_initPanel ();


		dashButtonCoinLabel.text = GameData.getInstance().DASH_COIN_PRICE.ToString ();
		powerDashButtonCoinLabel.text = GameData.getInstance().POWER_DASH_COIN_PRICE.ToString ();
		GameData.getInstance ().getMainGame ().getMainUI (GameData.MAIN_UI.MAIN).GetComponent<MainUIManager> ().updateCoinCount ();
		GameData.getInstance ().getMainGame ().getMainUI (GameData.MAIN_UI.MAIN).GetComponent<MainUIManager> ().updateGemCount ();
		
		mainBestLabel.text = GameData.getInstance().playData.bestScore.ToString();
		mainPanel.GetComponent<MainUIManager> ().updateMainUI ();
		updateBgTileList (GameData.getInstance ().selectedMap , false);

		
		mainTrainPanel.GetComponent<MainTrainManager>().startAnimation();
		bonusPanel.SetActive (false);
		mainPanel.SetActive (true);
		gameBottomUI.SetActive (true);
		playBGM ();
		_initMission ();
		GameData.getInstance ().checkMissionComplete ();


		// Speed table: a run starts at 0.35 s per step. From score 1 the step shortens by 0.006 s
		// every 10 points, from 80 by 0.005, from 200 by 0.004, from 300 by 0.002, from 400 by
		// 0.001 every 20 points, and from 1700 by 0 every 1000, which ends the speed-up.
		string data = "{\"startspeed\": \"0.35\",\"speedinfo\": [{\"startblock\": \"1\",\"decrease\": \"10\",\"speed\": \"0.006\"},{\"startblock\": \"80\",\"decrease\": \"10\",\"speed\": \"0.005\"},{\"startblock\": \"200\",\"decrease\": \"10\",\"speed\": \"0.004\"},{\"startblock\": \"300\",\"decrease\": \"10\",\"speed\": \"0.002\"},{\"startblock\": \"400\",\"decrease\": \"20\",\"speed\": \"0.001\"},{\"startblock\": \"1700\",\"decrease\": \"1000\",\"speed\": \"0\"}]}";
		_setTrainSpeed (data);

		// The first PvP ticket appears after 100 to 199 generated blocks, since the integer form
		// of Random.Range excludes its upper bound.
		_createPvpTicketInfo.maxIndex = UnityEngine.Random.Range (100, 200);
		
		
		
		// Initializes the Facebook SDK; when that finishes, onInitComplete fetches deferred app
		// link data.
		FB.Init (onInitComplete, null, null);
	}

	void onInitComplete()
	{
		FB.Mobile.FetchDeferredAppLinkData(DeepLinkCallback);
	}

	/// <summary>
	/// Reads the deferred app link URL. RawResult is JSON whose extras field is itself a JSON
	/// string, and the native URL found there is passed to the Igaworks plugin as the Facebook
	/// referral. A missing key or bad JSON throws, and the exception is only logged.
	/// </summary>
	void DeepLinkCallback(IResult result)
	{
		if (result != null && !String.IsNullOrEmpty(result.RawResult))
		{
			try
			{
				Dictionary<string, object> responseData = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
				string extrasString = (string)responseData["extras"];
				Dictionary<string, object> extrasData = Facebook.MiniJSON.Json.Deserialize(extrasString) as Dictionary<string, object>;
				string url = (string)extrasData["com.facebook.platform.APPLINK_NATIVE_URL"];

				IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setReferralUrlForFacebook(url);
				
			} catch(Exception e)
			{
				Debug.Log("Facebook Error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Returns one of the two character sprite collection objects, or null for any other value.
	/// </summary>
	public GameObject getSpriteCollection(GameData.SPRITE_COLLECTION collection){
		if (collection == GameData.SPRITE_COLLECTION.CHARACTER) {
			return characterSpriteCollection;
		} else if (collection == GameData.SPRITE_COLLECTION.CHARACTER2) {
			return characterSpriteCollection2;
		}
		return null;
	}

	/// <summary>
	/// Fills the pool for a type with count new objects, but only while that pool is empty.
	/// </summary>
	private void _setObjectList(ObjectPoolManager.OBJECT_TYPE type , int count)
	{
		if( ObjectPoolManager.getInstance().getObjectList(type).Count > 0 )
			return;

		for (int i = 0; i < count; ++i) {
			_setObject(type);
		}
	}

	/// <summary>
	/// Dispatches to the creator for a pool type. A type without a case returns null.
	/// </summary>
	private GameObject _setObject(ObjectPoolManager.OBJECT_TYPE type)
	{
		switch (type) {
		case ObjectPoolManager.OBJECT_TYPE.COIN : {
			return _setCoinObject();
		}
		case ObjectPoolManager.OBJECT_TYPE.RAIL :{
			return _setRailObject();
		}
		case ObjectPoolManager.OBJECT_TYPE.TILE :{
			return _setTileObject();
		}
		case ObjectPoolManager.OBJECT_TYPE.TRAIN_DUST : {
			return _setTrainDustObject();
		}
		case ObjectPoolManager.OBJECT_TYPE.TRAIN_EFFECT : {
			return _setTrainEffectObject();
		}
		case ObjectPoolManager.OBJECT_TYPE.PVP_TICKET : {
			return _setPvpTicketObject();
		}
		}
		return null;
	}

	/// <summary>
	/// Each _set…Object helper instantiates one prefab under this transform and registers it with
	/// ObjectPoolManager under its type. Callers that need an object at once use the returned one.
	/// </summary>
	private GameObject _setTileObject()
	{
		GameObject obj = (GameObject) Instantiate (bgCellPrefab);
		obj.transform.parent = transform;
		ObjectPoolManager.getInstance ().setObject (ObjectPoolManager.OBJECT_TYPE.TILE , obj);
		return obj;
	}

	private GameObject _setCoinObject()
	{
		GameObject obj = (GameObject) Instantiate (coinPrefab);
		obj.transform.parent = transform;
		ObjectPoolManager.getInstance ().setObject (ObjectPoolManager.OBJECT_TYPE.COIN  , obj);
		return obj;
	}

	private GameObject _setPvpTicketObject()
	{
		GameObject obj = (GameObject) Instantiate (pvpTicketPrefab);
		obj.transform.parent = transform;
		ObjectPoolManager.getInstance ().setObject (ObjectPoolManager.OBJECT_TYPE.PVP_TICKET  , obj);
		return obj;
	}

	private GameObject _setRailObject()
	{
		GameObject obj = (GameObject) Instantiate (blockPrefab);
		obj.transform.parent = transform;
		ObjectPoolManager.getInstance ().setObject (ObjectPoolManager.OBJECT_TYPE.RAIL , obj);
		return obj;
	}

	/// <summary>
	/// Dust and effect objects are scaled 4x, and dust is also given sorting order 10.
	/// </summary>
	private GameObject _setTrainDustObject()
	{
		GameObject obj = (GameObject) Instantiate (trainDustPrefab);
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3 (4 , 4 , 1);
		obj.GetComponent<tk2dSprite> ().SortingOrder = 10;
		ObjectPoolManager.getInstance ().setObject (ObjectPoolManager.OBJECT_TYPE.TRAIN_DUST , obj);
		return obj;
	}

	private GameObject _setTrainEffectObject()
	{
		GameObject obj = (GameObject) Instantiate (trainEffectPrefab);
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3 (4 , 4 , 1);
		ObjectPoolManager.getInstance().setObject(ObjectPoolManager.OBJECT_TYPE.TRAIN_EFFECT , obj);
		return obj;
	}

	/// <summary>
	/// Seeds three default missions when the saved list does not hold exactly three: TRAIN_BEST
	/// with count 100 for locomotive, MAP_TOTAL with 1000 for grassland, and MEDAL_TOTAL with 5 for
	/// silver. It then saves.
	/// </summary>
	private void _initMission()
	{
		if (GameData.getInstance().missionStringDataList.Count != 3) {
			for (int i = 0; i < 3; ++i) {
				GameData.MissionInfo missionInfo;
				GameData.MISSION_TYPE type = GameData.MISSION_TYPE.TRAIN_BEST;
				if (i == 0) {
					missionInfo = new GameData.MissionInfo (type,
					                                      Convert.ToInt32 (GameData.TRAIN_ID.locomotive),
					                                      100,
					                                      0, 0d);
				} else if (i == 1) {
					type = GameData.MISSION_TYPE.MAP_TOTAL;
					missionInfo = new GameData.MissionInfo (type,
					                                      Convert.ToInt32 (GameData.MAP_ID.grassland),
					                                      1000,
					                                      0, 0d);
				} else {

					type = GameData.MISSION_TYPE.MEDAL_TOTAL;
					missionInfo = new GameData.MissionInfo (type,
					                                      Convert.ToInt32 (GameData.MEDAL_TYPE.silver),
					                                      5,
					                                      0, 0d);
				}
				
				GameData.getInstance ().addMissionData (type, missionInfo.condition, missionInfo.conditionCount, true);			
			}
			SaveData.getInstance().updateSaveData();
		}
	}
		

	/// <summary>
	/// Rebuilds the whole background grid for a map. isOff selects the _off tile sprites.
	/// </summary>
	public void updateBgTileList(GameData.MAP_ID mapID , bool isOff = false)
	{
		_updateBgTile(mapID , 0 , 0 , isOff);
	}
	
	/// <summary>
	/// Hides the main, top, bottom and result UI, so Start can switch on only what the main menu
	/// needs.
	/// </summary>
	private void _initPanel()
	{
		mainPanel.SetActive (false);
		gameTopUI.SetActive (false);
		gameBottomUI.SetActive (false);
		resultPanel.SetActive (false);
	}

	/// <summary>
	/// Shows the coin shop and passes the optional close callback to its manager; the dash buttons
	/// pass callbacks that unpause the game.
	/// </summary>
	public void showCoinShop(Action closeCoinShop = null)
	{
		coinShopUI.SetActive (true);
		coinShopUI.GetComponent<CoinShopManager>().initCoinShop(closeCoinShop);
	}

	public void showGemShop(Action closeGemShop = null)
	{
		gemShopUI.SetActive (true);
		gemShopUI.GetComponent<GemShopManager>().initGemShop(closeGemShop);
	}

	/// <summary>
	/// Opens the unlock popup for whichever of train, tail or map is given, and plays the buy
	/// sound.
	/// </summary>
	public void showUnlockPopup(GameData.UNLOCK_TYPE unlockType, 
	                            GameData.TRAIN_ID? trainID , 
	                            GameData.TAIL_ID? tailID , 
	                            GameData.MAP_ID? mapID , 
	                            Action onClosePopup)
	{
		unlockPanel.SetActive (true);
		unlockPanel.GetComponent<UnlockPopupManager> ().initUnlockPopup (unlockType , trainID , tailID , mapID , onClosePopup);
		
		playBuySound ();
	}



	public void showRewardPopup(GameData.REWARD_TYPE rewardType , int count)
	{
		rewardPanel.SetActive (true);
		rewardPanel.GetComponent<RewardPopupManager> ().initRewardPopup (rewardType , count);
		playBuySound ();
	}

	/// <summary>
	/// Opens the reward slot popup and passes the close callback to its manager.
	/// </summary>
	public void showRewardSlotPopup(Action completeCloseSlotPopup)
	{
		rewardSlotUI.SetActive (true);
		rewardSlotUI.GetComponent<RewardSlotPopupManager> ().initRewardSlotPopup (completeCloseSlotPopup);
	}

	public int getScore()
	{

		return _scoreData.score;
	}
	
	public int getTailCount()
	{
		return _scoreData.tailCount;
	}

	/// <summary>
	/// Stops the music and clears _isPlayBGM, so the next playBGM starts it again.
	/// </summary>
	public void stopBGM()
	{
		mainBGM.Stop ();
		_isPlayBGM = false;
	}

	/// <summary>
	/// Plays music only when BGM is switched on in config and the music is not already playing.
	/// </summary>
	public void playBGM()
	{
		if (!GameData.getInstance ().configInfo.isOnBGM) {
			return;		
		}

		if (!_isPlayBGM) {
			mainBGM.Play ();
			_isPlayBGM = true;
		}
	}

	public void playSound(string fileName)
	{
		_playSound (fileName);
	}

	/// <summary>
	/// Plays a given clip. Passing an empty file name makes _playSound use the clip instead of a
	/// named sound.
	/// </summary>
	public void playAudioClip(AudioClip audioClip)
	{
		_playSound (string.Empty, audioClip);
	}

	public void playBuySound()
	{
		string fileName = "sound_buy";
		_playSound(fileName);
	}

	/// <summary>
	/// The game-over and stage-clear sounds stop the music first, so the next playBGM call restarts
	/// it.
	/// </summary>
	public void playGameOverSound()
	{
		
		stopBGM();
		string fileName = "sound_gameover";
		
		_playSound(fileName);

	}
	
	public void playClearSound()
	{
		stopBGM();
		string fileName = "sound_stageclear";
		_playSound (fileName);
		
	}

	public void playSlideSound()
	{
		string fileName = "sound_slide1";
		_playSound(fileName);
	}

	/// <summary>
	/// Loads step speeds from JSON. startspeed becomes START_MOVE_SPEED, and each speedinfo entry
	/// (startblock, decrease, speed) is appended to GameData.speedInfoList, while four fixed
	/// entries are appended to pvpSpeedInfoList. Entries are appended on every call, and nothing
	/// here clears either list.
	/// </summary>
	private void _setTrainSpeed(string data)
	{
		// Strips backslashes so that JSON arriving with escaped quotes still parses.
		data = data.Replace ("\\", string.Empty);
		JsonData initJson = JsonMapper.ToObject (data);
		float startMoveSpeed = Convert.ToSingle(initJson["startspeed"].ToString());
		START_MOVE_SPEED = startMoveSpeed;

		JsonData blockSpeedJson = initJson["speedinfo"];
		for ( int i = 0; i < blockSpeedJson.Count ; i++) {
			int startBlock = Convert.ToInt32(blockSpeedJson[i]["startblock"].ToString());
			int decreaseBlock = Convert.ToInt32(blockSpeedJson[i]["decrease"].ToString());
			float decreaseSpeed = Convert.ToSingle(blockSpeedJson[i]["speed"].ToString());
			GameData.getInstance().speedInfoList.Add(new GameData.SpeedInfo(startBlock , decreaseBlock ,decreaseSpeed));
		}

		// PvP table: from score 1 the step shortens by 0.004 s every 10 points, from 100 by 0.003
		// every 20, from 200 by 0.002 every 20, and from 900 by 0.001 every 100.
		GameData.getInstance ().pvpSpeedInfoList.Add (new GameData.SpeedInfo (1, 10, 0.004f));
		GameData.getInstance ().pvpSpeedInfoList.Add (new GameData.SpeedInfo (100, 20, 0.003f));
		GameData.getInstance ().pvpSpeedInfoList.Add (new GameData.SpeedInfo (200, 20, 0.002f));
		GameData.getInstance ().pvpSpeedInfoList.Add (new GameData.SpeedInfo (900, 100, 0.001f));

		
		// Resets both the current step time and the gear speed to the new start speed.
		_moveTime = START_MOVE_SPEED;
		_gearSpeed = _moveTime;
	}

	/// <summary>
	/// Handles the server reply for main data. Touch input is re-enabled, and when error is -1 the
	/// data field is loaded as the speed table. The connect panel closes in either case.
	/// </summary>
	void HandleOnHttpRequest(int id , string resData)
	{
		GameObject.Find ("Camera").GetComponent<UICamera>().useTouch = true;
		Debug.Log ("INIT MAIN DATA = " + resData);
		JsonData resJson = JsonMapper.ToObject (resData);
		int error = Convert.ToInt32 (resJson ["error"].ToString ());
		if (error == -1) {
			string jsonData = resJson["data"].ToString();
			_setTrainSpeed(jsonData);
		}

		hideConnectPanel ();

	}
	
	/// <summary>
	/// While _isShowConnectPanel is set, the back key is ignored until hideConnectPanel clears it.
	/// </summary>
	public void showConnectPanel(string connectText = "connect" , float showTime = -1 , System.Action completeShowTime = null)
	{
		_isShowConnectPanel = true;
		connectPanel.GetComponent<ConnectPopupManager> ().showConnectPopup (connectText , showTime , completeShowTime);

	}
	
	public void hideConnectPanel()
	{

		_isShowConnectPanel = false;
		connectPanel.GetComponent<ConnectPopupManager> ().closeConnectPopup ();
	}
	
	/// <summary>
	/// Hides the bonus gauge and destroys the bonus rows and bonus coins left over from a bonus
	/// run.
	/// </summary>
	public void hideBonusPanel()
	{
		bonusPanel.SetActive (false);
		_removeBonusBlockObjectList ();
		_removeBonusCoinObjectList ();
	}
	
	/// <summary>
	/// Turns the CameraMove component on or off; _createHero hands it the train. Drops, clears and
	/// the end of a dash turn it off, and resuming play turns it back on.
	/// </summary>
	public void setGameCameraMove(bool isEnable)
	{
		gameCamera.GetComponent<CameraMove> ().enabled = isEnable;
	}

	/// <summary>
	/// Closes out a run. It sets the medal, fills the result popup, and saves coins, best tail, PvP
	/// tickets, total score and play count. It also updates the tutorial counters and grants score
	/// achievements.
	/// </summary>
	public void showResultPopup()
	{
		_scoreData.medalType = GameData.getInstance ().getMedalType (_scoreData.score);

		getMainUI(GameData.MAIN_UI.RESULT).SetActive (true);
		getMainUI(GameData.MAIN_UI.RESULT).GetComponent<ResultPopupManager> ().updateResultUI (_scoreData);

		SaveData.getInstance ().setData (SaveData.SAVE_DATA.COIN_COUNT  , GameData.getInstance().playData.coinCount.ToString());

		_isRunDropAction = false;

		
		// The saved best tail count only rises.
		if(_scoreData.tailCount > GameData.getInstance().playData.bestTailCount){
			GameData.getInstance().playData.bestTailCount = _scoreData.tailCount;
			SaveData.getInstance().setData (SaveData.SAVE_DATA.BEST_TAIL  , GameData.getInstance().playData.bestTailCount.ToString());
		}

		// While tutorials are active, runs at or below TUTORIAL_LOW_SCORE (100) count toward
		// reopening them. A better run sets both tutorial counters to 5, above the limit of 3 that
		// _isActiveTutorialPopup allows, which switches the tutorials off.
		if(_isActiveTutorialPopup()){
			if(_scoreData.score <= TUTORIAL_LOW_SCORE){
				GameData.getInstance().playData.lowScoreCount ++;
				GameData.getInstance().playData.lowScoreButtonCount ++;
			}else{
				GameData.getInstance ().playData.tutorialCount = 5;
				GameData.getInstance ().playData.tutorialButtonCount = 5;
				SaveData.getInstance ().setData (SaveData.SAVE_DATA.TUTORIAL_COUNT , GameData.getInstance().playData.tutorialCount.ToString());
				SaveData.getInstance().setData (SaveData.SAVE_DATA.TUTORIAL_BUTTON_COUNT  , GameData.getInstance().playData.tutorialButtonCount.ToString());
			}
		}
		getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateCoinCount ();

		getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateGemCount ();

		SaveData.getInstance ().setData (SaveData.SAVE_DATA.PVP_TICKET , GameData.getInstance().playData.pvpTicket.ToString());

		GameData.getInstance().playData.totalScore += _scoreData.score;
		SaveData.getInstance().setData (SaveData.SAVE_DATA.TOTAL_SCORE , GameData.getInstance().playData.totalScore.ToString());

		GameData.getInstance ().playData.playCount ++;
		SaveData.getInstance ().setData (SaveData.SAVE_DATA.PLAY_COUNT , GameData.getInstance().playData.playCount.ToString());
		SaveData.getInstance ().updateSaveData ();

		// Each threshold is checked separately, so one run grants every achievement it reaches: a
		// score of 650 grants ACHIEVEMENT_2 through ACHIEVEMENT_7.
		if (_scoreData.score >= 1000) {
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_11);
		}
		if (_scoreData.score >= 900) {
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_10);
		}
		if (_scoreData.score >= 800) {
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_9);
		}
		if (_scoreData.score >= 700) {
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_8);
		}
		if (_scoreData.score >= 600) {
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_7);
		}
		if(_scoreData.score >= 500){
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_6);
		}
		if(_scoreData.score >= 400){
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_5);
		}
		if(_scoreData.score >= 300){
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_4);
		}
		if(_scoreData.score >= 200){
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_3);
		}
		if(_scoreData.score >= 100){
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_2);
		}
	}

	public void showPopup(PopupManager.POPUP_TYPE popupType  , string text , Action onYes , Action onNo)
	{
		popupPanel.GetComponent<PopupManager> ().showPopup (popupType, text, onYes, onNo);
	}

	public void showPromotionPopup()
	{
		promotionPopupPanel.SetActive (true);

		promotionPopupPanel.GetComponent<PromotionPopupManager> ().initPromotionPopup ();
	}

	/// <summary>
	/// Shows or hides the new-mission marker on the main UI.
	/// </summary>
	public void activeMissionNew(bool isNew)
	{
		if (isNew) {
			mainPanel.GetComponent<MainUIManager> ().mainMissionNew.SetActive (true);		
		} else {
			mainPanel.GetComponent<MainUIManager> ().mainMissionNew.SetActive (false);
		}
	}

	/// <summary>
	/// Places the train directly. It does nothing before the train exists.
	/// </summary>
	public void setHeroPosition(float posX, float posY)
	{
		if (_heroObj != null) {
			_heroObj.transform.localPosition = new Vector3(posX , posY , 0);	
		}
	}

	/// <summary>
	/// Picks the Korean title sprite for Korean and the English sprite for every other language.
	/// </summary>
	public void updateMainTitle()
	{
		string fileName = string.Empty;
		if (LanguageManager.getInstance ().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
			fileName = "ui_main_title";
		} else {
			fileName = "ui_main_title_en";
		}
		
		mainTitle.spriteName = fileName;	
	}

	/// <summary>
	/// General shop entry; it opens the coin shop.
	/// </summary>
	public void showShop(System.Action completeCloseShop)
	{
		showCoinShop (completeCloseShop);
	}

	/// <summary>
	/// Maps a MAIN_UI value to its root object. Values without a case return null.
	/// </summary>
	public GameObject getMainUI(GameData.MAIN_UI mainUI)
	{
		switch (mainUI) {
		case GameData.MAIN_UI.MAIN : {
			return mainPanel;	
		}
		case GameData.MAIN_UI.RESULT : {
			return resultPanel;
		}
		case GameData.MAIN_UI.GAME_TOP : {
			return gameTopUI;	
		}
		case GameData.MAIN_UI.MAIN_TRAIN : {
			return mainTrainPanel;
		}
		case GameData.MAIN_UI.SETTING : {
			return settingPopup;
		}
		case GameData.MAIN_UI.MISSION : {
			return missionPopup;	
		}
		case GameData.MAIN_UI.COIN_SHOP: {
			return coinShopUI;	
		}
		case GameData.MAIN_UI.GEM_SHOP:{
			return gemShopUI;	
		}
		case GameData.MAIN_UI.REWARD_SLOT_POPUP:{
			return rewardSlotUI;
		}
		}
		return null;
	}

	public int getHeroIndex()
	{
		return _heroIndex;
	}

	public List<GameData.BLOCK_WAY> getBlockWayList()
	{
		return _blockWayList;
	}

	public DashInfo getDashInfo()
	{
		return _dashInfo;
	}

	/// <summary>
	/// Tutorials run only in normal mode and only while their counter is 3 or less. Touch and
	/// button controls keep separate counters.
	/// </summary>
	private bool _isActiveTutorialPopup()
	{
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.NORMAL 
			&& GameData.getInstance().playData.tutorialCount <= 3) {
			return true;		
		}
		return false;
	}

	private bool _isActiveButtonTutorialPopup()
	{
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.NORMAL 
		    && GameData.getInstance().playData.tutorialButtonCount <= 3) {
			return true;		
		}
		return false;		
	}

	/// <summary>
	/// Decides whether this run starts with a tutorial: a counter of 0 does, and counters 1 to 3 do
	/// after three low-score runs. For example, with tutorialCount 1 and three runs scoring 80, 60
	/// and 90, lowScoreCount reaches 3 and the next run shows the TURN popup.
	/// </summary>
	private bool _checkShowTotirialPopup()
	{
		if (GameData.getInstance ().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {

			if(_isActiveButtonTutorialPopup()){
				int nowCount = GameData.getInstance().playData.tutorialButtonCount;
				if(nowCount == 0){
					return true;
				}else if(nowCount == 1 && GameData.getInstance().playData.lowScoreButtonCount >= 3){
					return true;
				}else if(nowCount == 2 && GameData.getInstance().playData.lowScoreButtonCount >= 3){
					return true;
				}else if(nowCount == 3 && GameData.getInstance().playData.lowScoreButtonCount >= 3){
					return true;
				}
			}
		} else {

			if(_isActiveTutorialPopup()){
				int nowCount = GameData.getInstance().playData.tutorialCount;
				if(nowCount == 0){
					return true;
				}else if(nowCount == 1 && GameData.getInstance().playData.lowScoreCount >= 3){
					return true;
				}else if(nowCount == 2 && GameData.getInstance().playData.lowScoreCount >= 3){
					return true;
				}else if(nowCount == 3 && GameData.getInstance().playData.lowScoreCount >= 3){
					return true;
				}
			}	
		}

		return false;
	}

	/// <summary>
	/// A counter of 0 starts the guided tutorial inside the run at sequence 1; later counters show
	/// the static turn popup instead. In both cases the counter rises, the low-score count resets
	/// and the save is written.
	/// </summary>
	private void _showTutorialPopup()
	{
		if (GameData.getInstance ().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
			if( GameData.getInstance().playData.tutorialButtonCount == 0 ){
				_isShowTutorial = true;
				_tutorialSequence = 1;
			}else {
				tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.BUTTON_TURN , null);
			}

			Debug.Log("TUTORIAL BUTTON COUNT = " + GameData.getInstance ().playData.tutorialButtonCount);
			GameData.getInstance ().playData.tutorialButtonCount ++;
			GameData.getInstance().playData.lowScoreButtonCount = 0;

			SaveData.getInstance().setData (SaveData.SAVE_DATA.TUTORIAL_BUTTON_COUNT  , GameData.getInstance().playData.tutorialButtonCount.ToString());
			SaveData.getInstance ().updateSaveData ();

		} else {

			if( GameData.getInstance().playData.tutorialCount == 0 ){
				_isShowTutorial = true;
				_tutorialSequence = 1;
			}else {
				tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.TURN , null);
			}


			GameData.getInstance ().playData.tutorialCount ++;
			GameData.getInstance().playData.lowScoreCount = 0;
			
			SaveData.getInstance().setData (SaveData.SAVE_DATA.TUTORIAL_COUNT  , GameData.getInstance().playData.tutorialCount.ToString());
			SaveData.getInstance ().updateSaveData ();
		}
	}

	/// <summary>
	/// Begins a run from the menu. It picks the tutorial, trims the coin pool, sets up the top
	/// panels for the mode and prepares bonus state, then builds the track with _initGame and
	/// resets the camera.
	/// </summary>
	public void startGame()
	{
		playBGM ();
		touchLabel.text = String.Empty;
		GameData.getInstance().isPause = false;
		_isShowTutorial = false;
		if (_checkShowTotirialPopup ()) {
			_showTutorialPopup();
		} else {
			_isShowTutorial = false;		
		}
		// Coins beyond 20 are removed from the pool; _createCoin creates more on demand when the
		// pool runs dry.
		int coinCount = ObjectPoolManager.getInstance ().getObjectList (ObjectPoolManager.OBJECT_TYPE.COIN).Count;
		if (coinCount > 20) {
			ObjectPoolManager.getInstance().removeObject(ObjectPoolManager.OBJECT_TYPE.COIN , coinCount - 20);
		}

		int railCount = ObjectPoolManager.getInstance ().getObjectList (ObjectPoolManager.OBJECT_TYPE.RAIL).Count;
		int tileCount = ObjectPoolManager.getInstance ().getObjectList (ObjectPoolManager.OBJECT_TYPE.TILE).Count;

		GameData.getInstance().selectedScene = GameData.SCENE_ID.GAME;
		stageResultAnimation.SetActive (false);
		gamePanel.SetActive (true);
		stationPanel.SetActive (true);
		startLine.SetActive (true);
		clearLine.SetActive (false);
		mainBestPanel.SetActive (true);
		mainTailPanel.SetActive (true);
		bonusPanel.SetActive (false);
		gameBottomUI.SetActive (false);

		if (GameData.getInstance ().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
			controlButtonPanel.SetActive(true);
			controlButtonLeftTouch.SetActive (false);
			controlButtonRightTouch.SetActive (false);
			controlButtonUpTouch.SetActive (false);
		} else {
			controlButtonPanel.SetActive(false);
		}

		// REALTIME mode covers both kinds of PvP, and pvpType selects the realtime or the
		// turn-based top panel, each of which is initialized here.
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME) {
			gameTopSinglePanel.SetActive( false );
			if(GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME){
				gameTopPvpPanel.SetActive( false );
				gameTopRealtimePvpPanel.SetActive( true );
				gameTopRealtimePvpPanel.GetComponent<PvpRealtimeGameUIManager>().initPvpRealtimeGameUI();
			}else{
				gameTopPvpPanel.SetActive( true );
				gameTopRealtimePvpPanel.SetActive( false );
				gameTopPvpPanel.GetComponent<PvpGameUIManager>().initPvpGameUI();
			}
		} else {
			gameTopSinglePanel.SetActive( true );
			gameTopPvpPanel.SetActive( false );
			gameTopRealtimePvpPanel.SetActive( false );
		}


		stationPanel.GetComponent<StationManager>().updateStationAnimation();

		_bonusInfo.initInfo ();

		// Bonus map: hides the station, start line and best and tail panels, and shows a full
		// bonus gauge. The gauge sits at y 900 for button controls (1000 with ads removed) and at
		// 0 for touch controls.
		if (GameData.getInstance ().selectedMap == GameData.MAP_ID.bonus) {
			_bonusInfo.isActive = true;
			startLine.SetActive( false );
			stationPanel.SetActive( false );
			mainBestPanel.SetActive(false);
			mainTailPanel.SetActive(false);

			bonusGaugeBar.fillAmount = 1;
			bonusPanel.SetActive( true );

			bonusTextAnimation.Play ("bonus_text");
			if(GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON){
				float removeAdHeight = 0;
				if(GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_REMOVE_ADS]){
					removeAdHeight = 100;
				}
				bonusPanel.transform.localPosition = new Vector3(0 , 900+removeAdHeight , 0);
				bonusTextAnimation.transform.localPosition = new Vector3(0 , -670 , 0);
			}else{
				bonusPanel.transform.localPosition = new Vector3(0 , 0 , 0);
				bonusTextAnimation.transform.localPosition = new Vector3(0 , -490 , 0);
			}

			// The first bonus coin run is 5 to 9 coins long.
			_bonusInfo.createCount = UnityEngine.Random.Range(5, 10);
		}


		// Camera follow stays off until _moveHero(bool) turns it on at the starting block.
		setGameCameraMove (false);

		_initGame ();
		initGameCamera ();

		_heroObj.GetComponent<HeroManager> ().playTrainHornSound ();
	}

	/// <summary>
	/// Pausing the app during a live run opens the pause popup, so the player returns to it. On
	/// resume, an active GPGS process disconnects the player. Igaworks sessions end and start along
	/// with the app.
	/// </summary>
	void OnApplicationPause(bool pause) {

		if (pause) {
		
			if (GameData.getInstance().isStartGame && !GameData.getInstance().isPause) {
				onPauseButton ();
			}
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
		} else {
			if( GameData.getInstance().isActiveGPGSProcess ){
				GPGSManager.getInstance().disconnectPlayer();
			}

			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
		}
	}

	/// <summary>
	/// Resets per-run state: heading, block cursor, indices, timers, layer counters, spawn
	/// counters, dash, trap and score data. The tail counter starts from the saved bonusTotalCount
	/// rather than from zero.
	/// </summary>
	private void _initData()
	{

		_heroWay = GameData.HERO_WAY.UP;
		_nextHeroWay = null;
		_isOnNextHeroWay = false;
		_destroyBlockIndex = 0;
		_isRunDropAction = false;

		_nowBlockPosX = 0;
		_nowBlockPosY = 0;
		
		_heroIndex = 0;
		_nowTime = 0;
		_moveTime = START_MOVE_SPEED;
		_gearSpeed = _moveTime;
		_moveTurnTime = 0;
		GameData.getInstance().isStartGame = false;
		
		_isTouchBg[0] = false;
		_isTouchBg[1] = false;
		
		_layerInfo.block = Convert.ToInt32 (GameData.GAME_LAYER.BLOCK);
		_layerInfo.blockObject = Convert.ToInt32 (GameData.GAME_LAYER.BLOCK_OBJECT);
		_layerInfo.bgTile = Convert.ToInt32 (GameData.GAME_LAYER.BG);

		_comboList.Clear ();
		_isStartCamera = false;
		
		// The first tail appears after 10 to 29 blocks and the first trap after 10 to 39.
		_createTail.nowCount = 0;
		_createTail.createCount = UnityEngine.Random.Range (10, 30);
		
		_createTrap.nowCount = 0;
		_createTrap.createCount = UnityEngine.Random.Range (10, 40);

		_trapInfo.initTrapInfo();
		
		_moveCount = 0;

		_gearLevel = 1;

		_isUseContinue = false;
		_isReviveTrain = false;

		_dashInfo.initDashInfo();
		_scoreData.initData();

		_scoreData.tailCount = GameData.getInstance().playData.bonusTotalCount;
		_updateTailCount ();
	}

	/// <summary>
	/// Builds the opening track. Order matters: old objects are removed and state is reset before
	/// the first segments; the train must exist before _createRandomBlock reads its row; and blocks
	/// must exist before _setHeroPosition reads block 1.
	/// </summary>
	private void _initGame()
	{
		CombineBlockManager.getInstance().stageFileName = "city";
		_removeAllObjectList();
		_initData ();
		
		CombineBlockManager.getInstance ().initBlockTypeList ();
		CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL1);
		// Seeds _blockWayList with CENTER so that entry i matches the way into block i; see
		// _blockWayList.
		_blockWayList.Add(GameData.BLOCK_WAY.CENTER);
		
		_blockTypeList.Clear();

		_isStageClear = false;
		_nowStageModeIndex = 0;
		_isCreateStageCompleteBlock = false;
		_stageClearTime = 0;
		
		
		// Stage and turn-based PvP runs follow a planned segment list, and the first segment is
		// expanded with addUpCount 4.
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE) {
			
			_blockTypeList = CombineBlockManager.getInstance().getStageBlockList(GameData.getInstance().playData.selectedStageLevel);
			_combineBlock (_blockTypeList [_nowStageModeIndex], 4);
			_nowStageModeIndex ++;

		} else if(GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && 
		          GameData.getInstance ().pvpType == GameData.PVP_TYPE.TURNBASE ){
			_blockTypeList = CombineBlockManager.getInstance().getStageBlockList( (GameData.MODE_STAGE_ID)GPGSManager.getInstance().pvpData.stageLevel);
			_combineBlock (_blockTypeList [_nowStageModeIndex], 4);
			_nowStageModeIndex ++;
		}else if(_bonusInfo.isActive){
			GameData.BLOCK_TYPE blockType = GameData.BLOCK_TYPE.U5;
			_blockTypeList.Add(blockType);
			_combineBlock (blockType , 4);
		}else {
			// Normal runs start with two random segments from _getStartBlock, the first expanded
			// with addUpCount 4.
			GameData.BLOCK_TYPE startType = _getStartBlock ();
			_blockTypeList.Add( startType );
			_combineBlock (startType , 4);
			
			GameData.BLOCK_TYPE startType2 = _getStartBlock ();
			_blockTypeList.Add( startType2 );
			_combineBlock (startType2);
		}

		_createTurnPointList ();
		
		_createHero ();
		_createWeather ();
		_createMissObject ();
		_createRandomBlock ();
		_updateMainScore ();
		

		_setHeroPosition ();
		_updateBgTile (GameData.getInstance().selectedMap , _heroObj.GetComponent<HeroManager>().heroPosX , _heroObj.GetComponent<HeroManager>().heroPosY , false );
		


		_updateCoinCount ();
		_updateTailCount ();

		_updateDashTicketLabel ();
		dashPanel.SetActive (true);
		dashButton.SetActive (true);
		dashButtonLock.SetActive (false);
		powerDashButton.SetActive (false);
		gameTopNormal.SetActive (true);
		gameTopStage.SetActive (false);
		speedPanel.SetActive (false);

		// Normal runs outside the bonus map show the speed lever when the selected train has at
		// least two gears. Its position depends on the control type.
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.NORMAL &&
		    GameData.getInstance ().selectedMap != GameData.MAP_ID.bonus) {
			int maxGear = GameData.getInstance().trainInfoDic[GameData.getInstance().selectedTrain.ToString()].maxGear;
			if(maxGear >= 2){
				speedPanel.SetActive(true);
				speedPanel.GetComponent<SpeedLeverManager>().initSpeedLever(maxGear);
				if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
					speedPanel.transform.localPosition = new Vector3(-50 , -290 , 0);
				} else {
					speedPanel.transform.localPosition = new Vector3(-50 , -500 , 0);
				}
			}
		}

		// Stage and PvP runs hide the dash buttons and use the stage header. Their step time comes
		// from the stage's speed, the realtime PvP constant, or the turn-based match data.
		if (_bonusInfo.isActive == false &&
		    (GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE || GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME)) {
			dashButton.SetActive (false);
			dashPanel.SetActive (false);
			gameTopNormal.SetActive (false);
			gameTopStage.SetActive (true);

			float moveSpeed = 0;
			int stageLevel = 1;
			int selectedStageLevel = Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel);
			if(GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE){
				// For STAGE_2 and STAGE_5 with stageModeLevelDic at 0, the double or triple
				// tutorial opens with _playStartAnimation as its close callback. Stages other than
				// these two call _playStartAnimation directly.
				int stageIndex = GameData.getInstance().stageModeLevelDic[(GameData.MODE_STAGE_ID)selectedStageLevel];
				moveSpeed = GameData.getInstance().getStageModeSpeed( (GameData.MODE_STAGE_ID)selectedStageLevel , stageIndex);
				// The stage label is one-based.
				stageLevel = selectedStageLevel + 1;

				if( (GameData.MODE_STAGE_ID)selectedStageLevel == GameData.MODE_STAGE_ID.STAGE_2 ){
					if(GameData.getInstance().stageModeLevelDic[(GameData.MODE_STAGE_ID)selectedStageLevel] == 0){
						if( GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON ){
							tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.BUTTON_DOUBLE , _playStartAnimation);	
						}else{
							tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.DOUBLE , _playStartAnimation);	
						}
					}
				}else if((GameData.MODE_STAGE_ID)selectedStageLevel == GameData.MODE_STAGE_ID.STAGE_5){
					if(GameData.getInstance().stageModeLevelDic[(GameData.MODE_STAGE_ID)selectedStageLevel] == 0){
						if( GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON ){
							tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.BUTTON_TRIPLE , _playStartAnimation);
						}else{
							tutorialUI.GetComponent<TutorialPopupManager>().initTutorialPopup(TutorialPopupManager.TUTORIAL_TYPE.TRIPLE , _playStartAnimation);
						}
					}
				}else{
					_playStartAnimation();
				}


			}else{
				if(GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME){
					moveSpeed = PVP_START_MOVE_SPEED;
				}else{
					moveSpeed = GPGSManager.getInstance().pvpData.stageSpeed;
				}
				stageLevel = GPGSManager.getInstance().pvpData.stageLevel;
			}

			_moveTime = moveSpeed;
			mainStageLabel.text = stageLevel.ToString();
		} else {
			
			// After a change of controls, the matching turn tutorial is shown once and the flag is
			// cleared.
			if(GameData.getInstance().isChangeControl){
				if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
					tutorialUI.GetComponent<TutorialPopupManager> ().initTutorialPopup (TutorialPopupManager.TUTORIAL_TYPE.BUTTON_TURN, _playStartAnimation);
				} else {
					tutorialUI.GetComponent<TutorialPopupManager> ().initTutorialPopup (TutorialPopupManager.TUTORIAL_TYPE.TURN, _playStartAnimation);
				}

				GameData.getInstance().isChangeControl = false;
			}


			// The dash offer needs a best score of at least DASH_MIN_SCORE (300) outside bonus
			// runs. The button shows the ticket panel when a ticket is owned and the coin price
			// otherwise.
			if (GameData.getInstance().playData.bestScore >= DASH_MIN_SCORE && !_bonusInfo.isActive) {
				_dashInfo.isActiveButton = true;

				int dashTicketCount = GameData.getInstance().playData.dashTicket;
				dashButtonFree.SetActive (false);
				dashButton.GetComponent<UISprite> ().spriteName = "ui_in_button_booster";

				if (dashTicketCount > 0) {
					dashButtonBuy.SetActive (false);
					dashButtonCoinPanel.SetActive (false);
					dashButtonTicketPanel.SetActive (true);
				} else {
					dashButtonTicketPanel.SetActive (false);
					dashButtonCoinPanel.SetActive (true);
					dashTicketPanel.SetActive( false );
				}

				// The power dash also needs a best score of POWER_DASH_MIN_SCORE (500). It costs
				// two tickets, so its ticket panel shows only when more than one ticket is owned.
				if (GameData.getInstance().playData.bestScore >= POWER_DASH_MIN_SCORE) {

					powerDashButton.SetActive (true);
					if (dashTicketCount > 1) {
						powerDashButtonBuy.SetActive (false);
						powerDashButtonCoinPanel.SetActive (false);
						powerDashButtonTicketPanel.SetActive (true);
					} else {
						powerDashButtonTicketPanel.SetActive (false);
						powerDashButtonCoinPanel.SetActive (true);
					}
				}

			} else {
				// Without the required best score, a lock button appears instead, except on bonus
				// runs.
				if (_bonusInfo.isActive) {
					dashButtonLock.SetActive (false);

				} else {
					dashButtonLock.SetActive (true);
				}

				dashButton.SetActive (false);
				dashPanel.SetActive (false);
			}
		}
		
		
		// The new-best marker stays hidden until _updateMainScore passes the saved best.
		mainBestNew.SetActive (false);
		_isActiveMainBestText = false;


		_initTouch ();

	}

	private void _playStartAnimation()
	{
		stageResultAnimation.GetComponent<StageResultAnimationManager> ().playStartAnimation ();
	}

	/// <summary>
	/// Returns one of the 18 listed segment types, each with equal chance.
	/// </summary>
	private GameData.BLOCK_TYPE _getStartBlock()
	{
		List<GameData.BLOCK_TYPE> typeList = new List<GameData.BLOCK_TYPE>
		{
			GameData.BLOCK_TYPE.U4L4 , GameData.BLOCK_TYPE.U4L5 , GameData.BLOCK_TYPE.U4L6,
			GameData.BLOCK_TYPE.U5L4 , GameData.BLOCK_TYPE.U5L5 , GameData.BLOCK_TYPE.U5L6,
			GameData.BLOCK_TYPE.U6L4 , GameData.BLOCK_TYPE.U6L5 , GameData.BLOCK_TYPE.U6L6,
			GameData.BLOCK_TYPE.U4R4 , GameData.BLOCK_TYPE.U4R5 , GameData.BLOCK_TYPE.U4R6,
			GameData.BLOCK_TYPE.U5R4 , GameData.BLOCK_TYPE.U5R5 , GameData.BLOCK_TYPE.U5R6,
			GameData.BLOCK_TYPE.U6R4 , GameData.BLOCK_TYPE.U6R5 , GameData.BLOCK_TYPE.U6R6 
		};
		
		int random = UnityEngine.Random.Range (0, typeList.Count);
		
		
		return typeList [random];
	}

	/// <summary>
	/// Puts the camera back at its origin, at z -10.
	/// </summary>
	public void initGameCamera()
	{
		gameCamera.transform.localPosition = new Vector3(0, 0, -10);
		gameCameraPosition ();
	}

	public void gameCameraPosition()
	{
	}
	



	/// <summary>
	/// Takes a rail from the pool, or creates one when the pool is empty, marks it in use, sets its
	/// sprite and places it at grid cell (posX, posY). The sorting order drops by one for each
	/// block, so each block draws beneath the one before.
	/// </summary>
	private GameObject _createObjectBlock(string fileName, float posX , float posY , bool isUnderLayer = false)
	{
		_layerInfo.block --;

		GameObject blockObject = null;
		if (_isUseMemoryPool) {
			blockObject = ObjectPoolManager.getInstance().getObject(ObjectPoolManager.OBJECT_TYPE.RAIL);
			if(blockObject == null){
				blockObject = _setRailObject();
			}
		} else {
			blockObject = (GameObject)Instantiate (blockPrefab);
			blockObject.transform.parent = transform;
		}
		blockObject.GetComponent<MemoryPoolObject>().setUse();
		blockObject.GetComponent<tk2dSprite>().SetSprite(fileName);
		blockObject.transform.localScale = new Vector3(GameData.RATIO_X , GameData.RATIO_Y , 1);
		// Grid to local position: x = posX * BLOCK_WIDTH, and y comes from _getBlockPositionY.
		blockObject.transform.localPosition = new Vector3(posX * GameData.BLOCK_WIDTH , _getBlockPositionY((int)posY) , 0);
		
		blockObject.GetComponent<tk2dSprite>().SortingOrder =  _layerInfo.block;  
		
		return blockObject;
	}

	/// <summary>
	/// Creates one bonus row of three rails at x = -2, 0 and +2 block widths, each with a random
	/// sprite from rail_bonus_u1 to rail_bonus_u9 (Random.Range excludes 10). These rails are
	/// instantiated directly rather than pooled, and the bonus cleanup destroys them.
	/// </summary>
	private List<GameObject> _createObjectBonusBlock( float posY )
	{
		_layerInfo.block --;

		List<GameObject> objList = new List<GameObject>();
		for (int i = 0; i < 3; ++i) {
			string fileName = "rail_bonus_u" + UnityEngine.Random.Range(1, 10);
			GameObject blockObject = (GameObject)Instantiate (blockPrefab);
			blockObject.GetComponent<tk2dSprite>().SetSprite(fileName);
			blockObject.transform.parent = transform;
			blockObject.transform.localScale = new Vector3(GameData.RATIO_X , GameData.RATIO_Y , 1);
			blockObject.transform.localPosition = new Vector3( -(GameData.BLOCK_WIDTH * 2) + (GameData.BLOCK_WIDTH * 2 * i) , _getBlockPositionY((int)posY) , 0);
			blockObject.GetComponent<tk2dSprite>().SortingOrder =  _layerInfo.block; 
			objList.Add(blockObject);
			blockObject.GetComponent<MemoryPoolObject>().setUse();
		}
		
		return objList;
	}

	/// <summary>
	/// Reuses an existing tile when the grid is rebuilt: it gets a new random sprite, a position
	/// and its stored cell.
	/// </summary>
	private void _initBgTile(GameData.MAP_ID mapID , int tileIndex , int posX , int posY , bool isOff)
	{
		GameObject bgTile = _bgTileList [tileIndex].obj;
		bgTile.GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID , isOff));
		bgTile.transform.localPosition = new Vector3 (posX * GameData.BLOCK_WIDTH , _getBlockPositionY (posY) , 0);
		bgTile.GetComponent<tk2dSprite> ().SortingOrder = _layerInfo.bgTile;
		_bgTileList [tileIndex].posX = posX;
		_bgTileList [tileIndex].posY = posY;
	}

	/// <summary>
	/// Scrolls the tile grid one cell with the train. Moving up, each tile on the bottom row moves
	/// to the top with a new random sprite and both row bounds rise by one; moving left or right,
	/// the column on the far side moves to the near side. For example, with rows -5 to 11 and
	/// bounds -5 and 12, the bottom row goes to row 12 and the bounds become -4 and 13.
	/// </summary>
	private void _moveBgTile( GameData.MAP_ID mapID , GameData.HERO_WAY heroWay )
	{
		if (heroWay == GameData.HERO_WAY.UP) {

			for(int i = 0 ; i < _bgTileList.Count ; i ++){
				if(_bgTileList[i].posY == _minRailPositionY){
					int newPosX = _bgTileList[i].posX;
					int newPosY = _maxRailPositionY;
					_bgTileList[i].obj.transform.localPosition = new Vector3(newPosX * GameData.BLOCK_WIDTH , _getBlockPositionY (newPosY) , 0);
					_bgTileList[i].posY = newPosY;
					_bgTileList[i].obj.GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID,false));

				}
			}

			_minRailPositionY ++;
			_maxRailPositionY ++;

		} else if( heroWay == GameData.HERO_WAY.LEFT ){
			for(int i = 0 ; i < _bgTileList.Count ; i ++){
				if(_bgTileList[i].posX == _maxRailPositionX){
					int newPosX = _minRailPositionX;
					int newPosY = _bgTileList[i].posY;
					_bgTileList[i].obj.transform.localPosition = new Vector3(newPosX * GameData.BLOCK_WIDTH , _getBlockPositionY (newPosY) , 0);
					_bgTileList[i].posX = newPosX;
					_bgTileList[i].obj.GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID , false));
					
				}
			}
			_minRailPositionX --;
			_maxRailPositionX --;
		}else if( heroWay == GameData.HERO_WAY.RIGHT ){
			for(int i = 0 ; i < _bgTileList.Count ; i ++){
				if(_bgTileList[i].posX == _minRailPositionX){
					int newPosX = _maxRailPositionX;
					int newPosY = _bgTileList[i].posY;
					_bgTileList[i].obj.transform.localPosition = new Vector3(newPosX * GameData.BLOCK_WIDTH , _getBlockPositionY (newPosY) , 0);
					_bgTileList[i].posX = newPosX;
					_bgTileList[i].obj.GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID , false));
					
				}
			}
			_minRailPositionX ++;
			_maxRailPositionX ++;
		}
	}

	/// <summary>
	/// Sets the grid bounds and lays out 14 columns (x -7 to 6) by 17 rows (y -5 to 11), 238 tiles
	/// in all. The first call creates the tiles; later calls reuse them by index in the same loop
	/// order, which depends on the list having been filled by this same loop.
	/// </summary>
	private void _updateBgTile( GameData.MAP_ID mapID , int nowPosX , int nowPosY , bool isOff = false)
	{

		int minPosX = -7;
		int maxPosX = 7;
		int minPosY = -5;
		int maxPosY = 12;

		_minRailPositionX = minPosX;
		_maxRailPositionX = maxPosX;
		_minRailPositionY = minPosY;
		_maxRailPositionY = maxPosY;

		int cellMax = 0;
		if(mapID == GameData.MAP_ID.bonus){
			cellMax = 10;
		}else{
			
			GameData.MapInfo info = GameData.getInstance().mapInfoDic[mapID.ToString()];
			cellMax = info.cellMax;
		}
		
		_maxRailCell = cellMax;
		if (_bgTileList.Count == 0) {
			for (int posY = minPosY; posY < maxPosY; posY++) {
				for (int posX = minPosX; posX < maxPosX; posX++) {
					_createBgTile (mapID,posX, posY , cellMax , isOff);
				}		
			}
		} else {
			int tileIndex = 0;
			for (int posY = minPosY; posY < maxPosY; posY++) {
				for (int posX = minPosX; posX < maxPosX; posX++) {
					_initBgTile (mapID , tileIndex,posX, posY , isOff);
					tileIndex ++;
				}
			}
		}
	}

	/// <summary>
	/// Row to local y: -6 + posY * BLOCK_HEIGHT, so row 0 sits at -6.
	/// </summary>
	private float _getBlockPositionY(int posY)
	{
		return -6f + posY * GameData.BLOCK_HEIGHT;
	}

	/// <summary>
	/// Creates a tile only if no tile occupies that cell yet.
	/// </summary>
	private void _createBgTile( GameData.MAP_ID mapID , int posX , int posY , int cellMax , bool isOff = false)
	{
		if( !_existBgTile(posX , posY) ){
			GameObject bgCell = (GameObject) Instantiate(bgCellPrefab);
			bgCell.transform.parent = transform;
			bgCell.transform.localScale = new Vector3(GameData.RATIO_X , GameData.RATIO_Y , 1);
			bgCell.GetComponent<tk2dSprite>().SetSprite(_getRandomTileName(mapID , isOff));
			bgCell.transform.localPosition = new Vector3(posX * GameData.BLOCK_WIDTH , _getBlockPositionY(posY) , 0);
			bgCell.GetComponent<tk2dSprite>().SortingOrder = _layerInfo.bgTile;
			_bgTileList.Add( new BgTileInfo(posX , posY , bgCell) );
		}

	}

	/// <summary>
	/// Chooses a tile variant by chance. Rolls 0 to 5 (6%) pick a random variant from 3 to
	/// _maxRailCell, 95 to 99 (5%) give 2, 90 to 94 (5%) give 3, and the rest (84%) give 1. The
	/// sprite name is tile_ followed by the map id and the number, with _off appended when isOff is
	/// set.
	/// </summary>
	private string _getRandomTileName(GameData.MAP_ID mapID , bool isOff = false)
	{
		int fileNumb = 1;

		int random = UnityEngine.Random.Range(0,100);
		if( random <= 5 ){
			fileNumb = UnityEngine.Random.Range(3,_maxRailCell+1);	
		}else if( random >= 95 ){
			fileNumb = 2;
		}else if( random >= 90 ){
			fileNumb = 3;
		}else{
			fileNumb = 1;	
		}
		
		string fileName = "tile_" + mapID.ToString() + fileNumb.ToString();
		if (isOff) {
			fileName += "_off";
		}
		
		
		return fileName;
	}
	
	private bool _existBgTile( int posX , int posY )
	{
		for (int i = 0; i < _bgTileList.Count; i ++) {
			if( _bgTileList[i].posX == posX && _bgTileList[i].posY == posY )
				return true;
		}
		return false;
	}

	private bool _existBlock( int posX , int posY )
	{
		for (int i = 0; i < _blockList.Count; i ++) {
			if( _blockList[i].posX == posX && _blockList[i].posY == posY )
				return true;
		}
		return false;
		
	}

	/// <summary>
	/// Adds one block of track at the cursor. On the bonus map it adds a row of three rails with a
	/// coin and moves up. Otherwise it picks the rail sprite from the way in and the way out, tries
	/// the pickups, records the block and advances the cursor.
	/// </summary>
	private void _createBlock( GameData.BLOCK_WAY blockWay , bool isUnderLayer = false)
	{
		if (_bonusInfo.isActive) {

			List<GameObject> objList = _createObjectBonusBlock(_nowBlockPosY);

			_bonusBlockList.Add(new BonusBlockInfo(_nowBlockPosX , _nowBlockPosY , objList));
			_createCoinBonus(objList);
			_nowBlockPosY ++;
		} else {
			GameData.RAIL_WAY railWay = GameData.RAIL_WAY.UP;
			switch( blockWay ) {
			case GameData.BLOCK_WAY.CENTER :
			case GameData.BLOCK_WAY.UP : railWay = GameData.RAIL_WAY.UP; break;
			case GameData.BLOCK_WAY.LEFT  : railWay = GameData.RAIL_WAY.LEFT; break;
			case GameData.BLOCK_WAY.RIGHT  : railWay = GameData.RAIL_WAY.RIGHT; break;
			}

			// A corner forms when this way differs from the previous one: UP then LEFT gives
			// UP_LEFT, LEFT then UP gives LEFT_UP, and so on. The corner sprite replaces the
			// straight rail sprite.
			GameData.CORNER_TYPE? cornerType = null;
			if (_blockWayList.Count > 0 && _blockWayList [_blockWayList.Count - 1] != blockWay) {
				GameData.BLOCK_WAY beforeBlockWay = _blockWayList [_blockWayList.Count - 1];
				
				if (beforeBlockWay == GameData.BLOCK_WAY.UP) {
					if (blockWay == GameData.BLOCK_WAY.LEFT) {
						cornerType = GameData.CORNER_TYPE.UP_LEFT;
					} else if (blockWay == GameData.BLOCK_WAY.RIGHT) {
						cornerType = GameData.CORNER_TYPE.UP_RIGHT;
					}
				} else if (beforeBlockWay == GameData.BLOCK_WAY.LEFT) {
					cornerType = GameData.CORNER_TYPE.LEFT_UP;
				} else if (beforeBlockWay == GameData.BLOCK_WAY.RIGHT) {
					cornerType = GameData.CORNER_TYPE.RIGHT_UP;
				}
				
				
			}

			if (cornerType != null) {
				if (cornerType == GameData.CORNER_TYPE.LEFT_UP) {
					railWay = GameData.RAIL_WAY.LEFT_UP;
				} else if (cornerType == GameData.CORNER_TYPE.RIGHT_UP) {
					railWay = GameData.RAIL_WAY.RIGHT_UP;
				} else if (cornerType == GameData.CORNER_TYPE.UP_LEFT) {
					railWay = GameData.RAIL_WAY.UP_LEFT;
				} else if (cornerType == GameData.CORNER_TYPE.UP_RIGHT) {
					railWay = GameData.RAIL_WAY.UP_RIGHT;
				} 
			}
			string fileName = FileNameManager.getInstance ().getRailWayFileName (railWay);
			GameObject blockObject = _createObjectBlock (fileName, _nowBlockPosX, _nowBlockPosY, isUnderLayer);

			// At most one pickup per block, tried in the order coin, PvP ticket, tail.
			// REALTIME-mode tracks get no pickups, and only normal-mode tracks get trap spurs.
			if (GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE) {
				if ( _createCoin (blockObject) ) {

				} else if( _createPvpTicket( blockObject ) ){
					
				} else if (_createTrainTail (blockObject , blockWay)) {

				}
			} else if(GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME){
				
			}else {

				if (_createCoin (blockObject)) {

				} else if (_createPvpTicket( blockObject ) ){

				} else if (_createTrainTail (blockObject , blockWay)) {

				}

				// This check runs before the current block is added, so Count - 2 is the block two
				// back. _createTrapBlock needs neighbours on both sides of it, and the most
				// recently added block is the one after it.
				if (_createTrapBlock(_blockList.Count - 2)) {

				
				}
			}

			// The block records the way it was entered from, which is the last entry so far,
			// matching _blockWayList.
			GameData.BLOCK_WAY beforeWay = GameData.BLOCK_WAY.UP;
			if (_blockWayList.Count > 0) {
				beforeWay = _blockWayList [_blockWayList.Count - 1];
			}

			_blockList.Add (new BlockInfo (_nowBlockPosX, _nowBlockPosY, blockObject, beforeWay, cornerType, railWay));
			_blockWayList.Add (blockWay);

			// The cursor moves by this block's way, so the next block is entered in this
			// direction.
			if (blockWay == GameData.BLOCK_WAY.UP) {
				_nowBlockPosY++;
			} else if (blockWay == GameData.BLOCK_WAY.LEFT) {
				_nowBlockPosX--;
			} else if (blockWay == GameData.BLOCK_WAY.RIGHT) {
				_nowBlockPosX++;
			}
			
			// Advances the counters that decide when the next tail, trap, bonus event and ticket
			// appear.
			++_createTail.nowCount;
			++_createTrap.nowCount;
			_bonusInfo.blockCount ++;
			_createPvpTicketInfo.nowIndex ++;
			_createCombinBlockIndex ++;
		}
	}

	private GameData.RAIL_WAY _getRailWay(GameData.BLOCK_WAY beforeWay , GameData.BLOCK_WAY nowWay)
	{
		GameData.RAIL_WAY railWay = GameData.RAIL_WAY.UP;
		if (beforeWay == GameData.BLOCK_WAY.UP) {
			railWay = GameData.RAIL_WAY.UP;
			if (nowWay == GameData.BLOCK_WAY.LEFT) {
				railWay = GameData.RAIL_WAY.UP_LEFT;	
			} else if(nowWay == GameData.BLOCK_WAY.RIGHT){
				railWay = GameData.RAIL_WAY.UP_RIGHT;
			}
		} else if (beforeWay == GameData.BLOCK_WAY.LEFT) {
			railWay = GameData.RAIL_WAY.LEFT;	
			if (nowWay == GameData.BLOCK_WAY.UP) {
				railWay = GameData.RAIL_WAY.LEFT_UP;	
			} 
		}  else if (beforeWay == GameData.BLOCK_WAY.RIGHT) {
			railWay = GameData.RAIL_WAY.RIGHT;	
			if (nowWay == GameData.BLOCK_WAY.UP) {
				railWay = GameData.RAIL_WAY.RIGHT_UP;	
			} 
		}
		return railWay;
	}


	/// <summary>
	/// Expands a segment type into blocks through CombineBlockManager. A pending trap changes the
	/// choice: after an up-left trap, a type name containing R and U2 has U2 replaced by U3; after
	/// an up-right trap, a name containing L and U2 does the same. Both trap flags then clear.
	/// </summary>
	private void _combineBlock(GameData.BLOCK_TYPE type , int addUpCount = 0)
	{
		if (_trapInfo.isUpLeftOn) {
			string typeString = type.ToString ();
			if (typeString.IndexOf ('R') != -1 && typeString.IndexOf ("U2") != -1) {
				typeString = typeString.Replace ("U2", "U3");
				type = (GameData.BLOCK_TYPE)Enum.Parse (typeof(GameData.BLOCK_TYPE), typeString);
			}
		} else if (_trapInfo.isUpRightOn) {
			string typeString = type.ToString ();
			if (typeString.IndexOf ('L') != -1 && typeString.IndexOf ("U2") != -1) {
				typeString = typeString.Replace ("U2", "U3");
				type = (GameData.BLOCK_TYPE)Enum.Parse (typeof(GameData.BLOCK_TYPE), typeString);
			}
		}

		_trapInfo.isUpLeftOn = false;
		_trapInfo.isUpRightOn = false;

		// Reset here so _createTrapBlock can tell how far into the new segment each block is.
		_createCombinBlockIndex = 0;
		List<GameData.CombineBlockInfo> blockList = CombineBlockManager.getInstance().getCombineBlockList(type 
		                                                                                                  , _nowBlockPosX 
		                                                                                                  , _nowBlockPosY
		                                                                                                  , addUpCount);

		for (int i = 0; i < blockList.Count; ++i) {
			_createBlock(blockList[i].blockWay , false);
		}
	}

	/// <summary>
	/// Keeps the track at least ten rows ahead of the train: segments are added until the last
	/// block's row minus the train's row is 10 or more, then blocks far behind are released. For
	/// example, with the train at row 40 and the last block at row 47, segments are added until the
	/// last block reaches row 50 or beyond.
	/// </summary>
	private void _createRandomBlock()
	{
		if (GameData.getInstance().selectedMap == GameData.MAP_ID.bonus) {
			int heroIndex = _heroObj.GetComponent<HeroManager> ().heroPosY;
			int blockIndex = _bonusBlockList [_bonusBlockList.Count - 1].posY;
			int calBlock = blockIndex - heroIndex;
			
			// On the bonus map, U5 segments add bonus rows.
			while (calBlock < 10) {
				
				GameData.BLOCK_TYPE blockType = GameData.BLOCK_TYPE.U5;
				_combineBlock (blockType , 0);
				
				blockIndex = _bonusBlockList [_bonusBlockList.Count - 1].posY;
				calBlock = blockIndex - heroIndex;
			}

			_destroyBonusBlocks();
		} else if( GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE ||
		          (GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME && GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE)){
			int heroIndex = _heroObj.GetComponent<HeroManager> ().heroPosY;
			int blockIndex = _blockList[_blockList.Count - 1].posY;
			int calBlock = blockIndex - heroIndex;
			
			// Stage runs take the planned segments in order. Once the list is used up they add U5
			// segments, and the last block of the first such segment becomes the finish block,
			// with the clear line drawn at it.
			while( calBlock < 10 ){
				GameData.BLOCK_TYPE blockType = GameData.BLOCK_TYPE.U5;
				
				bool isStageComplete = false;

				if(_nowStageModeIndex < _blockTypeList.Count ){
					blockType = _blockTypeList[_nowStageModeIndex];
					_nowStageModeIndex ++;
				}else{
					isStageComplete = true;
				}

				
				_combineBlock(blockType , 0);



				blockIndex = _blockList[_blockList.Count - 1].posY;
				calBlock = blockIndex - heroIndex;
				

				if(!_isCreateStageCompleteBlock && isStageComplete){
					BlockInfo blockInfo = _blockList[_blockList.Count - 1];
					blockInfo.isStageComplete = true;
					_isCreateStageCompleteBlock = true;
					
					clearLine.SetActive(true);
					clearLine.transform.localPosition = blockInfo.obj.transform.localPosition - new Vector3(2.1f , 0.27f  , 0);
				}
			}

			// Blocks behind the train are kept once the stage is cleared.
			if (!_isStageClear) {
				_destroyBlocks ();	
			}
		} else {
			int heroIndex = _heroObj.GetComponent<HeroManager> ().heroPosY;
			int blockIndex = _blockList [_blockList.Count - 1].posY;
			int calBlock = blockIndex - heroIndex;
			
			while (calBlock < 10) {
				
				GameData.BLOCK_TYPE? bBlockType = null;
				// Normal runs ask CombineBlockManager for a type that fits the last way and the
				// previous type, then adjust it. The character after U is read as the up count,
				// and a count of 1 becomes U2 when the previous type had L and the new one has R,
				// or when the previous type had no L and the new one has L.
				if (_blockTypeList.Count >= 1) {
					bBlockType = _blockTypeList [_blockTypeList.Count - 1];
				}

				
				GameData.BLOCK_TYPE blockType = CombineBlockManager.getInstance ().getPossibleBlockList (_blockWayList [_blockWayList.Count - 1] , bBlockType);


				if (bBlockType != null) {
					GameData.BLOCK_TYPE type = (GameData.BLOCK_TYPE)bBlockType;
					
					string typeString = type.ToString ();
					string blockTypeString = blockType.ToString ();

					if (typeString.IndexOf ('L') != -1) {
						if (blockType.ToString ().IndexOf ('R') != -1) {
							int upCount = Convert.ToInt32(blockTypeString.Substring(1 , 1));
							if(upCount == 1){
								blockTypeString = blockTypeString.Replace("U1" , "U2");
							}
						}	
					} else if(blockType.ToString ().IndexOf ('L') != -1) {
						int upCount = Convert.ToInt32(blockTypeString.Substring(1 , 1));
						if(upCount == 1){
							blockTypeString = blockTypeString.Replace("U1" , "U2");
						}
					}

					blockType = (GameData.BLOCK_TYPE)Enum.Parse(typeof(GameData.BLOCK_TYPE), blockTypeString);

				}

				_combineBlock (blockType , 0);
				_blockTypeList.Add (blockType);
				
				blockIndex = _blockList [_blockList.Count - 1].posY;
				calBlock = blockIndex - heroIndex;
			}
			_destroyBlocks ();
		}

		_destroyBgTiles ();
	}

	/// <summary>
	/// Shows the score. Once it passes the saved best, it also appears on the best label and
	/// switches the new marker on once. Realtime PvP also publishes the score to GPGSManager and
	/// the PvP header.
	/// </summary>
	private void _updateMainScore()
	{
		int score = _scoreData.score;
		mainScoreLabel.text = score.ToString();
		if (score > GameData.getInstance().playData.bestScore) {
			mainBestLabel.text = score.ToString();
			if( !_isActiveMainBestText ) {
				mainBestNew.SetActive(true);
				_isActiveMainBestText = true;
			}
		}
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME) {

			GPGSManager.getInstance().playerInfo.score = getScore();
			getRealtimePvpTopUI().GetComponent<PvpRealtimeGameUIManager>().updatePlayerScoreLabel();
		}
	}

	private void _updateCoinCount()
	{
		coinLabel.text = GameData.getInstance().playData.coinCount.ToString ();
	}

	/// <summary>
	/// Shows tail progress toward MAX_BONUS_TAIL, clamped at the maximum. If the maximum were 50,
	/// 20 tails would show 20/50 with the bar at 0.4.
	/// </summary>
	private void _updateTailCount()
	{

		int tailCount = _scoreData.tailCount;
		if(tailCount > GameData.getInstance().MAX_BONUS_TAIL){
			tailCount = GameData.getInstance().MAX_BONUS_TAIL;
		}
		int maxTailCount = GameData.getInstance().MAX_BONUS_TAIL;
		string gauge = tailCount.ToString () + "/" + maxTailCount.ToString ();
		infectionLabel.text = gauge;
		tailGaugeBar.fillAmount = (float)tailCount / (float)maxTailCount;
	}

	/// <summary>
	/// Creates the train once and reuses it across runs, reactivating it and restoring its sort
	/// order. The camera receives the train and a bonus or main stage setup. In turn-based PvP with
	/// enemyInfo.isFirst, the enemy's train is shown. The up animation plays, and HeroManager
	/// starts with a quarter of START_MOVE_SPEED.
	/// </summary>
	private void _createHero()
	{
		if (_heroObj == null) {
			GameObject player = (GameObject) Instantiate(heroPrefab);
			player.transform.parent = transform;
			player.transform.localScale = new Vector3(GameData.RATIO_X , GameData.RATIO_Y , 1);
			player.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32( GameData.GAME_LAYER.HERO );

			gameCamera.GetComponent<CameraMove>().setHeroObject(player);

			_heroObj = player;
		} else {
			_heroObj.SetActive(true);
			_heroObj.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32( GameData.GAME_LAYER.HERO );
		}

		if (_bonusInfo.isActive) {
			gameCamera.GetComponent<CameraMove>().setBonusStage();
		} else {
			gameCamera.GetComponent<CameraMove>().setMainStage();
		}


		GameData.TRAIN_ID trainID = GameData.getInstance().selectedTrain;
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && GameData.getInstance ().pvpType == GameData.PVP_TYPE.TURNBASE && 
			GPGSManager.getInstance().enemyInfo.isFirst) {
			trainID = GPGSManager.getInstance().enemyInfo.trainID;
		}

		string aniName = "train_" + trainID.ToString() + "_up";
		_heroObj.GetComponent<tk2dSpriteAnimator> ().Play (aniName);
		_heroObj.GetComponent<HeroManager>().initHero(GameData.getInstance().trainInfoDic[trainID.ToString()] , START_MOVE_SPEED / 4);
		_updateTrainAnimationSpeed ();
	}

	/// <summary>
	/// Creates three turn markers once, then resets all of them at the start of each run.
	/// </summary>
	private void _createTurnPointList()
	{

		if (_turnPointEffectList.Count == 0) {
			for (int i = 0; i < 3; ++i) {
				GameObject turnPoint = (GameObject)Instantiate (turnPointPrefab);
				turnPoint.transform.parent = transform;
				turnPoint.GetComponent<tk2dSprite> ().SortingOrder = Convert.ToInt32 (GameData.GAME_LAYER.BLOCK_OBJECT);
				turnPoint.transform.localScale = new Vector3 (4, 4, 1);
				turnPoint.SetActive (false);
				_turnPointEffectList.Add (turnPoint);
			}
		}

	
		for (int i = 0; i < _turnPointEffectList.Count; ++i) {
			_turnPointEffectList [i].GetComponent<TurnPointManager> ().completeHitAnimation ();
		}

		

		_isInitTurnAnimation = false;
	}

	/// <summary>
	/// The miss sprite is created once and stays hidden until a turn is attempted during a drop.
	/// </summary>
	private void _createMissObject()
	{
		if (_missObject == null) {
			GameObject obj = (GameObject) Instantiate(missPrefab);
			obj.transform.parent = transform;
			obj.transform.localScale = new Vector3(4 , 4 , 1);
			obj.transform.localPosition = new Vector3(0 , 0 , 0);
			obj.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32( GameData.GAME_LAYER.COMBO_EFFECT );
			obj.SetActive(false);
			_missObject = obj;
		}
	}

	private void _playMissAnimation()
	{
		if (_heroObj != null) {
			_missObject.transform.localPosition = _heroObj.transform.localPosition;
			_missObject.GetComponent<PlayOneShotAnimation>().playOneShot("miss");
		}
	}

	/// <summary>
	/// Weather begins after the tenth play. Seabed maps show the seabed effect. Other maps have a
	/// 20% chance (rolls 0 to 19) of a random WEATHER_TYPE outside bonus runs, with clips for rain
	/// and snow; otherwise the object stays hidden.
	/// </summary>
	private void _createWeather()
	{
		if (GameData.getInstance ().playData.playCount <= 10) {
			return;		
		}

		if (_weatherObject == null) {
			GameObject obj = (GameObject) Instantiate(weatherPrefab);
			obj.transform.parent = gameTopUI.transform;
			obj.transform.localScale = new Vector3(1000 , 1000 , 1);
			obj.transform.localPosition = new Vector3(1 , 1 , 1);
			_weatherObject = obj;
			_weatherObject.SetActive (false);
		}
		
	
		if (GameData.getInstance ().selectedMap == GameData.MAP_ID.seabed) {
			_weatherObject.SetActive (true);
			_weatherObject.GetComponent<tk2dSpriteAnimator>().Play("seabed");
		} else {
			int random = UnityEngine.Random.Range (0, 100);
			if (random < 20 && !_bonusInfo.isActive) {
				_weatherObject.SetActive (true);
				List<GameData.WEATHER_TYPE> weatherList = new List<GameData.WEATHER_TYPE> ();
				foreach (GameData.WEATHER_TYPE weatherType in Enum.GetValues(typeof(GameData.WEATHER_TYPE))) {
					weatherList.Add( weatherType );			
				}
				
				GameData.WEATHER_TYPE weather = weatherList[UnityEngine.Random.Range(0 , weatherList.Count)];
				
				if( weather == GameData.WEATHER_TYPE.RAIN ){
					_weatherObject.GetComponent<tk2dSpriteAnimator>().Play("rain");		
				}else if(weather == GameData.WEATHER_TYPE.SNOW){
					_weatherObject.GetComponent<tk2dSpriteAnimator>().Play("snow");
				}
				
			} else {
				_weatherObject.SetActive(false);
			}
		}
	}
	

	/// <summary>
	/// Starts the train on block 1, or on row 1 of the middle lane on the bonus map, and resets the
	/// bonus lane and coin lane to the middle.
	/// </summary>
	private void _setHeroPosition()
	{

		_heroIndex = 1;
		_bonusInfo.heroPosX = 1;
		_bonusInfo.nowCoinPosX = 1;

		if (_bonusInfo.isActive) {
			_heroObj.transform.localPosition = _bonusBlockList [_heroIndex].objList[1].transform.localPosition + new Vector3(0 , _characterPositionY , 0);
		} else {
			_heroObj.transform.localPosition = _blockList [_heroIndex].obj.transform.localPosition + new Vector3(0 , _characterPositionY , 0);
		}
	}

	/// <summary>
	/// Places one coin on a bonus row; rows are skipped while the train's index is 5 or less. Coins
	/// come in runs along one lane. When a run ends, edge lanes 0 and 2 move to the middle lane,
	/// the middle lane moves to a random edge, and a new run of 2 to 7 coins starts. A roll of 0 to
	/// 15 (16%) makes a smaller coin worth 5.
	/// </summary>
	private void _createCoinBonus(List<GameObject> blockObjList)
	{
		if (_heroIndex <= 5) {
			return;
		}

		if (_bonusInfo.createCount == 0) {
			if (_bonusInfo.nowCoinPosX == 2) {
				_bonusInfo.nowCoinPosX = 1;
			} else if (_bonusInfo.nowCoinPosX == 0) {
				_bonusInfo.nowCoinPosX = 1;
			} else {
				if(UnityEngine.Random.Range(0 , 2) == 1){
					_bonusInfo.nowCoinPosX = 0;
				}else{
					_bonusInfo.nowCoinPosX = 2;
				}
			}

			_bonusInfo.createCount = UnityEngine.Random.Range(2, 8);
		}

		int random = UnityEngine.Random.Range (0, 100);
		GameObject coinObj = (GameObject) Instantiate(coinPrefab);
		coinObj.GetComponent<MemoryPoolObject>().setUse();
		coinObj.transform.parent = transform;
		coinObj.transform.localScale = new Vector3 (4, 4, 1);
		coinObj.transform.localPosition = blockObjList [_bonusInfo.nowCoinPosX].transform.localPosition + new Vector3 (0, 0.5f, 0);
		coinObj.GetComponent<tk2dSprite> ().SortingOrder = _layerInfo.blockObject;

		if (random <= 15) {
			coinObj.transform.localScale = new Vector3 (3.5f, 3.5f, 1);
			coinObj.GetComponent<CoinObjectManager>().playTurnAnimation(true);
			_bonusCoinList.Add (new BonusCoinInfo(_bonusInfo.nowCoinPosX , _nowBlockPosY , coinObj , 5));
		} else {
			coinObj.GetComponent<CoinObjectManager>().playTurnAnimation();
			_bonusCoinList.Add (new BonusCoinInfo (_bonusInfo.nowCoinPosX, _nowBlockPosY , coinObj, 1));
		}

		_layerInfo.blockObject --;
		_bonusInfo.createCount -= 1;

	}

	/// <summary>
	/// Places a PvP ticket once enough blocks have passed since the last one, from train index 20
	/// on and only while the player holds fewer than 99 tickets. The next ticket comes after 100 to
	/// 299 blocks.
	/// </summary>
	private bool _createPvpTicket( GameObject blockObj )
	{
		if (_heroIndex < 20 ||
		    GameData.getInstance ().playData.pvpTicket >= 99) {
			return false;
		}
			
		if (_createPvpTicketInfo.nowIndex >= _createPvpTicketInfo.maxIndex) {
			GameObject ticketObj = null;
			if (_isUseMemoryPool) {
				ticketObj = ObjectPoolManager.getInstance().getObject(ObjectPoolManager.OBJECT_TYPE.PVP_TICKET);
				if(ticketObj == null){
					ticketObj = _setPvpTicketObject();
				}
			} else {
				ticketObj = (GameObject) Instantiate(pvpTicketPrefab);
				ticketObj.transform.parent = transform;
			}
			ticketObj.GetComponent<MemoryPoolObject>().setUse();
			ticketObj.transform.localScale = new Vector3 (4, 4, 1);
			ticketObj.transform.localPosition = blockObj.transform.localPosition + new Vector3 (0, 0.5f, 0);
			ticketObj.GetComponent<tk2dSprite> ().SortingOrder = _layerInfo.blockObject;
			ticketObj.GetComponent<PvpTicketObjectManager>().playTurnAnimation();
			// Keyed by _blockList.Count, which is the index the block under construction will
			// take, since that block is added after the pickups.
			_pvpTicketList.Add (new PvpTicketInfo (_blockList.Count , ticketObj));
			
			_layerInfo.blockObject --;
			_createPvpTicketInfo.nowIndex = 0;
			_createPvpTicketInfo.maxIndex = UnityEngine.Random.Range (100, 300);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Places a coin on the block with a 13% chance (rolls 0 to 12) while the score is 300 or less,
	/// and 11% after that, from train index 20 on. Rolls 0 and 1 make a smaller coin worth 5.
	/// </summary>
	private bool _createCoin (GameObject blockObj)
	{
		if (_heroIndex < 20) {
			return false;		
		}

		int random = UnityEngine.Random.Range (0, 100);
		bool isCreate = false;

		if (_scoreData.score <= 300) {
			if( random <= 12 ) {
				isCreate = true;
			}
		} else {
			if (random <= 10) {
				isCreate = true;	
			}
		}

		if (isCreate) {
			GameObject coinObj = null;
			if (_isUseMemoryPool) {
				coinObj = ObjectPoolManager.getInstance().getObject(ObjectPoolManager.OBJECT_TYPE.COIN);
				if(coinObj == null){
					coinObj = _setCoinObject();
				}
			} else {
				coinObj = (GameObject) Instantiate(coinPrefab);
				coinObj.transform.parent = transform;
			}
			coinObj.GetComponent<MemoryPoolObject>().setUse();
			coinObj.transform.localScale = new Vector3 (4, 4, 1);
			coinObj.transform.localPosition = blockObj.transform.localPosition + new Vector3 (0, 0.5f, 0);
			coinObj.GetComponent<tk2dSprite> ().SortingOrder = _layerInfo.blockObject;

			if( random <= 1 ){
				coinObj.transform.localScale = new Vector3(3.5f , 3.5f ,1);
				coinObj.GetComponent<CoinObjectManager>().playTurnAnimation(true);
				_coinList.Add (new CoinInfo (_blockList.Count, coinObj , 5));
			}else {
				coinObj.GetComponent<CoinObjectManager>().playTurnAnimation();
				_coinList.Add (new CoinInfo (_blockList.Count, coinObj , 1));
			}

			_layerInfo.blockObject --;

			return true;
		}
		return false;
	}
	

	/// <summary>
	/// Adds a dead-end spur at block blockIndex once the spawn gap has passed. The blocks before
	/// and after must not be corners, though the block itself may be. Its sprite becomes a
	/// junction, and a rail end goes one cell off in the spur's direction. The spur sets the trap
	/// flag that changes the next segment, and the gap restarts at 10 to 39 blocks, or 5 to 29 from
	/// block 300 on.
	/// </summary>
	private bool _createTrapBlock(int blockIndex)
	{
		if (blockIndex < 10 || _createCombinBlockIndex < 2) {
			return false;	
		}
		BlockInfo beforePrevBlockInfo = _blockList[blockIndex - 1];
		BlockInfo prevBlockInfo = _blockList[blockIndex]; 	
		BlockInfo nextBlockInfo = _blockList[blockIndex + 1]; 

		if (nextBlockInfo.cornerType != null || beforePrevBlockInfo.cornerType != null) {
			return false;
		}
			
		if (_createTrap.nowCount >= _createTrap.createCount) {

			GameObject blockObject = null;
			if (_isUseMemoryPool) {
				blockObject = ObjectPoolManager.getInstance().getObject(ObjectPoolManager.OBJECT_TYPE.RAIL);
				if(blockObject == null){
					blockObject = _setRailObject();
				}
			} else {
				blockObject = (GameObject) Instantiate(blockPrefab);
				blockObject.transform.parent = transform;
			}
			blockObject.GetComponent<MemoryPoolObject>().setUse();
			blockObject.transform.localScale = new Vector3(GameData.RATIO_X , GameData.RATIO_Y , 1);

			int posX = prevBlockInfo.posX;
			int posY = prevBlockInfo.posY;

			GameData.BLOCK_WAY blockWay = GameData.BLOCK_WAY.UP;
			GameData.CORNER_TYPE? cornerType = prevBlockInfo.cornerType;
			GameData.TRAP_WAY trapWay = GameData.TRAP_WAY.LEFT_RIGHT;

			// On a corner the spur continues straight past the turn: LEFT_UP spurs left and
			// RIGHT_UP spurs right. UP_LEFT and UP_RIGHT spur upward on rolls 0 to 50 (51%) and
			// otherwise toward the opposite side.
			if ( cornerType != null ) {
				switch (cornerType.Value) {
				case GameData.CORNER_TYPE.LEFT_UP: {
					blockWay = GameData.BLOCK_WAY.LEFT;
					trapWay = GameData.TRAP_WAY.LEFT_UP;
				}break;
				case GameData.CORNER_TYPE.RIGHT_UP: {
					blockWay = GameData.BLOCK_WAY.RIGHT;
					trapWay = GameData.TRAP_WAY.RIGHT_UP;
				}break;
				case GameData.CORNER_TYPE.UP_LEFT: {
					
					if(UnityEngine.Random.Range(0,100) <= 50){
						blockWay = GameData.BLOCK_WAY.UP;
						trapWay = GameData.TRAP_WAY.UP_LEFT;
					}else{
						blockWay = GameData.BLOCK_WAY.RIGHT;
						trapWay = GameData.TRAP_WAY.LEFT_RIGHT;
					}
				}break;
				case GameData.CORNER_TYPE.UP_RIGHT: {
					
					if(UnityEngine.Random.Range(0,100) <= 50){
						blockWay = GameData.BLOCK_WAY.UP;
						trapWay = GameData.TRAP_WAY.UP_RIGHT;
					}else{
						blockWay = GameData.BLOCK_WAY.LEFT;
						trapWay = GameData.TRAP_WAY.LEFT_RIGHT;
					}
				}break;
				}				
			} else {
				
				// On a straight block the spur branches off the side: a horizontally entered block
				// gets an upward spur, and a vertical one gets a right spur on rolls 0 to 50 or a
				// left spur otherwise.
				if( prevBlockInfo.blockWay == GameData.BLOCK_WAY.LEFT ) {
					blockWay = GameData.BLOCK_WAY.UP;
					trapWay = GameData.TRAP_WAY.LEFT_UP;
				}else if( prevBlockInfo.blockWay == GameData.BLOCK_WAY.RIGHT ) {
					blockWay = GameData.BLOCK_WAY.UP;
					trapWay = GameData.TRAP_WAY.RIGHT_UP;
				}else {
					if(UnityEngine.Random.Range(0,100) <= 50){
						blockWay = GameData.BLOCK_WAY.RIGHT;
						trapWay = GameData.TRAP_WAY.UP_RIGHT;
					}else{
						blockWay = GameData.BLOCK_WAY.LEFT;
						trapWay = GameData.TRAP_WAY.UP_LEFT;
					}
				}
			}

			if(trapWay == GameData.TRAP_WAY.LEFT_UP || trapWay == GameData.TRAP_WAY.UP_LEFT){
				_trapInfo.isUpLeftOn = true;
			}else if(trapWay == GameData.TRAP_WAY.RIGHT_UP || trapWay == GameData.TRAP_WAY.UP_RIGHT){
				_trapInfo.isUpRightOn = true;
			}


			_blockList[blockIndex].obj.GetComponent<tk2dSprite>().SetSprite(FileNameManager.getInstance().getTrapBlockSpriteName(trapWay));


			int nowPosX = posX;
			int nowPosY = posY;
			string fileName = "rail_" + GameData.getInstance().selectedMap.ToString();

			if( blockWay == GameData.BLOCK_WAY.UP ){
				nowPosY ++;
				fileName += "_end_u";
			}else if( blockWay == GameData.BLOCK_WAY.RIGHT ){
				nowPosX ++;	
				fileName += "_end_r";
			}else if( blockWay == GameData.BLOCK_WAY.LEFT ){
				nowPosX --;
				fileName += "_end_l";
			}
			blockObject.transform.localPosition = new Vector3(nowPosX * GameData.BLOCK_WIDTH , _getBlockPositionY(nowPosY) , 0);
			blockObject.GetComponent<tk2dSprite>().SetSprite(fileName);
			// The spur end sorts just below the junction block.
			blockObject.GetComponent<tk2dSprite>().SortingOrder = _blockList[blockIndex].obj.GetComponent<tk2dSprite>().SortingOrder - 1;

			_trapBlockList.Add(new BlockInfo(nowPosX , nowPosY , blockObject , blockWay , null , GameData.RAIL_WAY.LEFT));
			_createTrap.nowCount = 0;
			

			if( blockIndex >= 300 ){
				_createTrap.createCount = UnityEngine.Random.Range(5, 30);
			}else{
				_createTrap.createCount = UnityEngine.Random.Range(10, 40);
			}
		}

		return false;
	}

	private void _destroyBgTiles()
	{
	}

	/// <summary>
	/// Keeps only the bonus rows near the train: when more than 35 rows lie beyond
	/// _destroyBlockIndex, the extra rows' objects are destroyed and the index moves past them.
	/// </summary>
	private void _destroyBonusBlocks()
	{
		int max = _bonusBlockList.Count;
		int calIndex = max - _destroyBlockIndex;
		int heroIndex = _heroObj.GetComponent<HeroManager> ().heroPosY;
		
		if (calIndex >= 35) {
			
			int startIndex = calIndex - 35;
			for (int i = 0; i < startIndex; ++i) {
				for(int j = 0 ; j < _bonusBlockList[i].objList.Count ; j ++){
					Destroy (_bonusBlockList [_destroyBlockIndex].objList [j]);
					_bonusBlockList [_destroyBlockIndex].objList [j] = null;
				}
				_destroyBlockIndex++;
			}
		}

	}

	/// <summary>
	/// Releases blocks more than 10 rows below the train back to the pool, or destroys them,
	/// setting obj to null but keeping the entries. Spur ends are removed from their list once they
	/// are more than 8 rows below.
	/// </summary>
	private void _destroyBlocks()
	{
		int max = _blockList.Count;
		int blockCount = max - _destroyBlockIndex;
		int heroIndex = _heroObj.GetComponent<HeroManager> ().heroPosY;

		for (int i = _destroyBlockIndex; i < _blockList.Count; ++i) {
			if( _blockList[i].obj != null && _blockList[i].posY < heroIndex - 10 ){
				if( _isUseMemoryPool ){
					_blockList[i].obj.GetComponent<MemoryPoolObject>().setUse(false);
					_blockList[i].obj = null;
				}else{
					Destroy(_blockList[i].obj);
					_blockList[i].obj = null;
				}
				_destroyBlockIndex ++;
			}
		}

		for (int i = _trapBlockList.Count - 1; i >= 0; --i) {
			if( _trapBlockList[i].obj != null && _trapBlockList[i].posY < heroIndex - 8 ){
				if( _isUseMemoryPool ){
					_trapBlockList[i].obj.GetComponent<MemoryPoolObject>().setUse(false);
					_trapBlockList.RemoveAt(i);
				}else{
					Destroy(_trapBlockList[i].obj);
					_trapBlockList.RemoveAt(i);
				}
			}
		}
	}

	public void onTouchBg()
	{
	}

	public void onReleaseBg()
	{
	}

	/// <summary>
	/// Collects a bonus coin on the train's row and lane once: its count is zeroed, and its value
	/// goes to the saved coins, the run's coins and the score.
	/// </summary>
	private void _checkGetCoinBonus()
	{
		for (int i = 0; i < _bonusCoinList.Count; ++i) {
			if (_bonusCoinList[i].posY == _heroIndex && _bonusCoinList[i].posX == _bonusInfo.heroPosX && _bonusCoinList[i].count > 0) {
				int count = _bonusCoinList[i].count;
				_bonusCoinList[i].count = 0;
				if(count == 5){
					_bonusCoinList[i].obj.GetComponent<CoinObjectManager>().playFastGetAnimation(true);
				}else{
					_bonusCoinList[i].obj.GetComponent<CoinObjectManager>().playFastGetAnimation();
				}
				
				GameData.getInstance().playData.coinCount += count;
				_scoreData.score += count;
				_scoreData.coinCount += count;
				_updateMainScore();
				_updateCoinCount();
			}
		}
	}

	/// <summary>
	/// Collects coins keyed to the train's block. Their value goes to the saved coins and the run's
	/// coin count, but not to the score.
	/// </summary>
	private void _checkGetCoin()
	{
		for (int i = 0; i < _coinList.Count; ++i) {
			if (_coinList[i].index == _heroIndex) {
				int count = _coinList[i].count;
				if(count == 5){
					_coinList[i].obj.GetComponent<CoinObjectManager>().playGetAnimation(true);
				}else{
					_coinList[i].obj.GetComponent<CoinObjectManager>().playGetAnimation();
				}
				GameData.getInstance().playData.coinCount += count;
				_scoreData.coinCount +=count;

				_updateCoinCount();
			}
		}
	}

	/// <summary>
	/// A ticket keyed to the train's block adds one PvP ticket; showResultPopup saves the total.
	/// </summary>
	private void _checkGetPvpTicket()
	{
		for (int i = 0; i < _pvpTicketList.Count; ++i) {
			if (_pvpTicketList[i].index == _heroIndex) {
				_pvpTicketList[i].obj.GetComponent<PvpTicketObjectManager>().playGetAnimation();
				GameData.getInstance().playData.pvpTicket ++;
			}
		}
	}

	/// <summary>
	/// Places a tail zombie on the block once the spawn gap has passed, except during the guided
	/// tutorial or when the bonus block counter equals 150. The next gap is 20 to 39 blocks while
	/// the score is 300 or less, and 50 to 99 after. The zombie gets a random type from 1 to 3, a
	/// sequence number, an animation speed of a quarter of the step time, and a standby animation
	/// facing the block's way, with left and right sharing the left animation.
	/// </summary>
	private bool _createTrainTail(GameObject blockObj, GameData.BLOCK_WAY blockWay)
	{
		if (_isShowTutorial) {
			return false;	
		}

		if (_createTail.nowCount >= _createTail.createCount && _bonusInfo.blockCount != 150) {
			
			GameObject zombie = (GameObject)Instantiate(zombiePrefab);
			zombie.transform.parent = transform;
			zombie.transform.localScale = new Vector3(4 , 4 , 1);
			
			if (_scoreData.score <= 300) {
				_createTail.createCount = UnityEngine.Random.Range (20, 40);
			} else {
				_createTail.createCount = UnityEngine.Random.Range (50, 100);
			}
			
			zombie.transform.localPosition = blockObj.transform.localPosition;
			int type = UnityEngine.Random.Range (1, 4);
			int index = _zombieList.Count + 1;
			
			zombie.GetComponent<ZombieManager>().initObject(GameData.getInstance().selectedTail , type , index , _blockList.Count , _getMoveTime() / 4.0f );

			zombie.GetComponent<tk2dSprite>().SortingOrder = _layerInfo.blockObject;
			_zombieList.Add(new ZombieInfo(_blockList.Count , zombie));

			if(blockWay == GameData.BLOCK_WAY.UP){
				zombie.GetComponent<ZombieManager>().playUpStandByAnimation();
			}else if(blockWay == GameData.BLOCK_WAY.LEFT){
				zombie.GetComponent<ZombieManager>().playLeftStandByAnimation();
			}else if(blockWay == GameData.BLOCK_WAY.RIGHT){
				zombie.GetComponent<ZombieManager>().playLeftStandByAnimation();
			}

			_createTail.nowCount = 0;
			_layerInfo.blockObject --;

			return true;
		}
		return false;
	}

	/// <summary>
	/// Plays the bonus smoke at the block of the train's current lane.
	/// </summary>
	private void _createBonusTrainDust()
	{
		GameData.TrainInfo info = GameData.getInstance ().trainInfoDic [GameData.getInstance ().selectedTrain.ToString()];
		string aniName = "train_bonus_smoke";

		
		GameObject trainDust = _getTrainDust ();

		GameObject block = _bonusBlockList [_heroIndex].objList [_bonusInfo.heroPosX];
		Vector3 blockPosition = block.transform.localPosition;
		trainDust.transform.localPosition = blockPosition;
		trainDust.GetComponent<TrainDustManager> ().playAnimation (aniName);
	}

	/// <summary>
	/// Returns the first idle dust object, creating and keeping another when all are busy;
	/// _getTrainEffect works the same way for effects.
	/// </summary>
	private GameObject _getTrainDust()
	{
		for (int i = 0; i < _trainDustList.Count; ++i) {
			if( !_trainDustList[i].GetComponent<TrainDustManager>().isUse ) {
				return _trainDustList[i];
			}
		}
		
		GameObject obj = (GameObject) Instantiate(trainDustPrefab);
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3 (4, 4, 1);
		obj.GetComponent<tk2dSprite>().SortingOrder = 10;
		_trainDustList.Add(obj);
		return obj;
	}

	private GameObject _getTrainEffect()
	{
		for (int i = 0; i < _trainEffectList.Count; ++i) {
			if( !_trainEffectList[i].GetComponent<TrainEffectManager>().isUse ) {
				return _trainEffectList[i];
			}
		}

		GameObject obj = (GameObject) Instantiate(trainEffectPrefab);
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3 (4, 4, 1);

		_trainEffectList.Add(obj);
		return obj;
	}
	
	/// <summary>
	/// Plays the train's own smoke clip one unit above the train's block.
	/// </summary>
	private void _createTrainDust()
	{
		GameData.TRAIN_ID trainID = _heroObj.GetComponent<HeroManager> ().trainID;
		GameData.TrainInfo info = GameData.getInstance ().trainInfoDic [trainID.ToString()];
		string aniName = "train_" + info.name + "_smoke";


		GameObject trainDust = _getTrainDust ();

		trainDust.transform.localPosition  = new Vector3(_blockList[_heroIndex].posX * GameData.BLOCK_WIDTH , _getBlockPositionY(_blockList[_heroIndex].posY) + 1 , 0);
		trainDust.GetComponent<TrainDustManager> ().playAnimation (aniName);
	}

	/// <summary>
	/// When the block just left is a corner, plays that corner's effect for this train at the
	/// block.
	/// </summary>
	private void _createTrainEffect(GameData.HERO_WAY way)
	{
		if (_blockList [_heroIndex - 1].cornerType != null) {


			GameData.CORNER_TYPE? cornerType = _blockList [_heroIndex - 1].cornerType;
			GameData.TRAIN_ID trainID = _heroObj.GetComponent<HeroManager> ().trainID;

			GameObject trainEffect = _getTrainEffect ();
			trainEffect.transform.localPosition  = new Vector3(_blockList[_heroIndex - 1].posX * GameData.BLOCK_WIDTH , _getBlockPositionY(_blockList[_heroIndex - 1].posY) , 0);
			trainEffect.GetComponent<TrainEffectManager> ().initTrainEffect ((GameData.CORNER_TYPE)cornerType, trainID, 0.08f);
			trainEffect.GetComponent<TrainEffectManager> ().playEffectAnimation ();
		}

	}

	/// <summary>
	/// Runs on each step. A zombie on the train's block plays its pick-up animation, and one on the
	/// block just behind that is not yet a tail becomes one, adding to both tail counts. When a
	/// tail is gained, the list is capped and the tails are re-sorted so the newest draws at the
	/// TAIL layer and each older one a step higher.
	/// </summary>
	private bool _checkGetTrain()
	{
		bool isGetTail = false;
		for (int i = 0; i < _zombieList.Count; ++i) {
			if( !_zombieList[i].obj.GetComponent<ZombieManager>().isGetHide && 
			   _zombieList[i].index == _heroIndex ){
				_zombieList[i].obj.GetComponent<ZombieManager>().playGetAnimation();
			}

			if( !_zombieList[i].obj.GetComponent<ZombieManager>().isGetTail &&
			   _zombieList[i].index == _heroIndex - 1 ) {
				
				_heroObj.GetComponent<HeroManager>().playGetTailSound();
				_zombieList[i].obj.GetComponent<ZombieManager>().playGetEffectAnimation();
				_scoreData.tailCount ++;
				_scoreData.nowTailCount ++;
				isGetTail = true;
			}
			
		}


		if (isGetTail) {

			if(_zombieList.Count >= MAX_CREATE_TRAIL_TAIL){
				Destroy(_zombieList[0].obj);
				_zombieList.RemoveAt(0);
			}

			int index = 0;
			for (int i = _zombieList.Count - 1; i >= 0; --i) {
				if (_zombieList [i].obj.GetComponent<ZombieManager> ().isGetTail) {

					_zombieList[i].obj.GetComponent<tk2dSprite>().SortingOrder =  Convert.ToInt32( GameData.GAME_LAYER.TAIL ) + index; 
					index ++;
				}
			}
		}

		_updateTailCount ();

		return false;
	}

	private int _getComboCount()
	{
		int count = 0;
		for (int i = 0; i < _comboList.Count; ++i) {
			if (_comboList[i] <= 2) {
				count ++;
			}
		}
		return count;
	}
	


	/// <summary>
	/// Bonus lane change: moves the train one lane left or right, staying within lanes 0 to 2 on
	/// its current row, then checks for a coin there.
	/// </summary>
	private void _moveHeroBonusQuickly(GameData.HERO_WAY heroWay)
	{
		if (heroWay == GameData.HERO_WAY.LEFT) {
			if( _bonusInfo.heroPosX > 0 ){
				_bonusInfo.heroPosX --;

				_heroObj.transform.localPosition = _bonusBlockList[_heroIndex].objList[_bonusInfo.heroPosX].transform.localPosition + new Vector3(0 , _characterPositionY , 0);
			}
		} else if (heroWay == GameData.HERO_WAY.RIGHT) {
			if( _bonusInfo.heroPosX < 2 ){
				_bonusInfo.heroPosX ++;
				_heroObj.transform.localPosition = _bonusBlockList[_heroIndex].objList[_bonusInfo.heroPosX].transform.localPosition + new Vector3(0 , _characterPositionY , 0);
			}
		}

		_checkGetCoinBonus ();	

	}

	/// <summary>
	/// Bonus step: one row up per call, with the camera starting at row 3, followed by the coin
	/// check, smoke and track generation, and a tile scroll until the bonus finishes.
	/// </summary>
	private void _moveHeroBonus()
	{

		_heroIndex ++;
		++_moveCount;
		if( !_isStartCamera && _heroIndex == 3 ) {

			setGameCameraMove(true);
			_isStartCamera = true;
		}

		
		_checkGetCoinBonus();
		_createBonusTrainDust ();

		_createRandomBlock ();

		if (_isStartCamera && !_bonusInfo.isBonusFinish) {
			_moveBgTile (GameData.getInstance().selectedMap , GameData.HERO_WAY.UP);
		}
		
		_heroObj.GetComponent<HeroManager>().moveHero(GameData.HERO_WAY.UP, false, false);
		_nowTime = 0;
	}



	public void playComboSound(GameData.COMBO_TYPE comboType)
	{
		string fileName = "sound_combo_" + comboType.ToString();
		_playSound(fileName);
	}

	/// <summary>
	/// Rewards a chain of quick turns once the train has gone more than two steps straight. Six or
	/// more filed turns give INFINITE, 4 or 5 give AMAZING, and 2 or 3 give NICE or WOW at random,
	/// each counted in the score data. The list is cleared either way. For example, turns after 1,
	/// 2, 1 and 2 steps file four entries, so the next long straight plays AMAZING.
	/// </summary>
	private void _checkComboCount()
	{
		int count = _getComboCount ();
		if (count >= 6) {
			comboAnimation.transform.localPosition = new Vector3 (0, 200, 0);
			comboAnimation.GetComponent<ComboEffectManager>().playAnimation(ComboEffectManager.COMBO_TYPE.INFINITE);
			playComboSound(GameData.COMBO_TYPE.infinite);
			_scoreData.infiniteCount ++;
		} else if (count >= 4) {
			comboAnimation.transform.localPosition = new Vector3 (0, 150, 0);
			comboAnimation.GetComponent<ComboEffectManager>().playAnimation(ComboEffectManager.COMBO_TYPE.AMAZING);
			playComboSound(GameData.COMBO_TYPE.amazing);
			_scoreData.amazingCount ++;
		} else if (count >= 2) {
			if(UnityEngine.Random.Range(0 , 2) == 1){
				comboAnimation.transform.localPosition = new Vector3 (-150, 100, 0);
				comboAnimation.GetComponent<ComboEffectManager>().playAnimation(ComboEffectManager.COMBO_TYPE.NICE);
				playComboSound(GameData.COMBO_TYPE.nice);
				_scoreData.niceCount ++;
			}else{
				comboAnimation.transform.localPosition = new Vector3 (150, 100, 0);
				comboAnimation.GetComponent<ComboEffectManager>().playAnimation(ComboEffectManager.COMBO_TYPE.WOW);
				playComboSound(GameData.COMBO_TYPE.wow);
				_scoreData.wowCount ++;
			}

		}

		_comboList.Clear ();
	}

	/// <summary>
	/// Shows the one-shot start banner when the guided tutorial ends.
	/// </summary>
	private void _showGameStart()
	{
		GameObject obj = (GameObject) Instantiate(gameStartPrefab);
		obj.transform.parent = gameTopUI.transform;
		obj.transform.localPosition = new Vector3(0 , 120 , 0);
		obj.transform.localScale = new Vector3(400 , 400 , 1);
		obj.GetComponent<tk2dSprite>().SortingOrder = 10;
		obj.GetComponent<DestroyObject>().playAnimation("start_game");
	}

	/// <summary>
	/// Stops for the guided tutorial: at sequences 1, 3 and 5, when the train reaches a corner
	/// block, it stops the run, shows the button or slide hint and moves to the next even sequence.
	/// It then returns true, so the caller skips the step.
	/// </summary>
	private bool _checkIsShowTutorial()
	{
		if (_isShowTutorial) {
			if(GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON){
				if(_tutorialSequence == 1){
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showTouchButton();
						_tutorialSequence = 2;
						return true;
					}
				}else if(_tutorialSequence == 3 ){		
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showTouchButton();
						_tutorialSequence = 4;
						return true;
					}
				}else if(_tutorialSequence == 5 ){		
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showTouchButton();
						_tutorialSequence = 6;
						return true;
					}	
				}
			}else{
				if(_tutorialSequence == 1){
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showSlide(_blockList [_heroIndex].obj);
						_tutorialSequence = 2;
						return true;
					}
				}else if(_tutorialSequence == 3 ){		
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showSlide(_blockList [_heroIndex].obj);
						_tutorialSequence = 4;
						return true;
					}
				}else if(_tutorialSequence == 5 ){		
					if(_blockList [_heroIndex].cornerType != null ){
						GameData.getInstance().isStartGame = false;
						_showSlide(_blockList [_heroIndex].obj);
						_tutorialSequence = 6;
						return true;
					}	
				}
			}
		}
		return false;
	}

	/// <summary>
	/// READY takes an idle marker, binds it to the block and places it there; other types find the
	/// marker already bound to that block. Returns null when no marker qualifies.
	/// </summary>
	private GameObject _getTurnPointObject(TurnPointManager.TURN_POINT_TYPE type , int blockIndex)
	{
		if (type == TurnPointManager.TURN_POINT_TYPE.READY) {
			for (int i = 0; i < _turnPointEffectList.Count; ++i) {
				if( !_turnPointEffectList[i].GetComponent<TurnPointManager>().isUse ){
					_turnPointEffectList[i].GetComponent<TurnPointManager>().blockIndex = blockIndex;
					_turnPointEffectList[i].transform.localPosition = _blockList[blockIndex].obj.transform.localPosition;
					_turnPointEffectList[i].GetComponent<tk2dSprite>().SortingOrder = _layerInfo.blockObject;
					_layerInfo.blockObject --;
					return _turnPointEffectList[i];
				}
			}
		} else {

			for( int i = 0 ; i < _turnPointEffectList.Count ; ++ i ){
				if( _turnPointEffectList[i].GetComponent<TurnPointManager>().blockIndex == blockIndex ) {
					return _turnPointEffectList[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Early turn guidance: a READY marker on the next corner, ON on the current corner and HIT on
	/// the corner just left.
	/// </summary>
	private void _playTurnPointAnimation()
	{


		int nextIndex = _heroIndex + 1;
		int nowIndex = _heroIndex;
		int prevIndex = _heroIndex - 1;

		if (_blockList [nextIndex].cornerType != null) {
			GameObject turnPoint = _getTurnPointObject (TurnPointManager.TURN_POINT_TYPE.READY , nextIndex);
			turnPoint.GetComponent<TurnPointManager> ().playAnimation (TurnPointManager.TURN_POINT_TYPE.READY);		
		}

		if (_blockList [nowIndex].cornerType != null) {
			GameObject turnPoint = _getTurnPointObject (TurnPointManager.TURN_POINT_TYPE.ON , nowIndex);
			turnPoint.GetComponent<TurnPointManager> ().playAnimation (TurnPointManager.TURN_POINT_TYPE.ON);		
		}

		if (_blockList [prevIndex].cornerType != null) {
			GameObject turnPoint = _getTurnPointObject (TurnPointManager.TURN_POINT_TYPE.HIT ,prevIndex);
			turnPoint.GetComponent<TurnPointManager> ().playAnimation (TurnPointManager.TURN_POINT_TYPE.HIT);		
		}

	}

	/// <summary>
	/// Resets every marker once when the guidance period ends.
	/// </summary>
	private void _initTurnPointAnimation()
	{
		for (int i = 0; i < _turnPointEffectList.Count; ++i) {
			_turnPointEffectList[i].GetComponent<TurnPointManager>().completeHitAnimation();
		}

		_isInitTurnAnimation = true;
	}

	/// <summary>
	/// One train step. It applies a queued turn if there is one, pauses for the guided tutorial,
	/// advances the index, handles finish blocks, starts scoring and speed-ups, moves the train and
	/// checks its heading against the way into the new block. A mismatch starts the drop and takes
	/// back the index and the point; a match plays turn guidance and collects pickups. Finally the
	/// timer resets, track is generated and the score is shown.
	/// </summary>
	private void _moveHero( bool isQuickly , bool isDash = false)
	{
		if (_isOnNextHeroWay) {
			_heroWay = (GameData.HERO_WAY)_nextHeroWay;
			_nextHeroWay = null;
			_isOnNextHeroWay = false;
			_moveHero (_heroWay , 0);
			return;
		}
		
		if (_checkIsShowTutorial ()) {
			return;		
		}
		_heroIndex ++;
		
		++_moveCount;
		
		
		// Finish block handling. Stage runs clear on reaching it. In turn-based PvP, when the
		// player goes first the clear is sent to GPGS; when enemyInfo.isFirst is set, the train
		// holds on the finish block, taking the step back each time, until the enemy's result
		// arrives, and clears only if that result is a clear.
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE || GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME) {
			if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME) {
				if(GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME){

				}else if(!_isStageClear && _blockList [_heroIndex].isStageComplete){
					if(GPGSManager.getInstance().enemyInfo.isFirst){
						
						if(GPGSManager.getInstance().enemyInfo.isClear == null){
							_heroIndex --;
							_moveCount --;
							return;
						}else{
							if(GPGSManager.getInstance().enemyInfo.isClear.Value){
								_isStageClear = true;
								setGameCameraMove (false);
								stageResultAnimation.GetComponent<StageResultAnimationManager>().playClearAnimation();
								gameTopPvpPanel.GetComponent<PvpGameUIManager>().setEnemyResult(PvpGameUIManager.PVP_RESULT.CLEAR);
							}
						}

					}else{
						GPGSManager.getInstance().playerInfo.isClear = true;
						_isStageClear = true;
						setGameCameraMove (false);
						AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.pvp , AnalyticsManager.ANALYTICS_ACTION.pvp_result , AnalyticsManager.ANALYTICS_LABEL.pvp_clear);
						GPGSManager.getInstance().sendPlayGameResult(true);
						stageResultAnimation.GetComponent<StageResultAnimationManager>().playClearAnimation();
						gameTopPvpPanel.GetComponent<PvpGameUIManager>().setPlayerResult(PvpGameUIManager.PVP_RESULT.CLEAR);
					}

					

				}
			} else {
				if (!_isStageClear && _blockList [_heroIndex].isStageComplete) {
					_isStageClear = true;
					_scoreData.isStageClear = true;
					setGameCameraMove (false);
					stageResultAnimation.GetComponent<StageResultAnimationManager>().playClearAnimation();
				}
			}
		}
		
		// After ten steps the dash offer and the speed lever disappear, so both can only be used
		// at the start of a run.
		if (_heroIndex >= 10) {
			dashPanel.SetActive(false);
			if(_dashInfo.isActiveButton){
				dashButton.SetActive(false);
				_dashInfo.isActiveButton = false;
			}

			dashButtonLock.SetActive(false);
			
			speedPanel.SetActive(false);
		}


		// Entering a corner block allows 30% more time before the next automatic step.
		if (_blockList [_heroIndex].cornerType != null) {
			_moveTurnTime = _getMoveTime() * 0.3f;	
		}
		

		// Three or more straight steps end a combo chain.
		if (_moveCount > 2) {
			_checkComboCount();
		}

		

		// Once the camera runs, each step may raise the speed, using the main table in normal mode
		// and the PvP table in realtime PvP, and then adds one point, so the speed check sees the
		// score before this step's point. In turn-based PvP, a pending enemy drop is applied here
		// by switching the heading to a wrong way.
		if( _isStartCamera ){
			if(GameData.getInstance().selectedMode == GameData.MODE_ID.NORMAL){
				_upSpeed();
			}else if(GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME){
				if(GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME){
					_upPvpSpeed();
				}else{
					if( GPGSManager.getInstance().enemyInfo.isDrop  ){
						_heroWay = getDropWay();
						_playPvpFailedAniamtion();
						GPGSManager.getInstance().enemyInfo.isDrop = false;
					}
				}

			}
			
			_scoreData.score ++;

			// Realtime PvP: if the opponent has dropped and the player's score is already higher,
			// the player is marked as dropped and automatic steps stop, keeping the score for
			// showRealtimePvpResultPopup to compare.
			if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME) {
				if( !_isRunDropAction && 
				    GPGSManager.getInstance().enemyInfo.isDrop && 
				    GPGSManager.getInstance().playerInfo.score > GPGSManager.getInstance().enemyInfo.score ){
					GPGSManager.getInstance().playerInfo.isDrop = true;
					_isRunDropAction = true;
					
					_comboList.Clear();
					dashPanel.SetActive(false);
					dashButton.SetActive(false);
					setGameCameraMove(false);
				}
				
				// Track difficulty rises at exact scores: 100, 250 and 500 in realtime PvP, and
				// 100, 300 and 700 otherwise.
				if(_scoreData.score == 100){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL2);
				}else if(_scoreData.score == 250){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL3);
				}else if(_scoreData.score == 500){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL4);
				}
			} else {
			
				if(_scoreData.score == 100){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL2);
				}else if(_scoreData.score == 300){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL3);
				}else if(_scoreData.score == 700){
					CombineBlockManager.getInstance().setPossibleBlockList(GameData.BLOCK_LEVEL.LEVEL4);
				}
				
			}
			
		

		} else if( !_isStartCamera && _heroIndex == 5  ) {
			// The camera starts at block 5, which also starts the station animation and counts the
			// first point.
			setGameCameraMove(true);


			stationPanel.GetComponent<StationManager>().startStationAnimation();
			_scoreData.score ++;
			_isStartCamera = true;
		}

		
		// HeroManager moves the sprite, and its grid position is read back for the trap check.
		_heroObj.GetComponent<HeroManager>().moveHero(_heroWay, isQuickly , isDash);

		int nowPosX = _heroObj.GetComponent<HeroManager>().heroPosX;
		int nowPosY = _heroObj.GetComponent<HeroManager>().heroPosY;
		
		_createTrainDust ();

		// Tiles scroll only after the camera starts and stop at a stage clear.
		if (_isStartCamera && !_isStageClear) {
			_moveBgTile (GameData.getInstance().selectedMap , _heroWay);
		}
		
		// The heading must equal the way into the new block. Otherwise the drop starts and the
		// step's index and point are taken back, so the index stays on the last good block.
		if( !compareWay (_blockWayList [_heroIndex] , _heroWay , nowPosX , nowPosY) ){

			if(_heroWay == GameData.HERO_WAY.LEFT){
				_dropWay = DROP_WAY.LEFT;
			}else if(_heroWay == GameData.HERO_WAY.RIGHT){
				_dropWay = DROP_WAY.RIGHT;
			}else{
				_dropWay = DROP_WAY.UP;
			}

			_runDropAction();

			_heroIndex --;
			_scoreData.score --;
		} else {

			// Turn markers guide only the first 50 points of a normal run without a dash; after
			// that they are reset once.
			if(!_dashInfo.isOn && GameData.getInstance().selectedMode == GameData.MODE_ID.NORMAL ){
				if(_scoreData.score <= 50){
					_playTurnPointAnimation();
				}else{
					if(!_isInitTurnAnimation){
						_initTurnPointAnimation();
					}
				}
			}
			
			// Pickups are skipped while the train is on a trap spur.
			if( !_trapInfo.isOn ){
				_checkGetTrain ();
				_checkGetCoin ();
				_checkGetPvpTicket();
			}


			if(_trapInfo.isOn || !_checkGetTrain()){
				_moveZombies();
			}
		}
		
		// Track is generated after the move, so ten rows stay ahead of the new position.
		_nowTime = 0;
		_createRandomBlock ();
		_updateMainScore ();
		


		// A queued direction cuts the next wait to 20% of the step time: the step time plus minus
		// 80% of it.
		if (_nextHeroWay != null) {
			_isOnNextHeroWay = true;
			_moveTurnTime = - (_getMoveTime() * 0.8f);
		}
		
	}
	
	/// <summary>
	/// Moves collected tails one block along the track behind the train. Working from the newest
	/// tail, each one may advance only to a block below min, and min drops by one for each tail, so
	/// the tails stay one block apart. For example, with the train on block 30, the newest tail on
	/// 28 moves to 29, and the next tail on 27 moves to 28. The second moveZombie argument grows by
	/// 0.05 for each list position.
	/// </summary>
	private void _moveZombies()
	{
		int min = _heroIndex;
		
		for (int i = _zombieList.Count - 1; i >= 0; --i) {
			if( _zombieList[i].obj.GetComponent<ZombieManager>().isGetTail ){
				if(min > _zombieList[i].index + 1 ) {


					
					GameData.BLOCK_WAY blockWay = _blockWayList [_zombieList [i].index + 1];
					_zombieList [i].obj.GetComponent<ZombieManager> ().moveZombie (blockWay , 0.05f * (i + 1));
					
					_zombieList[i].index ++;
				}
				
				min--;
			}
		}
	}

	/// <summary>
	/// Starts the fall. It ends a bonus run, reports the result in PvP (a turn-based first player
	/// sends the failure and shows it; otherwise the player is marked as dropped), clears combos,
	/// hides the dash buttons and stops the camera. It then plays the drop animation, which is
	/// given _completeDropAction as its callback.
	/// </summary>
	private void _runDropAction()
	{
		if (_bonusInfo.isActive) {
			GameData.getInstance ().isStartGame = false;
		}

		_isRunDropAction = true;
		
		if (GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME) {
			if(GameData.getInstance ().pvpType == GameData.PVP_TYPE.TURNBASE && GPGSManager.getInstance().playerInfo.isFirst){
				GPGSManager.getInstance().playerInfo.isClear = false;
				GPGSManager.getInstance().playerInfo.isConclusionResult = true;
				GPGSManager.getInstance().sendPlayGameResult(false);
				AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.pvp , AnalyticsManager.ANALYTICS_ACTION.pvp_result , AnalyticsManager.ANALYTICS_LABEL.pvp_failed);
				stageResultAnimation.GetComponent<StageResultAnimationManager>().playFailedAnimation();
				gameTopPvpPanel.GetComponent<PvpGameUIManager>().setPlayerResult(PvpGameUIManager.PVP_RESULT.FAILED);
				
			}else{

				GPGSManager.getInstance().playerInfo.isDrop = true;
			}
			
		}
		
		_comboList.Clear();
		dashPanel.SetActive (false);
		dashButton.SetActive (false);
		setGameCameraMove (false);

		_heroObj.GetComponent<HeroManager> ().playDropAnimation (_heroWay , _completeDropAction);
	}

	/// <summary>
	/// Continue is offered for runs scoring at least 100, once per run, outside bonus and stage
	/// runs, and only when a video is ready or the player has CONTINUE_PRICE coins.
	/// </summary>
	private bool _isShowContinuePopup()
	{
		if (_scoreData.score < 100 || 
		    _isUseContinue ||
		    _bonusInfo.isActive ||
		    GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE) {
			return false;
		}

		if(!GameData.getInstance().getIsReadyVideo() && GameData.getInstance().playData.coinCount < GameData.getInstance().CONTINUE_PRICE)
			return false;

		return true;
	}

	/// <summary>
	/// Share is offered above 200 points outside stage mode, for a new overall best or a new best
	/// for the selected train. The per-train best is saved here as a side effect.
	/// </summary>
	private bool _isShowSharePopup()
	{
		if (_scoreData.score <= 200 || GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE) {
			return false;		
		}

		_isCharacterBest = false;
		if (_scoreData.score > GameData.getInstance ().playData.bestScore) {
			return true;		
		} else {
			GameData.TRAIN_ID trainID= GameData.getInstance().selectedTrain;
			if(_scoreData.score > GameData.getInstance().getTrainData(trainID).bestScore){
				GameData.getInstance().updateTrainData(trainID , null , null , null , null , _scoreData.score);
				_isCharacterBest = true;
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Stage runs qualify when a clear leaves bestStage at 8 or 19. Other runs qualify in three
	/// steps tracked by reviewPopupCount: 15 plays and 300 points, then 50 plays and 300 points,
	/// then 100 plays and 500 points.
	/// </summary>
	private bool _isShowReviewPopup()
	{
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.STAGE) {
			
			if (_isStageClear && GameData.getInstance ().playData.bestStage == 8) {
				return true;
			}
			
			if (_isStageClear && GameData.getInstance ().playData.bestStage == 19) {
				return true;
			}		
		} else {
			
			if (GameData.getInstance ().playData.reviewPopupCount == 0) {
				
				if (GameData.getInstance ().playData.playCount >= 15 && _scoreData.score >= 300) {
					return true;
				}
				
			} else if (GameData.getInstance ().playData.reviewPopupCount == 1) {
				
				if (GameData.getInstance ().playData.playCount >= 50 && _scoreData.score >= 300) {
					return true;
				}		
			} else if (GameData.getInstance ().playData.reviewPopupCount == 2) {
				
				if (GameData.getInstance ().playData.playCount >= 100 && _scoreData.score >= 500) {
					return true;
				}
			}
		}

		return false;
	}

	private void _showReviewPopup()
	{
		reviewPanel.SetActive (true);
		reviewPanel.GetComponent<ReviewPopupManager> ().showReviewPopup (_showResult);
	}

	/// <summary>
	/// Decides the realtime PvP result once both sides have dropped: equal scores draw, and
	/// otherwise the higher score wins. Switching to the RESULT_POPUP state keeps the result from
	/// being decided twice.
	/// </summary>
	public void showRealtimePvpResultPopup()
	{
		if (GPGSManager.getInstance ().pvpData.pvpState != GPGSManager.PVP_STATE.RESULT_POPUP) {

			if (GPGSManager.getInstance ().playerInfo.isDrop && GPGSManager.getInstance ().enemyInfo.isDrop) {
				int playerScore = GPGSManager.getInstance ().playerInfo.score;
				int enemyScore = GPGSManager.getInstance ().enemyInfo.score;
				
				if (playerScore == enemyScore) {
					GPGSManager.getInstance ().pvpData.isDraw = true;
				} else if (playerScore > enemyScore) {
					GPGSManager.getInstance ().pvpData.isWin = true;	
				} else {
					GPGSManager.getInstance ().pvpData.isWin = false;	
				}
				
				GPGSManager.getInstance ().setPvpState (GPGSManager.PVP_STATE.RESULT_POPUP);
			}
		}
	}
	
	/// <summary>
	/// Runs when the drop animation ends, or two seconds after a stage clear. Turn-based PvP
	/// decides the match when exactly one side cleared; otherwise the roles swap and the next round
	/// starts. Single-player runs go to the bonus result, the continue popup, or _checkResult.
	/// </summary>
	private void _completeDropAction()
	{
		GameData.getInstance ().isStartGame = false;
		

		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME) {
			if(GameData.getInstance ().pvpType == GameData.PVP_TYPE.REALTIME){
				
			}else{
				bool isResult = false;

				GPGSManager.PlayerInfo player = GPGSManager.getInstance().playerInfo;
				GPGSManager.PlayerInfo enemy = GPGSManager.getInstance().enemyInfo;
				int stageLevel = GPGSManager.getInstance().pvpData.stageLevel;
				bool isPlayerWin = false;
				if( player.isFirst && enemy.isClear != null ){
					if( player.isClear.Value && !enemy.isClear.Value ){
						isPlayerWin = true;
						isResult = true;
						UnityEngine.Debug.Log("GPGS RESULT PLAYER WIN");
					}else if( !player.isClear.Value && enemy.isClear.Value ){
						isPlayerWin = false;
						isResult = true;
						UnityEngine.Debug.Log("GPGS RESULT PLAYER LOSE");
					}
				}else if( enemy.isFirst && player.isClear != null ){
					if( !player.isClear.Value && enemy.isClear.Value ){
						isPlayerWin = false;
						isResult = true;
						UnityEngine.Debug.Log("GPGS RESULT PLAYER LOSE");
					}else if( player.isClear.Value && !enemy.isClear.Value ){
						isPlayerWin = true;
						isResult = true;
						UnityEngine.Debug.Log("GPGS RESULT PLAYER WIN");
					}
				}
				
				GPGSManager.getInstance().pvpData.isWin = isPlayerWin;
				UnityEngine.Debug.Log("GPGS COMPLETE DROP ACTION IS WIN = " + isPlayerWin);
				
				GPGSManager.getInstance().playerInfo.stageLevel = -1;
				GPGSManager.getInstance().enemyInfo.stageLevel = -1;
				
				if( isResult ){
					GPGSManager.getInstance().setPvpState(GPGSManager.PVP_STATE.RESULT_POPUP);
				}else{
					bool isFirst =  GPGSManager.getInstance().playerInfo.isFirst;

					GPGSManager.getInstance().playerInfo.isFirst = !isFirst;
					GPGSManager.getInstance().enemyInfo.isFirst = isFirst;
					
					GPGSManager.getInstance().playerInfo.isConclusionResult = false;
					GPGSManager.getInstance().enemyInfo.isConclusionResult = false;
					// When both results are known, the speed level moves: it rises, along with
					// playCount, after both sides clear, and drops by one, not below 0, after both
					// fail. The results are then cleared for the next round.
					if(player.isClear != null && enemy.isClear != null ){
						if( (player.isClear.Value && enemy.isClear.Value) ){
							GPGSManager.getInstance().pvpData.playCount ++;
							GPGSManager.getInstance().pvpData.speedLevel ++;


						}else if( (!player.isClear.Value && !enemy.isClear.Value) && GPGSManager.getInstance().pvpData.speedLevel > 0 ){
							GPGSManager.getInstance().pvpData.speedLevel--;
						}

						GPGSManager.getInstance().playerInfo.isClear = null;
						GPGSManager.getInstance().enemyInfo.isClear = null;
						UnityEngine.Debug.Log("GPGS RESULT DRAW");
					}
					GPGSManager.getInstance().setPvpState(GPGSManager.PVP_STATE.READY_GAME);
				}
			}
		} else {
			if( _bonusInfo.isActive ){
				_showResult();		
			}else if( _isShowContinuePopup() ) {
				continuePopupUI.SetActive(true);
				continuePopupUI.GetComponent<ContinueManager>().initContinuePopup(_scoreData.score , _reviveTrain , _checkResult);
			} else {
				_checkResult();
			}
		}
	}

	/// <summary>
	/// Chooses one popup after a run: the review popup first, then share, and otherwise the result
	/// menu.
	/// </summary>
	private void _checkResult()
	{
		if (_isShowReviewPopup ()) {
			_showReviewPopup ();
		} else if (_isShowSharePopup ()) {
			_showSharePopup ();		
		} else {
			_showResult();
		}
	}

	/// <summary>
	/// Hides the top UI, shows the share layout and captures it after a short delay.
	/// </summary>
	private void _showSharePopup()
	{
		gameTopUI.SetActive (false);
		gameShareUI.SetActive(true);
		gameShareUI.GetComponent<ShareUIManager> ().initShareUI (_isCharacterBest , _scoreData.score);
		StartCoroutine( _sharePicture() );
	}

	/// <summary>
	/// Waits about 0.1 s, yielding on fixed updates, so the share layout has been drawn before
	/// shareImage captures the screen.
	/// </summary>
	IEnumerator _sharePicture() {
		float nowTime = 0;
		while (true) {
			if(nowTime >= 0.1f){
				shareImage();
				break;		
			}
			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate ();
		}
	}

	/// <summary>
	/// Continue callback. It puts the train back on the block it reached, or one block back if it
	/// had entered a trap spur, and lines the collected tails up on the blocks behind it. It plays
	/// the revive effect and the heading animation and shows the input hint. The run stays stopped
	/// until _updateSlideTouchEvent or _checkButtonTutorial receives matching input.
	/// </summary>
	private void _reviveTrain()
	{
		_isUseContinue = true;
		_isReviveTrain = true;
		_isRunDropAction = false;
		
		_updateCoinCount ();

		if (_reviveEffect == null) {
			GameObject obj = (GameObject) Instantiate(reviveEffectPrefab);
			obj.transform.parent = transform;
			obj.transform.localScale = new Vector3(4 , 4 , 1);
			_reviveEffect = obj;
		}

		bool isBefore = false;

		// Leaving a trap spur: step back one block and clear the trap flag; the tails step back
		// too.
		if (_trapInfo.isOn) {
			--_heroIndex;
			isBefore = true;
			_trapInfo.isOn = false;
		}

		BlockInfo blockInfo = _blockList[_heroIndex];
		
		_heroObj.GetComponent<HeroManager> ().setHeroPosition (blockInfo.posX, blockInfo.posY - 1);
		_heroObj.transform.localPosition = blockInfo.obj.transform.localPosition;
		_reviveEffect.transform.localPosition = blockInfo.obj.transform.localPosition;


		// The tails go one block apart behind the train, newest first.
		int startZombieIndex = _heroIndex - 1;
		for (int i = _zombieList.Count - 1; i >= 0; --i) {
			if( _zombieList[i].obj.GetComponent<ZombieManager>().isGetTail ){
				if( isBefore ){
					_zombieList[i].index --;
				}
				
				BlockInfo info = _blockList[startZombieIndex];
				_zombieList[i].obj.transform.localPosition = new Vector3(info.posX*GameData.BLOCK_WIDTH , _getBlockPositionY(info.posY) , 0);
				
				--startZombieIndex;
			}
		}
		
		_reviveEffect.GetComponent<ReviveEffectManager> ().playAnimation ();
		
		if (blockInfo.blockWay == GameData.BLOCK_WAY.UP) {
			_heroObj.GetComponent<HeroManager> ().playUpAnimation (false);
		} else if(blockInfo.blockWay == GameData.BLOCK_WAY.LEFT){
			_heroObj.GetComponent<HeroManager>().playLeftAnimation(false);
		}else {
			_heroObj.GetComponent<HeroManager>().playRightAnimation(false);
		}

		_heroObj.GetComponent<HeroManager> ().playTrainHornSound ();

		if(GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON){
			_showTouchButton();
		}else{
			_showSlide(blockInfo.obj);
		}
	}

	/// <summary>
	/// Shows which relative button continues the track. From an upward heading the button matches
	/// the next way. From a left heading, an upward next block needs the RIGHT button, and from a
	/// right heading the LEFT button; anything else needs UP. The next way is stored as the
	/// required resume way.
	/// </summary>
	private void _showTouchButton()
	{
		
		BlockInfo nextBlock = _blockList [_heroIndex + 1];
		GameData.HERO_WAY beforeWay = _getHeroWay (_blockList [_heroIndex].blockWay);
		GameData.HERO_WAY buttonWay = GameData.HERO_WAY.UP;

		UnityEngine.Debug.Log ("REVIVE HERO WAY = " + beforeWay + "   NEXT BLOCK = " + nextBlock.blockWay);
		if (beforeWay == GameData.HERO_WAY.UP) {
			if(nextBlock.blockWay == GameData.BLOCK_WAY.LEFT){
				buttonWay = GameData.HERO_WAY.LEFT;
			}else if(nextBlock.blockWay == GameData.BLOCK_WAY.RIGHT){
				buttonWay = GameData.HERO_WAY.RIGHT;
			}else{
				buttonWay = GameData.HERO_WAY.UP;
			}
		} else if (beforeWay == GameData.HERO_WAY.LEFT) {
			if(nextBlock.blockWay == GameData.BLOCK_WAY.UP){
				buttonWay = GameData.HERO_WAY.RIGHT;
			}else{
				buttonWay = GameData.HERO_WAY.UP;
			}
		} else {
			if(nextBlock.blockWay == GameData.BLOCK_WAY.UP){
				buttonWay = GameData.HERO_WAY.LEFT;
			}else{
				buttonWay = GameData.HERO_WAY.UP;
			}
		}

		
		controlButtonLeftTouch.SetActive (false);
		controlButtonRightTouch.SetActive (false);
		controlButtonUpTouch.SetActive (false);
		
		if (buttonWay == GameData.HERO_WAY.LEFT) {
			controlButtonLeftTouch.SetActive (true);		
		} else if (buttonWay == GameData.HERO_WAY.RIGHT) {
			controlButtonRightTouch.SetActive (true);		
		} else {
			controlButtonUpTouch.SetActive (true);
		}
		
		if (nextBlock.blockWay == GameData.BLOCK_WAY.UP) {
			_reviveBlockWay = GameData.BLOCK_WAY.UP;	
		} else if (nextBlock.blockWay == GameData.BLOCK_WAY.LEFT) {
			_reviveBlockWay = GameData.BLOCK_WAY.LEFT;
		} else {
			_reviveBlockWay = GameData.BLOCK_WAY.RIGHT;
		}
	}

	/// <summary>
	/// Shows the slide hint 2.5 units below the block, playing the clip for the next way, which
	/// also becomes the required resume way. The hint object is made once, and its animation events
	/// play the slide sound.
	/// </summary>
	private void _showSlide(GameObject block)
	{
		if (_reviveSlide == null) {
			GameObject obj = (GameObject) Instantiate(reviveSlidePrefab);
			obj.transform.parent = transform;
			obj.transform.localScale = new Vector3(4 , 4 , 1);
			obj.transform.localPosition = new Vector3(0 , 0 , 0);
			obj.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32( GameData.GAME_LAYER.MAIN_UI );
			obj.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = AniEventTrigger;
			_reviveSlide = obj;
		}

		_reviveSlide.SetActive (true);
		_reviveSlide.transform.localPosition = block.transform.localPosition + new Vector3(0 , -2.5f , 0);



		BlockInfo nextBlock = _blockList [_heroIndex + 1];
		if (nextBlock.blockWay == GameData.BLOCK_WAY.UP) {
			_reviveSlide.GetComponent<tk2dSpriteAnimator>().Play("slide_up");
			_reviveBlockWay = GameData.BLOCK_WAY.UP;
		} else if (nextBlock.blockWay == GameData.BLOCK_WAY.LEFT) {
			_reviveSlide.GetComponent<tk2dSpriteAnimator>().Play("slide_left");
			_reviveBlockWay = GameData.BLOCK_WAY.LEFT;
		} else {
			_reviveSlide.GetComponent<tk2dSpriteAnimator>().Play("slide_right");
			_reviveBlockWay = GameData.BLOCK_WAY.RIGHT;
		}
	
	}

	
	/// <summary>
	/// Plays a named clip from GameData, or the given clip when the name is empty, and only when
	/// sound is switched on.
	/// </summary>
	private void _playSound(string soundFileName , AudioClip audioClip = null)  {
		if (GameData.getInstance().configInfo.isOnSound) {
            if(soundFileName != String.Empty){
                _audio.PlayOneShot(GameData.getInstance().getAudioClip(soundFileName));
            }else{
                _audio.PlayOneShot(audioClip);
            }
		}
	}

	/// <summary>
	/// Frame events with eventInt 1 play the slide sound, except while the game is paused.
	/// </summary>
	private void AniEventTrigger( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int index) {
		if (GameData.getInstance().isPause) {
			return;
		}
		if (clip.frames [index].eventInt == 1) {
			playSlideSound();
		}
	}

	private void _showResult()
	{
		getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.RESULT);
	}

	/// <summary>
	/// Coroutine that resets the camera after time seconds, counting deltaTime across fixed
	/// updates.
	/// </summary>
	IEnumerator initCamera( float time )
	{
		float nowTime = 0;
		while (true) {
			if( nowTime >= time ) {
				initGameCamera();
				break;
			}
			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		
	}

	/// <summary>
	/// Maps a block way to a heading; CENTER and any other way give UP.
	/// </summary>
	private GameData.HERO_WAY _getHeroWay( GameData.BLOCK_WAY blockWay )
	{
		if (blockWay == GameData.BLOCK_WAY.LEFT) {
			return GameData.HERO_WAY.LEFT;	
		} else if (blockWay == GameData.BLOCK_WAY.RIGHT) {
			return GameData.HERO_WAY.RIGHT;	
		} else if (blockWay == GameData.BLOCK_WAY.UP) {
			return GameData.HERO_WAY.UP;	
		}
		return GameData.HERO_WAY.UP;
	}

	/// <summary>
	/// Accepts a step when the heading equals the way into the block. A non-matching heading is
	/// still accepted when a spur end sits in the train's grid column one row above its grid row;
	/// that sets the trap flag, and while the flag is set every check fails, so the next step drops
	/// the train.
	/// </summary>
	private bool compareWay(GameData.BLOCK_WAY blockWay, GameData.HERO_WAY heroWay , int heroPosX , int heroPosY)
	{
		if (_trapInfo.isOn) {
			return false;		
		}

		if (blockWay == GameData.BLOCK_WAY.LEFT && heroWay == GameData.HERO_WAY.LEFT) {
			return true;
		} else if (blockWay == GameData.BLOCK_WAY.RIGHT && heroWay == GameData.HERO_WAY.RIGHT) {
			return true;
		} else if (blockWay == GameData.BLOCK_WAY.UP && heroWay == GameData.HERO_WAY.UP) {
			return true;
		}

		for (int i = 0; i < _trapBlockList.Count; ++i) {
			if(_trapBlockList[i].posX == heroPosX &&
			   _trapBlockList[i].posY - 1 == heroPosY){
				_trapInfo.isOn = true;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Works like _upSpeed but reads the PvP table.
	/// </summary>
	private void _upPvpSpeed()
	{
		
		for (int i = 0; i < GameData.getInstance ().pvpSpeedInfoList.Count; ++i) {
			GameData.SpeedInfo info = GameData.getInstance().pvpSpeedInfoList[i];
			if( info.startBlock == _scoreData.score ){
				DECREASE_SPEED = info.decreaseSpeed;
				DECREASE_BLOCK_COUNT = info.decreaseBlock;
			}
		}	
		
	
		if( _scoreData.score != 0 && _scoreData.score % DECREASE_BLOCK_COUNT == 0){
			_moveTime -= DECREASE_SPEED;
			
			
			_updateTrainAnimationSpeed();
			
			for (int i = 0; i < _zombieList.Count; ++i) {
				_zombieList[i].obj.GetComponent<ZombieManager>().updateAnimationSpeed(_getMoveTime() / 4.0f);
			}
		}
	}

	/// <summary>
	/// Switches to a speed table entry when the score equals its startblock, then shortens the step
	/// by DECREASE_SPEED on every DECREASE_BLOCK_COUNT-th point and updates the train, tail and
	/// marker animation speeds. With the table from Start, scores 10 to 70 each take off 0.006,
	/// going from 0.35 to 0.308; at 80 the entry changes and 0.005 comes off, giving 0.303.
	/// </summary>
	private void _upSpeed()
	{
		
		for (int i = 0; i < GameData.getInstance ().speedInfoList.Count; ++i) {
			GameData.SpeedInfo info = GameData.getInstance().speedInfoList[i];
			if( info.startBlock == _scoreData.score ){
				DECREASE_SPEED = info.decreaseSpeed;
				DECREASE_BLOCK_COUNT = info.decreaseBlock;
			}
		}	
		
		
		if( _scoreData.score != 0 && _scoreData.score % DECREASE_BLOCK_COUNT == 0){
			_moveTime -= DECREASE_SPEED;
			
			
			_updateTrainAnimationSpeed();
			
			for (int i = 0; i < _zombieList.Count; ++i) {
				_zombieList[i].obj.GetComponent<ZombieManager>().updateAnimationSpeed(_getMoveTime() / 4.0f);
			}
		}
	}

	/// <summary>
	/// The train and turn markers animate at the current step time.
	/// </summary>
	private void _updateTrainAnimationSpeed()
	{
		_heroObj.GetComponent<HeroManager>().updateAnimationSpeed(_getMoveTime());

		for (int i = 0; i < _turnPointEffectList.Count; ++i) {
			_turnPointEffectList[i].GetComponent<TurnPointManager>().updateAnimationSpeed(_getMoveTime());
		}
	}

	/// <summary>
	/// Opens the pause popup only during a live, scoring run: not before the run or the camera has
	/// started, and not during a drop, a dash, a stage clear or any realtime-mode run.
	/// </summary>
	public void onPauseButton()
	{
		
		if (!GameData.getInstance ().isStartGame || !_isStartCamera ||
		    _isRunDropAction || _dashInfo.isOn || _isStageClear || 
		    GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME ){
			return;
		}
		pausePopup.SetActive(true);
		pausePopup.GetComponent<PausePopupManager>().initPausePopup();
	}

	/// <summary>
	/// Countdown after a pause; _completePlayCountAnimation unpauses when it ends.
	/// </summary>
	public void playCountAnimation()
	{
		_isPlayCountAnimation = true;
		countPanel.GetComponent<CountManager> ().playCountAnimation (_completePlayCountAnimation);
	}

	public void showStageModePopup()
	{
		stageModePopupUI.SetActive (true);
		stageModePopupUI.GetComponent<StageModeManager> ().initStageMode ();
	}




	private void _completePlayCountAnimation()
	{
		GameData.getInstance ().isPause = false;
		_isPlayCountAnimation = false;
	}

	private void _updateDashTicketLabel()
	{
		dashTicketLabel.text = GameData.getInstance ().playData.dashTicket.ToString ();
	}

	/// <summary>
	/// Coin-paid dash: deducts the price, saves coins through GameData, refreshes the label, starts
	/// a normal dash and logs analytics. _useCoinPowerDash does the same for the power dash.
	/// </summary>
	private void _useCoinDash(int coinCount)
	{
		GameData.getInstance ().playData.coinCount -= coinCount;
		
		GameData.getInstance ().updateCoinCount (true);
		
		_updateCoinCount ();
		_useDash (false);
		AnalyticsManager.getInstance().sendGoogleAnalytics (AnalyticsManager.ANALYTICS_CATEGORY.coin_use, AnalyticsManager.ANALYTICS_ACTION.coin_dash , AnalyticsManager.ANALYTICS_LABEL.coin_dash_normal);

	}

	private void _useCoinPowerDash(int coinCount)
	{
		GameData.getInstance ().playData.coinCount -= coinCount;
		
		GameData.getInstance ().updateCoinCount (true);
		
		_updateCoinCount ();
		_useDash (true);
		AnalyticsManager.getInstance().sendGoogleAnalytics (AnalyticsManager.ANALYTICS_CATEGORY.coin_use, AnalyticsManager.ANALYTICS_ACTION.coin_dash , AnalyticsManager.ANALYTICS_LABEL.coin_dash_power);
	}

	/// <summary>
	/// Hides the dash buttons and starts the dash, which runs until the score reaches 200 for a
	/// normal dash or 400 for a power dash, with the matching train effect.
	/// </summary>
	private void _useDash(bool isPower)
	{
		dashPanel.SetActive (false);
		powerDashButton.SetActive (false);
		dashButton.SetActive (false);
		_dashInfo.isActiveButton = false;

		if (isPower) {
			_dashInfo.maxCount = POWER_DASH_MAX_COUNT;
			_dashInfo.dashType = GameData.DASH_TYPE.POWER;
		} else {
			_dashInfo.maxCount = DASH_MAX_COUNT;
			_dashInfo.dashType = GameData.DASH_TYPE.NORMAL;
		}
		_dashInfo.isOn = true;
		_heroObj.GetComponent<HeroManager> ().setDashEffect (true , _dashInfo.dashType);
	}

	/// <summary>
	/// Ticket-paid dash: one ticket for a normal dash and two for a power dash, saved at once.
	/// </summary>
	private void _useDashTicket(int count)
	{
		GameData.getInstance ().playData.dashTicket -= count;
		_updateDashTicketLabel ();
		SaveData.getInstance ().setData(SaveData.SAVE_DATA.DASH_TICKET , GameData.getInstance ().playData.dashTicket.ToString ());
		SaveData.getInstance ().updateSaveData ();

		_updateCoinCount ();
		if (count == 1) {
			_useDash (false);
		} else {
			_useDash (true);
		}
	}

	/// <summary>
	/// Raises the lever by one, capped at the train's maxGear. Gears from 2 up take their speed
	/// from _getGearSpeed.
	/// </summary>
	public void upLever()
	{
		_gearLevel ++;
		int maxGear = GameData.getInstance ().trainInfoDic [GameData.getInstance ().selectedTrain.ToString ()].maxGear;
		if (_gearLevel > maxGear) {
			_gearLevel = maxGear;
		}

		if (_gearLevel >= 2) {
			_gearSpeed = _getGearSpeed (_gearLevel);
		}

		speedPanel.GetComponent<SpeedLeverManager> ().updateGear (_gearLevel);
	}

	/// <summary>
	/// Step seconds for gears 2 to 5: 0.293, 0.244, 0.206 and 0.187. _getMoveTime takes the shorter
	/// of this and _moveTime, so with _moveTime at 0.30, gear 3 gives 0.244 until the speed table
	/// drops below it.
	/// </summary>
	private float _getGearSpeed(int gearLevel)
	{
		if (_gearLevel == 5) {
			return 0.187f;		
		} else if (_gearLevel == 4) {
			return 0.206f;
		} else if (_gearLevel == 3) {
			return 0.244f;
		} else {
			return 0.293f;
		}
	}

	/// <summary>
	/// Pays with a ticket first, then with coins. With neither, the game pauses and the coin shop
	/// opens, unpausing when it closes.
	/// </summary>
	public void onDashButton()
	{
		if (GameData.getInstance ().playData.dashTicket > 0) {
			_useDashTicket(1);
		} else {

			if(GameData.getInstance ().playData.coinCount >= GameData.getInstance().DASH_COIN_PRICE){
				
				_useCoinDash(GameData.getInstance().DASH_COIN_PRICE);
			
			}else{
				GameData.getInstance().isPause = true;
				showCoinShop(_completeCloseShop);
			}
		}
	}

	/// <summary>
	/// Power dash: two tickets, then coins, and otherwise the shop. If the shop closes with more
	/// than one ticket owned, the power dash starts at once.
	/// </summary>
	public void onPowerDashButton()
	{
		
		if (GameData.getInstance ().playData.dashTicket > 1) {
			_useDashTicket(2);
		} else {
			
			if(GameData.getInstance ().playData.coinCount >= GameData.getInstance().POWER_DASH_COIN_PRICE){
				
				_useCoinPowerDash(GameData.getInstance().POWER_DASH_COIN_PRICE);
			
			}else{
				GameData.getInstance().isPause = true;
				showShop(_completePowerDashCloseShop);
			}
		}
	}

	public void onDashButtonLock()
	{
	}
	
	private void _completePowerDashCloseShop()
	{
		if (GameData.getInstance ().playData.dashTicket > 1) {
			_useDashTicket(2);
		}
		GameData.getInstance().isPause = false;
	}

	private void _completeCloseShop()
	{
		GameData.getInstance().isPause = false;
	}
	

	/// <summary>
	/// Back key (Escape). It is ignored during the connect popup and the countdown. Otherwise it
	/// closes the most recent open popup, walking popupTypeList from the newest and skipping
	/// attendance and reward slot entries. With no popup open, it opens the promotion popup on the
	/// main menu, pauses during a game, or returns from the result screen to the main menu.
	/// </summary>
	private void _pressBackKey()
	{
		UnityEngine.Debug.Log ("PRESS BACK KEY");
		
		if (_isShowConnectPanel ||
		    _isPlayCountAnimation) {
			return;			
		}

		

		bool checkExist = false;
		for (int i = GameData.getInstance().popupTypeList.Count - 1; i >= 0 ; i --) {
			GameData.POPUP_TYPE type = GameData.getInstance().popupTypeList[i];
			
			if (type == GameData.POPUP_TYPE.ATTEND_POPUP) {
				continue;
			} else 	if (type == GameData.POPUP_TYPE.REWARD_SLOT){
				continue;
			} else if (type == GameData.POPUP_TYPE.REWARD_SLOT_POPUP){
				GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.REWARD_SLOT_POPUP).GetComponent<RewardSlotPopupManager>().onSelectClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.COLLECTION){
				GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().collectionUI.GetComponent<CollectionManager>().onClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.STAGE_MODE_POPUP){
				stageModePopupUI.GetComponent<StageModeManager>().onClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.UNLOCK_POPUP){
				// Unlock and reward popups count as handled even before their opening completes,
				// so the back press is used up without closing them.
				if(unlockPanel.GetComponent<UnlockPopupManager>().isCompleteOpen){
					unlockPanel.GetComponent<UnlockPopupManager>().onSelectClose();
				}
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.REWARD_POPUP){
				if(rewardPanel.GetComponent<RewardPopupManager>().isCompleteOpen){
					rewardPanel.GetComponent<RewardPopupManager>().onSelectClose();
				}
				checkExist = true;
				break;
				
			} else if (type == GameData.POPUP_TYPE.PVP_TIER) {
				if (mainPanel.GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager> ().pvpTierPopup != null ) {
					mainPanel.GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().pvpTierPopup.GetComponent<PvpTierPopupManager>().onClose();
					checkExist = true;
					break;
				}
			} else if (type == GameData.POPUP_TYPE.PVP_POPUP){
				// During matchmaking the PvP popup uses up the back press without closing.
				if(!mainPanel.GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().isActiveMatching){
					mainPanel.GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().onSelectCloseButton();	
				}
				checkExist = true;
				break;
				
			} else if (type == GameData.POPUP_TYPE.PVP_SELECT){
				mainPanel.GetComponent<MainUIManager>().pvpSelectUI.GetComponent<PvpSelectPopupManager>().onSelectClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.CONTINUE){
				continuePopupUI.GetComponent<ContinueManager>().onSelectClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.POPUP){
				popupPanel.GetComponent<PopupManager>().onSelectNoButton();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.PROMOTION_POPUP){
				promotionPopupPanel.GetComponent<PromotionPopupManager>().onSelectNoButton();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.SHARE){
				sharePopupUI.GetComponent<SharePopupManager>().onClose();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.PAUSE){
				pausePopup.GetComponent<PausePopupManager>().onSelectContinue();
				checkExist = true;
				break;
			} else if (type == GameData.POPUP_TYPE.TUTORIAL){
				tutorialUI.GetComponent<TutorialPopupManager>().onClose();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.SHOP){
				shopPopupUI.GetComponent<ShopManager>().onSelectClose();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.COIN_SHOP){
				coinShopUI.GetComponent<CoinShopManager>().onSelectClose();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.GEM_SHOP){
				gemShopUI.GetComponent<GemShopManager>().onSelectClose();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.MISSION){
				missionPopup.GetComponent<MissionManager>().onSelectClose();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.CHARACTER_SELECT){


				// In character select, back first dismisses an open buy panel; otherwise it closes
				// the selector and refreshes the main train's dust for the selected train.
				if(mainPanel.GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().isActiveTailBuyButton 
				   || mainPanel.GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().isActiveBuyButton){
					mainPanel.GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().onBuyBgButton();
				}else{
					mainPanel.GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().closeCharacterSelect ();
					mainTrainPanel.GetComponent<MainTrainManager>().updateTrainDust(GameData.getInstance().selectedTrain , true);
				}
				
				
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.MAP_SELECT){
				mainPanel.GetComponent<MainUIManager>().mapSelectUI.GetComponent<MapSelectManager>().closeMapSelect();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.MODE_SELECT){
				mainPanel.GetComponent<MainUIManager>().modeSelectUI.GetComponent<ModeSelectManager>().closeModeSelect();
				checkExist = true;
				break;
			} else if(type == GameData.POPUP_TYPE.SETTING) {
				settingPopup.GetComponent<SettingManager>().onSelectClose();
				checkExist = true;
				break;
			}
		}

		if (!checkExist) {
			GameData.MENU_TYPE menuType = GameData.getInstance().menuType;
			if( menuType == GameData.MENU_TYPE.MAIN ){
				showPromotionPopup();
			}else if( menuType == GameData.MENU_TYPE.GAME ){
				onPauseButton();
			}else if( menuType == GameData.MENU_TYPE.RESULT ){
				// While the result mission view is showing, back returns to the main menu only
				// after a bonus run.
				if(resultPanel.GetComponent<ResultPopupManager>().isShowResultMission){
					if(_bonusInfo.isActive){
						getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
					}
				}else{
					getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
				}
			}
		}
		
	}

	private void _quitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Called before each player turn. A turn made within two steps of the previous one is filed
	/// for combos, except during a dash, and the step count restarts.
	/// </summary>
	private void _addMoveCount()
	{
		if (!_dashInfo.isOn) {
			if (_moveCount <= 2) {
				_comboList.Add (_moveCount);
			}
		}
		_moveCount = 0;
	}

	/// <summary>
	/// Player or forced turn. During a drop it only shows the miss. Otherwise it files the combo
	/// count, sets the heading, takes a step at once, and plays a corner effect if the block just
	/// left is a corner.
	/// </summary>
	private void _moveHero(GameData.HERO_WAY heroWay , int touchIndex , bool isDash = false)
	{
		if (_isRunDropAction) {
			_playMissAnimation();
			return;
		}
		_addMoveCount ();
		_heroWay = heroWay;

		_moveHero(true , isDash);
		_isTouchBg [touchIndex] = false;
		_createTrainEffect (heroWay);
	}

	/// <summary>
	/// Dash: steps along the correct way every 0.03 s until the score reaches maxCount, leaving a
	/// dash sprite on each block; when more than 50 exist, the oldest 25 are destroyed. At the end
	/// the run stops, the trail is cleared and the resume hint is shown.
	/// </summary>
	private void _runDash()
	{
		if (_scoreData.score < _dashInfo.maxCount) {
			if( _dashInfo.nowSpeed >= _dashInfo.maxSpeed ){
				_moveHero(_getHeroWay(_blockWayList[_heroIndex + 1]), 0 , true);
				_dashInfo.nowSpeed = 0;

				BlockInfo info = _blockList[_heroIndex];

				GameObject obj = (GameObject) Instantiate (dashBlockPrafab);
				obj.transform.parent = transform;
				obj.transform.localScale = _blockList[_heroIndex].obj.transform.localScale;
				obj.transform.localPosition = _blockList[_heroIndex].obj.transform.localPosition;
				obj.GetComponent<tk2dSprite> ().SetSprite (FileNameManager.getInstance().getDashBlockName(info.railWay , _dashInfo.dashType));
				_dashObjectList.Add(obj);
				_dashInfo.nowCount ++;
			}

			if(_dashObjectList.Count > 50){
				for(int i = 0 ; i < 25 ; i ++){
					Destroy(_dashObjectList[0]);
					_dashObjectList.RemoveAt(0);
				}
			}

			_dashInfo.nowSpeed += Time.deltaTime;
		} else {
			GameData.getInstance().isStartGame = false;
			setGameCameraMove(false);

			for (int i = 0; i < _dashObjectList.Count; ++i) {
				Destroy( _dashObjectList[i] );
			}
			_dashObjectList.Clear();

			if(GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON){
				_showTouchButton();
			}else{
				_showSlide(_blockList [_heroIndex].obj);
			}

			_heroObj.GetComponent<HeroManager> ().hideTrainSpeedEffect ();
			_heroObj.GetComponent<HeroManager> ().setDashEffect (false , _dashInfo.dashType);
		}
	}

	


	/// <summary>
	/// Ends the bonus at 15 s and drains the gauge; after 6 s it shows 1 - 6/15 = 0.6.
	/// </summary>
	private void _updateBonusTime()
	{
		
		if (_bonusInfo.bonusTime >= MAX_BONUS_TIME) {
			setGameCameraMove(false);
			_bonusInfo.isBonusFinish = true;
		}

		bonusGaugeBar.fillAmount = 1.0f - _bonusInfo.bonusTime / MAX_BONUS_TIME;
	}

	/// <summary>
	/// Prepends a line with the drag way and distance to touchLabel.
	/// </summary>
	public void updateTouchLabel( GameData.DRAG_WAY dragWay , double dragRange , bool isMiss = false)
	{
		string touchString = touchLabel.text;
		if (isMiss) {
			int range = (int)dragRange;
			touchString = dragWay.ToString() + "   " + range.ToString() + "\n" + touchString;
			touchLabel.text = touchString;	
		} else {
			int range = (int)dragRange;
			touchString = dragWay.ToString() + "   " + range.ToString() + "\n" + touchString;
			touchLabel.text = touchString;	
		}

		
	}

	/// <summary>
	/// Two seconds after a stage clear, the result flow starts as if the train had dropped.
	/// </summary>
	private void _updateStageClear()
	{
		if (_stageClearTime >= 2) {
			_isRunDropAction = true;
			_completeDropAction();
		}
		_stageClearTime += Time.deltaTime;
	}

	/// <summary>
	/// Bonus map frame. After the camera starts, left or right drags that getDragWay recognises
	/// with threshold 100 change lanes, and the bonus clock runs. Once it ends, the train is
	/// dropped one second later. Throughout, the train climbs a row every 0.1 s.
	/// </summary>
	private void _updateBonusTouchEvent()
	{
		if (_isStartCamera) {
			if( _bonusInfo.isBonusFinish ){
				
				
				if(_bonusInfo.bonusFinishTime >= 1){
					_runDropAction();
				}
				_bonusInfo.bonusFinishTime += Time.deltaTime;
			}else{
				if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
					
				}else{
					if (Input.GetMouseButtonDown(0)) {
						_startTouch[0] = Input.mousePosition;
						_isTouchBg[0] = true;
					}
					
					if (_isTouchBg [0]) {
						GameData.DRAG_WAY dragWay = GameData.getInstance().getDragWay(_startTouch[0],Input.mousePosition , 100);
						if (dragWay == GameData.DRAG_WAY.LEFT &&
						    _heroWay != GameData.HERO_WAY.LEFT) {
							_moveHeroBonusQuickly (GameData.HERO_WAY.LEFT);
							_isTouchBg [0] = false;
						}else if(dragWay == GameData.DRAG_WAY.RIGHT &&
						         _heroWay != GameData.HERO_WAY.RIGHT){
							_moveHeroBonusQuickly (GameData.HERO_WAY.RIGHT);
							_isTouchBg [0] = false;
						}
						
					}
					
					
					if (Input.GetMouseButtonUp(0)) {
						_isTouchBg [0] = false;
					}
				}

				_updateBonusTime();
				_bonusInfo.bonusTime += Time.deltaTime;
			}
		}
		
		if (_nowTime >= BONUS_MOVE_SPEED) {
			
			_moveHeroBonus();
		}
		
		
		_nowTime += Time.deltaTime;
	}

	/// <summary>
	/// Resume input for slide controls while the run is stopped by the tutorial, a revive or the
	/// end of a dash. A drag in the required way, as getDragWay reads it with threshold 100, steps
	/// the train, clears the dash or revive state, advances the tutorial, hides the hint and
	/// restarts the run.
	/// </summary>
	private void _updateSlideTouchEvent()
	{
		if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
			return;
		}
		

		if (_isShowTutorial ||
		    _isReviveTrain ||
		    _dashInfo.isOn) {

			
			if (Input.GetMouseButtonDown(0)) {
				_startTouch[0] = Input.mousePosition;
				_isTouchBg[0] = true;
			}
			
			if (_isTouchBg [0]) {
				GameData.DRAG_WAY dragWay = GameData.getInstance().getDragWay(_startTouch[0],Input.mousePosition , 100);
				bool isMove = false;
				if (dragWay == GameData.DRAG_WAY.UP &&
				    _reviveBlockWay == GameData.BLOCK_WAY.UP) {
					_moveHero(GameData.HERO_WAY.UP, 0,false);
					isMove = true;
				}else if(dragWay == GameData.DRAG_WAY.LEFT &&
				         _reviveBlockWay == GameData.BLOCK_WAY.LEFT){
					_moveHero(GameData.HERO_WAY.LEFT, 0,false);
					isMove = true;
				}else if(dragWay == GameData.DRAG_WAY.RIGHT &&
				         _reviveBlockWay == GameData.BLOCK_WAY.RIGHT){
					_moveHero(GameData.HERO_WAY.RIGHT, 0,false);
					isMove = true;
				}

				if(isMove){

					if(_dashInfo.isOn){
						_dashInfo.isOn = false;
					}else{
						_isReviveTrain = false;
					}

					if(_isShowTutorial){
						if(_tutorialSequence == 2){
							_tutorialSequence = 3;
						}else if(_tutorialSequence == 4){
							_tutorialSequence = 5;
						}else if(_tutorialSequence == 6){
							_showGameStart();
							_isShowTutorial = false;
						}
					}
					
					_reviveSlide.SetActive(false);
					
					setGameCameraMove (true);
					GameData.getInstance().isStartGame = true;
					_moveTurnTime = 0;
					
					_heroObj.GetComponent<HeroManager>().showTrainSpeedEffect( _getMoveTime() );
					_initTouch ();
				}
			}
			
			
			if (Input.GetMouseButtonUp(0)) {
				_isTouchBg [0] = false;
			}
		}
	}

	/// <summary>
	/// Automatic turn: at a corner it takes the next way; otherwise it turns off the straight,
	/// picking left or right at random when the next way is up, and up otherwise.
	/// </summary>
	private void _moveTouchHero()
	{
		GameData.HERO_WAY heroWay =  _getHeroWay(_blockWayList[_heroIndex + 1]);

		if (_blockList [_heroIndex].cornerType != null) {
			_moveHero(_getHeroWay(_blockWayList[_heroIndex + 1]), 0,false);
		} else {
			GameData.HERO_WAY way = GameData.HERO_WAY.UP;
			if(heroWay == GameData.HERO_WAY.UP ){
				int random = UnityEngine.Random.Range(0,2);
				
				if(random == 0){
					way = GameData.HERO_WAY.LEFT;
				}else{
					way = GameData.HERO_WAY.RIGHT;
				}
			}else{
				way = GameData.HERO_WAY.UP;		
			}

			_moveHero (way,0,false);
		}
	}

	/// <summary>
	/// Normal mode uses the shorter of the base step time and the gear step time; other modes use
	/// the base time.
	/// </summary>
	private float _getMoveTime()
	{
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.NORMAL) {
			if (_gearSpeed < _moveTime) {
				return _gearSpeed;
			}else{
				return _moveTime;
			}
		} else {
			return _moveTime;
		}
	}

	/// <summary>
	/// Slide turn. Once 30% of the step has passed, a swipe matching the turn after next, when that
	/// differs from the next way, takes both steps at once: with next UP and then LEFT, a LEFT
	/// swipe moves up and then left together. Earlier swipes take a single step.
	/// </summary>
	private void _moveSlideHero(GameData.HERO_WAY moveHeroWay)
	{
		if (_nowTime >= _getMoveTime() * 0.3f) {
			
			GameData.HERO_WAY nextWay = _getHeroWay (_blockWayList [_heroIndex + 2]);
			GameData.HERO_WAY wayNow = _getHeroWay (_blockWayList [_heroIndex + 1]);
			
			if (moveHeroWay != wayNow && moveHeroWay == nextWay) {
				_moveHero (wayNow, 0,false);
				_moveHero (nextWay, 0,false);
				_moveTurnTime = 0;
			} else {
				_moveTurnTime = 0;
				_moveHero (moveHeroWay, 0);
			}
		} else {
			_moveTurnTime = 0;
			_moveHero (moveHeroWay, 0,false);
		}
	}

	/// <summary>
	/// Button gate. It returns false while paused. Before the run is live, it forwards the press to
	/// _checkButtonTutorial for resuming and returns false. It also returns false during the guided
	/// tutorial or when enemyInfo.isFirst is set in turn-based PvP.
	/// </summary>
	private bool _isActiveButtonControl( GameData.HERO_WAY way)
	{
		if (GameData.getInstance().isPause) {
			return false;
		}

		if (!GameData.getInstance().isStartGame) {
			_checkButtonTutorial(way);
			return false;
		}

		if (_isShowTutorial || 
		    ( GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && 
		  	 GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE
		  	 && GPGSManager.getInstance().enemyInfo.isFirst ) ) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Button resume. It converts the relative press to an absolute way using the train's way into
	/// its block: left from up is LEFT, left from left is DOWN, left from right is UP, and up keeps
	/// the heading. It resumes only when the result equals _reviveBlockWay.
	/// </summary>
	private void _checkButtonTutorial(GameData.HERO_WAY way)
	{
		if (_isShowTutorial ||
		    _isReviveTrain ||
		    _dashInfo.isOn) {
			GameData.HERO_WAY beforeWay = _getHeroWay (_blockList [_heroIndex].blockWay);
			GameData.BLOCK_WAY nextBlockWay = GameData.BLOCK_WAY.UP;

			if(way == GameData.HERO_WAY.LEFT){
				if(beforeWay == GameData.HERO_WAY.UP){
					nextBlockWay = GameData.BLOCK_WAY.LEFT;
				}else if(beforeWay == GameData.HERO_WAY.LEFT){
					nextBlockWay = GameData.BLOCK_WAY.DOWN;
				}else if(beforeWay == GameData.HERO_WAY.RIGHT){
					nextBlockWay = GameData.BLOCK_WAY.UP;
				}
			}else if(way == GameData.HERO_WAY.RIGHT){
				if(beforeWay == GameData.HERO_WAY.UP){
					nextBlockWay = GameData.BLOCK_WAY.RIGHT;
				}else if(beforeWay == GameData.HERO_WAY.LEFT){
					nextBlockWay = GameData.BLOCK_WAY.UP;
				}else if(beforeWay == GameData.HERO_WAY.RIGHT){
					nextBlockWay = GameData.BLOCK_WAY.DOWN;
				}
			}else{
				if(beforeWay == GameData.HERO_WAY.UP){
					nextBlockWay = GameData.BLOCK_WAY.UP;
				}else if(beforeWay == GameData.HERO_WAY.LEFT){
					nextBlockWay = GameData.BLOCK_WAY.LEFT;
				}else if(beforeWay == GameData.HERO_WAY.RIGHT){
					nextBlockWay = GameData.BLOCK_WAY.RIGHT;
				}
			}

			if(nextBlockWay == _reviveBlockWay){
				_moveHeroButton(way);

				if(_dashInfo.isOn){
					_dashInfo.isOn = false;
				}else{
					_isReviveTrain = false;
				}

				if(_isShowTutorial){
					if(_tutorialSequence == 2){
						_tutorialSequence = 3;
					}else if(_tutorialSequence == 4){
						_tutorialSequence = 5;
					}else if(_tutorialSequence == 6){
						_showGameStart();
						_isShowTutorial = false;
					}
				}
				
				controlButtonLeftTouch.SetActive (false);
				controlButtonRightTouch.SetActive (false);
				controlButtonUpTouch.SetActive (false);
				setGameCameraMove (true);
				GameData.getInstance().isStartGame = true;
				_moveTurnTime = 0;
				
				_heroObj.GetComponent<HeroManager>().showTrainSpeedEffect( _getMoveTime() );
			}
		}


	}

	/// <summary>
	/// Button turn. It uses the same relative-to-absolute conversion, then the same rule as
	/// _moveSlideHero for taking two steps when the press matches the turn after next. DOWN matches
	/// none of the ways compareWay accepts, so unless it meets a spur end it drops the train.
	/// </summary>
	private void _moveHeroButton(GameData.HERO_WAY way)
	{
		GameData.HERO_WAY beforeWay = _getHeroWay (_blockList [_heroIndex].blockWay);

		if (way == GameData.HERO_WAY.LEFT) {
			GameData.HERO_WAY nextWay = _getHeroWay (_blockWayList [_heroIndex + 2]);
			GameData.HERO_WAY nowWay = _getHeroWay (_blockWayList [_heroIndex + 1]);
			GameData.HERO_WAY? currentWay = GameData.HERO_WAY.UP;
			if( beforeWay == GameData.HERO_WAY.UP ){
				currentWay = GameData.HERO_WAY.LEFT;
			}else if( beforeWay == GameData.HERO_WAY.LEFT ){
				currentWay = GameData.HERO_WAY.DOWN;
			}else if( beforeWay == GameData.HERO_WAY.RIGHT ){
				currentWay = GameData.HERO_WAY.UP;
			}

			if (_nowTime >= _getMoveTime() * 0.3f) {
				if (currentWay != nowWay || currentWay == null) {
					if (currentWay == nextWay && currentWay != null) {
						_moveHero (nowWay, 0,false);
						_moveHero (nextWay, 0,false);
						_moveTurnTime = 0;
					} else {
						_moveTurnTime = 0;
						_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
					}
				} else {
					_moveTurnTime = 0;
					_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
				}
			} else {
				_moveTurnTime = 0;
				_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
			}
		} else if(way == GameData.HERO_WAY.RIGHT){
			GameData.HERO_WAY nextWay = _getHeroWay (_blockWayList [_heroIndex + 2]);
			GameData.HERO_WAY nowWay = _getHeroWay (_blockWayList [_heroIndex + 1]);
			GameData.HERO_WAY? currentWay = GameData.HERO_WAY.UP;
			if( beforeWay == GameData.HERO_WAY.UP ){
				currentWay = GameData.HERO_WAY.RIGHT;
			}else if( beforeWay == GameData.HERO_WAY.LEFT ){
				currentWay = GameData.HERO_WAY.UP;
			}else if( beforeWay == GameData.HERO_WAY.RIGHT ){
				currentWay = GameData.HERO_WAY.DOWN;
			}
			
			if (_nowTime >= _getMoveTime() * 0.3f) {
				if (currentWay != nowWay || currentWay == null) {
					if (currentWay == nextWay && currentWay != null) {
						_moveHero (nowWay, 0,false);
						_moveHero (nextWay, 0,false);
						_moveTurnTime = 0;
					} else {
						_moveTurnTime = 0;
						_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
					}
				} else {
					_moveTurnTime = 0;
					_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
				}
			} else {
				_moveTurnTime = 0;
				_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
			}
		}else{
			GameData.HERO_WAY nextWay = _getHeroWay (_blockWayList [_heroIndex + 2]);
			GameData.HERO_WAY nowWay = _getHeroWay (_blockWayList [_heroIndex + 1]);
			GameData.HERO_WAY? currentWay = GameData.HERO_WAY.UP;
			if( beforeWay == GameData.HERO_WAY.UP ){
				currentWay = GameData.HERO_WAY.UP;
			}else if( beforeWay == GameData.HERO_WAY.LEFT ){
				currentWay = GameData.HERO_WAY.LEFT;
			}else if( beforeWay == GameData.HERO_WAY.RIGHT ){
				currentWay = GameData.HERO_WAY.RIGHT;
			}
			
			if (_nowTime >= _getMoveTime() * 0.3f) {
				if (currentWay != nowWay || currentWay == null) {
					if (currentWay == nextWay && currentWay != null) {
						_moveHero (nowWay, 0,false);
						_moveHero (nextWay, 0,false);
						_moveTurnTime = 0;
					} else {
						_moveTurnTime = 0;
						_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
					}
				} else {
					_moveTurnTime = 0;
					_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
				}
			} else {
				_moveTurnTime = 0;
				_moveHero ((GameData.HERO_WAY)currentWay, 0,false);
			}
		}
	}

	/// <summary>
	/// The up press only reaches _isActiveButtonControl, which lets it resume a stopped run through
	/// _checkButtonTutorial.
	/// </summary>
	public void onUpButton()
	{

		if (!_isActiveButtonControl (GameData.HERO_WAY.UP)){
			return;		
		}
	}

	/// <summary>
	/// Left press: changes lane on the bonus map; otherwise it makes a relative turn once the
	/// camera runs, outside a stage clear or a dash.
	/// </summary>
	public void onLeftButton()
	{

		if (!_isActiveButtonControl (GameData.HERO_WAY.LEFT)){
			return;		
		}

		if (_bonusInfo.isActive) {
			_moveHeroBonusQuickly (GameData.HERO_WAY.LEFT);
			return;
		}
		
		if (_isStartCamera && !_isStageClear && !_dashInfo.isOn) {
			_moveHeroButton(GameData.HERO_WAY.LEFT);
		}
	}

	public void onRightButton()
	{
		if (!_isActiveButtonControl (GameData.HERO_WAY.RIGHT)){
			return;		
		}

		if (_bonusInfo.isActive) {
			_moveHeroBonusQuickly (GameData.HERO_WAY.RIGHT);
			return;
		}

		if (_isStartCamera && !_isStageClear && !_dashInfo.isOn) {
			_moveHeroButton(GameData.HERO_WAY.RIGHT);
		}
	}

	/// <summary>
	/// Takes an immediate step without changing the heading.
	/// </summary>
	public void onSelectGoButton()
	{
		_moveHero (false, false);
	}

	/// <summary>
	/// Forced turn with the dash flag: at a corner it follows the next way; otherwise a sideways
	/// next way gets UP and an upward one gets LEFT or RIGHT at random.
	/// </summary>
	public void onSelectTurnButton()
	{
		
		if (_blockList [_heroIndex].cornerType != null) {
			_moveHero(_getHeroWay(_blockWayList[_heroIndex + 1]), 0,true);
		} else {
			GameData.BLOCK_WAY blockWay = _blockWayList[_heroIndex + 1];
			if( blockWay == GameData.BLOCK_WAY.LEFT || blockWay == GameData.BLOCK_WAY.RIGHT ) {
				_moveHero(GameData.HERO_WAY.UP, 0,true);
			}else{
				if( UnityEngine.Random.Range(0 , 2) == 0 ) {
					_moveHero(GameData.HERO_WAY.RIGHT, 0,true);
				} else {
					_moveHero(GameData.HERO_WAY.LEFT, 0,true);
				}
			}
		}
		
	}

	/// <summary>
	/// Multi-touch slide control. A finger's start is stored on Began; once it has moved 35 pixels,
	/// the angle in degrees picks the turn: above 45 up to 135 is up, above 135 up to 225 is left,
	/// and 45 or less or above 315 is right. Downward swipes do nothing. Each finger gives one turn
	/// per touch.
	/// </summary>
	private void _updateTouchEvent()
	{
	
		if (_isShowTutorial || 
		    ( GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && 
		 	GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE
		 	&& GPGSManager.getInstance().enemyInfo.isFirst ) ) {
			return;
		}
		int touchCount = Input.touchCount;
		
		for (int i = 0; i < touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			int touchId = touch.fingerId;
			
			if (touch.phase == TouchPhase.Began) {
				
				_touchInfoList[touchId].startPosition = touch.position;
				_touchInfoList[touchId].isUse = true;
			}
			
			if (touch.phase == TouchPhase.Moved) {
				if (_touchInfoList[touchId].isUse) {
					
					bool isMove = false;
					
					Vector3 startPosition = _touchInfoList[touchId].startPosition;
					Vector3 endPosition = touch.position;
					int limitDrag = 35;
					double dragRange = Math.Sqrt( Math.Pow((endPosition.x - startPosition.x),2) + Math.Pow((endPosition.y - startPosition.y),2) );
					if( dragRange >= limitDrag ) {
						// For example, a drag of (-40, +10) pixels is about 41 pixels long, and
						// atan2 gives 166 degrees, a LEFT swipe.
						double tangeValue = Math.Round( Math.Atan2 (endPosition.y - startPosition.y, endPosition.x - startPosition.x)*180 / Math.PI );
						if (tangeValue < 0) {
							tangeValue += 360;
						}
						// Up swipes are ignored while heading up, and sideways swipes while
						// heading sideways.
						if( tangeValue <= 135 && tangeValue > 45 ) {
							if( _heroWay != GameData.HERO_WAY.UP) {
								_moveTurnTime  = 0;
								isMove = true;
								_moveSlideHero(GameData.HERO_WAY.UP);
							}
						} else if( tangeValue > 135 && tangeValue <= 225 ) {
							if( _heroWay != GameData.HERO_WAY.LEFT && _heroWay != GameData.HERO_WAY.RIGHT) {
								_moveTurnTime  = 0;
								isMove = true;
								_moveSlideHero(GameData.HERO_WAY.LEFT);
							}
						} else if( tangeValue <= 45 || tangeValue > 315) {
							if( _heroWay != GameData.HERO_WAY.RIGHT && _heroWay != GameData.HERO_WAY.LEFT ) {
								_moveTurnTime  = 0;
								isMove = true;
								_moveSlideHero(GameData.HERO_WAY.RIGHT);
							}
						}
					}
					
					if (isMove) {

						_touchInfoList[touchId].isUse = false;
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Clears all five finger slots, so a touch held across a stop cannot trigger a turn.
	/// </summary>
	private void _initTouch()
	{
		_touchInfoList [0].isUse = false;
		_touchInfoList [1].isUse = false;
		_touchInfoList [2].isUse = false;
		_touchInfoList [3].isUse = false;
		_touchInfoList [4].isUse = false;
	}

	/// <summary>
	/// Frame loop. The back key is checked first. While paused nothing else runs, and before the
	/// run is live only resume input is read. Bonus runs and dashes take over the frame, stage
	/// clears wait out their delay, and otherwise touch input is read. Then the automatic step
	/// fires when the timer passes the step time adjusted by _moveTurnTime.
	/// </summary>
	void Update()
	{

		if(Input.GetKeyDown(KeyCode.Escape)){
			_pressBackKey();
		}

		if( GameData.getInstance().isPause ){
			
			return;
		}
		
		if( !GameData.getInstance ().isStartGame ) {
			
			_updateSlideTouchEvent();
			
			return;
		}

		if (_bonusInfo.isActive) {
			_updateBonusTouchEvent ();
			return;
		}

		if (_dashInfo.isOn) {
			_runDash ();	
			return;
		}

		if( _isStageClear ){
			_updateStageClear();
		}else if( _isStartCamera ){
			
			
			if (GameData.getInstance ().playData.controlType == GameData.CONTROL_TYPE.SLIDE) {
				_updateTouchEvent ();
			}
		}

		// Turn-based PvP with enemyInfo.isFirst: the train steers itself along the track,
		// following corners and the next way, and the turn adjustment is subtracted rather than
		// added.
		if (GameData.getInstance ().selectedMode == GameData.MODE_ID.REALTIME && 
			GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE
			&& GPGSManager.getInstance().enemyInfo.isFirst ) {
			if (_nowTime >= _getMoveTime() - _moveTurnTime && !_isRunDropAction) {
				_moveTurnTime = 0;
				if (_blockList [_heroIndex].cornerType != null) {
					_moveHero (_getHeroWay (_blockWayList [_heroIndex + 1]), 0,false);
				} else {
					_heroWay = _getHeroWay (_blockWayList [_heroIndex + 1]);
					
					_moveHero (false, false);
				}
			}
		} else {


			if (_nowTime >= _getMoveTime() + _moveTurnTime && !_isRunDropAction) {
				_moveTurnTime = 0;

				_moveHero (false, false);
			}
		}
			
		_nowTime += Time.deltaTime;

	}

	/// <summary>
	/// Shows the share popup with the captured texture, and passes _showResult to it so it can lead
	/// to the result menu.
	/// </summary>
	public void openSharePopup(Texture2D texture)
	{
		sharePopupUI.SetActive(true);
		sharePopupUI.GetComponent<SharePopupManager>().initSharePopup(texture , _scoreData.score, _showResult);
	}

	public void shareImage()
	{
		if (!isProcessing) {
			GameData.TRAIN_ID collectionTrain = GameData.getInstance().selectedTrain;
			StartCoroutine(ShareScreenshot());
		}
	}
	
	
	
	/// <summary>
	/// Captures a centred square of the screen after the frame finishes rendering, which ReadPixels
	/// requires. The height is set to the width, so on a 1080 x 1920 screen the 1080 x 1080 square
	/// starts 420 pixels up. The camera zoom is then reset, and the share layout is swapped back
	/// for the top UI.
	/// </summary>
	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		
		yield return new WaitForEndOfFrame ();
		
		float width = Screen.width;
		float height = Screen.height;
		height *= width / height;
		
		int startPosY = (int)(Screen.height - height);
		
		Texture2D screenTexture = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);
		screenTexture.ReadPixels(new Rect( 0 , (int)(startPosY * 0.5) , width, height), 0, 0);
		screenTexture.Apply();
		
		gameCamera.GetComponent<tk2dCamera>().ZoomFactor = 1;
		
		
		openSharePopup (screenTexture);
		
		gameTopUI.SetActive (true);
		gameShareUI.SetActive (false);
		isProcessing = false;
	}

	/// <summary>
	/// Bonus rows are destroyed outright rather than pooled.
	/// </summary>
	private void _removeBonusBlockObjectList()
	{
		for (int i = 0; i < _bonusBlockList.Count; ++i) {
			for(int j = 0 ; j < _bonusBlockList[i].objList.Count ; j ++){
				Destroy(_bonusBlockList[i].objList[j]);
			}
		}
		_bonusBlockList.Clear ();
	}
	
	/// <summary>
	/// With pooling, rails are returned through resetObjectList; otherwise each live block is
	/// destroyed. The list is cleared in both cases.
	/// </summary>
	private void _removeBlockObjectList()
	{
		if (_isUseMemoryPool) {
			ObjectPoolManager.getInstance().resetObjectList(ObjectPoolManager.OBJECT_TYPE.RAIL);
			_blockList.Clear();
		} else {
			for (int i = 0; i < _blockList.Count; ++i) {
				if( _blockList[i].obj != null ){
					Destroy(_blockList [i].obj);
				}
			}
			_blockList.Clear ();
		}
	}

	private void _removeTrainDustObjectList()
	{
		for (int i = 0; i < _trainDustList.Count; ++i) {
			_trainDustList[i].GetComponent<TrainDustManager>().stopAnimation();
		}
	}

	private void _removeTrainEffectObjectList()
	{
		for (int i = 0; i < _trainEffectList.Count; ++i) {
			_trainEffectList[i].GetComponent<TrainEffectManager>().stopEffectAnimation();
		}
	}

	/// <summary>
	/// With pooling, only the spur list is cleared; its objects came from the rail pool.
	/// </summary>
	private void _removeTrapBlockObjectList()
	{
		if (_isUseMemoryPool) {
			_trapBlockList.Clear ();
		} else {
			for (int i = 0; i < _trapBlockList.Count; ++i) {
				if( _trapBlockList[i].obj != null ){
					Destroy(_trapBlockList [i].obj);
				}
			}
			_trapBlockList.Clear ();
		}
	}

	/// <summary>
	/// Tails are removed from the train's observers before they are destroyed.
	/// </summary>
	private void _removeTrainTailObjectList()
	{
		for (int i = 0; i < _zombieList.Count; ++i) {
			_heroObj.GetComponent<HeroManager> ().removeObserver(_zombieList[i].obj.GetComponent<ZombieManager>());
			Destroy( _zombieList[i].obj );
		}
		_zombieList.Clear ();
	}

	private void _removeBonusCoinObjectList()
	{
		for (int i = 0; i < _bonusCoinList.Count; ++i) {
			if( _bonusCoinList[i].obj != null ){
				Destroy(_bonusCoinList [i].obj);
			}
		}
		_bonusCoinList.Clear ();
	}

	private void _removeCoinObjectList()
	{
		if (_isUseMemoryPool) {
			ObjectPoolManager.getInstance().resetObjectList(ObjectPoolManager.OBJECT_TYPE.COIN);
			_coinList.Clear();
		} else {
			for (int i = 0; i < _coinList.Count; ++i) {
				if( _coinList[i].obj != null ){
					Destroy(_coinList [i].obj);
				}
			}
			_coinList.Clear ();
		}
	}

	private void _removePvpTicketObjectList()
	{
		if (_isUseMemoryPool) {
			ObjectPoolManager.getInstance().resetObjectList(ObjectPoolManager.OBJECT_TYPE.PVP_TICKET);
			_pvpTicketList.Clear();
		} else {
			for (int i = 0; i < _pvpTicketList.Count; ++i) {
				if( _pvpTicketList[i].obj != null ){
					Destroy(_pvpTicketList [i].obj);
				}
			}
			_pvpTicketList.Clear ();
		}
	}

	/// <summary>
	/// Clears the board after a run, keeping the train object hidden for reuse.
	/// </summary>
	public void removeGameObject()
	{
		stationPanel.SetActive (false);
		startLine.SetActive (false);
		_removeBlockObjectList ();
		_removeTrapBlockObjectList ();
		_removeCoinObjectList ();
		_removePvpTicketObjectList ();
		_removeTrainTailObjectList ();
		_removeTrainDustObjectList ();
		_removeTrainEffectObjectList ();
		_removeTrainObject ();
		initGameCamera ();
	}

	public void destoryObject(GameObject obj)
	{
		Destroy(obj);
	}

	private void _removeTrainObject()
	{
		if (_heroObj != null) {
			_heroObj.SetActive(false);
		}		
	}

	/// <summary>
	/// Full reset before a run, including the way list, which _initGame then seeds again.
	/// </summary>
	private void _removeAllObjectList()
	{
		_blockWayList.Clear ();
		_removeBlockObjectList ();
		_removeBonusBlockObjectList ();
		_removeTrapBlockObjectList ();
		_removeCoinObjectList ();
		_removePvpTicketObjectList ();
		_removeBonusCoinObjectList ();
		_removeTrainTailObjectList ();
		_removeTrainDustObjectList ();
		_removeTrainEffectObjectList ();
	}



	/// <summary>
	/// Spawn gap counter: nowCount counts blocks since the last spawn, and createCount is the
	/// random gap to the next one.
	/// </summary>
	public class CreateObjectInfo
	{
		private int _nowCount;
		private int _createCount;
		private int _startIndex;
		
		public CreateObjectInfo()
		{
			_createCount = 0;
			_startIndex = 5;
			_nowCount = 0;
		}
		
		public int nowCount{
			get{return _nowCount;}
			set{_nowCount = value;}
		}
		
		public int createCount{
			get{return _createCount;}
			set{_createCount = value;}
		}
		
		public int startIndex{
			get{return _startIndex;}
			set{_startIndex = value;}	
		}
	}

	/// <summary>
	/// isOn is set while the train is on a spur and makes compareWay reject the next step.
	/// isUpLeftOn and isUpRightOn mark a newly placed spur so that _combineBlock adjusts the next
	/// segment type, and _combineBlock then clears them.
	/// </summary>
	public struct TrapInfo {

		public bool isOn;

		public bool isUpLeftOn;
		public bool isUpRightOn;

		public bool isLeftUpOn;
		public bool isRightUpOn;

		public void initTrapInfo()
		{
			isOn = false;
			isUpLeftOn = false;
			isUpRightOn = false;
			isLeftUpOn = false;
			isRightUpOn = false;
		}
	}


	/// <summary>
	/// Dash state. The run dashes while isOn is set, stepping every maxSpeed seconds (0.03) until
	/// the score reaches maxCount. nowSpeed accumulates time since the last dash step, and
	/// isActiveButton tracks whether the dash button is on screen.
	/// </summary>
	public class DashInfo
	{
		public bool isOn;
		public int maxCount;
		public int nowCount;
		public float nowSpeed;
		public float maxSpeed;
		public GameData.DASH_TYPE dashType;
		public bool isActiveButton;

		public DashInfo()
		{
			initDashInfo();
		}

		public void initDashInfo()
		{
			isOn = false;
			maxCount = 150;
			nowCount = 0;
			nowSpeed = 0f;
			maxSpeed = 0.03f;
			dashType = GameData.DASH_TYPE.NORMAL;
		}
	}
	
	/// <summary>
	/// Blocks since the last PvP ticket, and the gap to the next one.
	/// </summary>
	public class CreatePvpTicketInfo
	{
		public int nowIndex;
		public int maxIndex;
		
		public CreatePvpTicketInfo()
		{
			nowIndex = 0;
			maxIndex = 0;
		}
	}

	/// <summary>
	/// A bonus row: its grid position and its three lane rails, from left to right.
	/// </summary>
	public class BonusBlockInfo
	{
		public int posX;
		public int posY;
		public List<GameObject> objList;
		
		public BonusBlockInfo(int _posX , int _posY , List<GameObject> _objList)
		{
			posX = _posX;
			posY = _posY;
			objList = _objList;
		}
	}


	/// <summary>
	/// One track block. blockWay is the way the train enters it, cornerType is set when the track
	/// leaves in a different way, railWay selects its sprite, obj is null once released, and
	/// isStageComplete marks the finish block.
	/// </summary>
	public class BlockInfo
	{
		public int posX;
		public int posY;
		public GameObject obj;
		public GameData.BLOCK_WAY blockWay;
		public GameData.CORNER_TYPE? cornerType;
		public GameData.RAIL_WAY railWay;
		public bool isStageComplete;

		public BlockInfo(int _posX , int _posY , GameObject _obj , GameData.BLOCK_WAY _blockWay ,GameData.CORNER_TYPE? _cornerType , GameData.RAIL_WAY _railWay )
		{
			posX = _posX;
			posY = _posY;
			obj = _obj;
			blockWay = _blockWay;
			cornerType = _cornerType;
			railWay = _railWay;
			isStageComplete = false;
		}
		
	}

	public class BgTileInfo
	{
		public int posX;
		public int posY;
		public GameObject obj;

		public BgTileInfo(int _posX , int _posY , GameObject _obj )
		{
			posX = _posX;
			posY = _posY;
			obj = _obj;
		}

	}

	/// <summary>
	/// Zombie on the track and the block index it occupies; collected tails advance this index as
	/// they follow the train.
	/// </summary>
	public class ZombieInfo
	{
		public GameObject obj;
		public int index;

		public bool isInfection;
		public bool isArrive;
		
		public ZombieInfo( int _index ,  GameObject _obj )
		{
			index = _index;
			obj = _obj;
			isInfection = false;
			isArrive = false;
		}
	}

	/// <summary>
	/// Bonus coin by lane and row. count is its value and is zeroed when the coin is collected.
	/// </summary>
	public class BonusCoinInfo
	{
		public GameObject obj;
		public int posX;
		public int posY;
		public int count;


		public BonusCoinInfo( int _posX , int _posY , GameObject _obj , int _count)
		{
			posX = _posX;
			posY = _posY;
			obj = _obj;
			count = _count;
		}
	}
	
	/// <summary>
	/// Coin keyed by block index, with its value of 1 or 5.
	/// </summary>
	public class CoinInfo
	{
		public GameObject obj;
		public int index;
		public int count;
		
		public CoinInfo( int _index , GameObject _obj , int _count)
		{
			index = _index;
			obj = _obj;
			count = _count;
		}
	}

	public class PvpTicketInfo
	{
		public GameObject obj;
		public int index;
		
		public PvpTicketInfo( int _index , GameObject _obj )
		{
			index = _index;
			obj = _obj;
		}
	}

	public class BgCellInfo
	{
		public GameObject obj;
		public int posX;
		public int posY;
		
		public BgCellInfo( GameObject _obj , int _posX , int _posY )
		{
			obj = _obj;
			posX = _posX;
			posY = _posY;
		}
	}

	public class PosInfo
	{
		public int posX;
		public int posY;
		
		public PosInfo(int _posX , int _posY)
		{
			posX = _posX;
			posY = _posY;
		}
		
	}
	
	public class BgObject
	{
		private GameObject _obj;
		private int _startPosX;
		private int _startPosY;
		
		private List<PosInfo> _positionList = new List<PosInfo>();
		
		public BgObject( int startPosX , int startPosY )
		{
			_startPosX = startPosX;
			_startPosY = startPosY;
		}
		
		public GameObject obj{
			get{return _obj;}
		}
		
		public int startPosX{
			get{return _startPosX;}
		}
		
		public int startPosY{
			get{return _startPosY;}
		}
		
		public List<PosInfo> positionList{
			get{return _positionList;}
			set{_positionList = value;}
		}	
	}

	public struct BgObjectInfo
	{
		public int posX;
		public int posY;
		public int rangeX;
		public int rangeY;
		public string fileName;
		
		public BgObjectInfo( int _rangeX , int _rangeY , string _fileName ){
			posX = 0;
			posY = 0;
			rangeX = _rangeX;
			rangeY = _rangeY;
			fileName = _fileName;
		}
	}

	/// <summary>
	/// Current sorting orders for the next block, block object and background tile.
	/// </summary>
	public struct LayerInfo {
		public int block;
		public int blockObject;
		public int bgTile;
	}

	public enum MAIN_OBJECT
	{
		HERO
		, COMBO
		, REVIVE_EFFECT
		, REVIVE_SLIDE
		, WEATHER
		, MISS
	}
}
