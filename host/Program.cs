// The start: what Unity (loading the game's scene) and the Android activity do, and no more. It creates
// the scene's root objects, wires what the scene wires, sends the launch message, runs the frames in real
// time and reads the player's commands from standard input (see README). It prints what a player would
// see change: label texts, and popups and panels shown or hidden.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using StandIn;
using UnityEngine;

/// <summary>
/// Stands in for what Unity and the Android activity do at launch: it builds the scene's root
/// objects, wires what the scene wires, sends the launch message, runs the frames and turns the
/// player's commands into input.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame is a 60th of a second, so `wait 2` runs round(2 / 0.01667) = 120 frames, and a
	/// real-time frame sleeps (int)16.67 = 16 ms.
	/// </summary>
	private const float FRAME = 1f / 60f;
	/// <summary>
	/// (?i) covers every alternative, so "mainPanel", "PopupX" and "pvpResultUi" all match; "UI"
	/// counts only at the end of the name.
	/// </summary>
	private static readonly Regex _panelName = new Regex("(?i)popup|panel|UI$");

	public static int Main(string[] args)
	{
		// Hooked first, so the changes the launch itself makes are printed too.
		print();
		if (Environment.GetEnvironmentVariable("INFINITE_TRAIN_DEBUG") != null) Engine.onLog = text => Console.WriteLine("[log] " + text);
		// Set before createScene, which adds the popups that wire reaches.
		Engine.onAdded = wire;

		createScene();
		// One frame runs before the launch message, so the scene's scripts have started when
		// StartGame comes in.
		Engine.step(FRAME);
		Engine.sendMessage("NativeConnect", "StartGame", uuid());

		// Typed at a terminal (or with INFINITE_TRAIN_REALTIME set: two games playing each other), the game
		// runs in real time while the player types. Piped in, each command
		// is run in turn, a frame after each, and `wait` runs its frames at once: the same input gives the
		// same run (with INFINITE_TRAIN_SEED).
		_realTime = !Console.IsInputRedirected || Environment.GetEnvironmentVariable("INFINITE_TRAIN_REALTIME") != null;
		// Piped runs wait for network replies, so a run depends on the input alone.
		Engine.waitForNetwork = !_realTime;
		Queue<string> commands = new Queue<string>();
		if (_realTime) {
			Thread reader = new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null) lock (commands) commands.Enqueue(line);
				// A null after the last line marks the end of input, the same as ReadLine's null
				// in piped mode.
				lock (commands) commands.Enqueue(null);
			});
			// A background thread does not keep the process alive once the game quits.
			reader.IsBackground = true;
			reader.Start();
		}

		while (!Engine.quitRequested) {
			string command = null;
			// Piped, ReadLine blocks, so there is always an input; in real time a pass may find
			// none and only runs a frame.
			bool any = true;
			if (_realTime) {
				lock (commands) {
					any = commands.Count > 0;
					if (any) command = commands.Dequeue();
				}
			} else {
				command = Console.In.ReadLine();
			}
			// End of input ends the run even when the game has not asked to quit.
			if (any && command == null) break;
			// Piped in, a frame follows each input; `wait` has run its own.
			if (any && !run(command.Trim()) && !_realTime) continue;
			// In real time this runs on every pass, with or without a command.
			frame();
		}
		Console.WriteLine("[quit]");
		return 0;
	}

	// What a player would see change, printed: labels, clips and pictures, popups and panels shown or
	// hidden, the train's waits, and the calls that reach the device.
	public static void print()
	{
		Engine.onShow = show;
		Engine.onShown = (go, shown) => {
			// Only objects of the scene itself or clones of a prefab are reported, and only those
			// whose name reads as a popup or panel.
			if ((Engine.isSceneObject(go) || go.name.EndsWith("(Clone)")) && _panelName.IsMatch(go.name)) Console.WriteLine((shown ? "[shown] " : "[hidden] ") + go.name);
			// In button control, the button the waiting train shows (tutorial, revive, end of a dash).
			Match button = Regex.Match(go.name, "^controlButton(Left|Right|Up)Touch$");
			if (shown && button.Success) Console.WriteLine("[rail] waiting: tap MainGame.on" + button.Groups[1].Value + "Button");
		};
		Engine.onDevice = call => Console.WriteLine("[device] " + call);
		Engine.onError = e => Console.WriteLine("Exception: " + e);
	}

	private static readonly Dictionary<string, string> _shownStem = new Dictionary<string, string>();

	// A label's text, each time; a clip played, and a sprite of the scene's own objects, when it turns to
	// another picture (pictures that differ only in their numbers, frames of one animation, count as one).
	private static void show(Component c, string text)
	{
		if (c is UILabel) {
			Console.WriteLine(c.name + ": " + text);
			return;
		}
		if (c is TweenColor) {
			Console.WriteLine(c.name + " [TweenColor]: " + text);
			return;
		}
		// The way the train goes, as its picture faces: up, or left (mirrored: right).
		Match facing = Regex.Match(text, "^train_.+_(up|left)[0-9]*$");
		// The heading is read only from the train's own picture, not from other sprites that share
		// its naming.
		MonoBehaviour hero = facing.Success ? Engine.findHandler("HeroManager") : null;
		// A negative x scale mirrors the left-facing picture, so the train goes right.
		if (hero != null && hero.gameObject == c.gameObject) _heading = facing.Groups[1].Value == "up" ? "up" : c.transform.localScale.x < 0 ? "right" : "left";
		// Animator frames are always followed; other sprites only on objects of the scene itself.
		if (!(c is tk2dSpriteAnimator) && !Engine.isSceneObject(c.gameObject)) return;
		// Digits are dropped, so "coin3" and "coin12" share the stem "coin" and count as one
		// picture.
		string stem = Regex.Replace(text, "[0-9]+", "");
		// One entry per object name and component type, so two components on one object are
		// followed apart.
		string key = c.name + "/" + c.GetType().Name;
		string last;
		// The hint of a train that waits (tutorial, revive, end of a dash): the way, and the button for it,
		// each time, the same as the last one too.
		Match hint = Regex.Match(text, "^slide_(up|left|right)$");
		// A repeated stem is skipped, but a hint is printed each time, as the train may wait twice
		// in a row for the same way.
		if (!hint.Success && _shownStem.TryGetValue(key, out last) && last == stem) return;
		_shownStem[key] = stem;
		Console.WriteLine(c.name + " [" + c.GetType().Name + "]: " + text);
		if (hint.Success) Console.WriteLine("[rail] waiting: " + hint.Groups[1].Value + " (turn " + turnFor(hint.Groups[1].Value) + ")");
	}

	// The button that sends the train the given way from the way it goes.
	private static string turnFor(string way)
	{
		// Going up, the turn matches the way: "left" gives left. Going left, the answer is always
		// right, and going right always left, whatever the way.
		return (_heading == "up" ? way == "right" : _heading == "left") ? "right" : "left";
	}

	// The corners the train is on: each is hinted as the train comes onto it, each time it does.
	private static HashSet<string> _cornersShown = new HashSet<string>();
	/// <summary>
	/// Starts as "up" and changes only when show sees the train's picture.
	/// </summary>
	private static string _heading = "up";

	// The rail as a player sees it: the corner the train has come onto and the way it turns, or the
	// junction (a link piece beside a dead end) and the way that is not the dead end.
	private static void showCorner()
	{
		MonoBehaviour hero = Engine.findHandler("HeroManager");
		// With the train hidden or missing there is no rail to read, and the corners seen last
		// frame are kept.
		if (hero == null || !hero.isActiveAndEnabled) return;
		Vector3 heroAt = hero.transform.localPosition;
		List<tk2dSprite> rails = Engine.findAll<tk2dSprite>().FindAll(r => r.gameObject.activeInHierarchy && r.spriteName.StartsWith("rail_"));
		// The sets are swapped each frame: a corner stays silent while the train is on it and is
		// hinted again after it leaves and comes back.
		HashSet<string> shown = _cornersShown;
		_cornersShown = new HashSet<string>();
		foreach (tk2dSprite rail in rails) {
			Match piece = Regex.Match(rail.spriteName, "^rail_[a-z]+_(link_)?(lu|ru|ul|ur|lr)$");
			// A piece counts as under the train within 0.3 of a block width of it.
			if (!piece.Success || Vector3.Distance(rail.transform.localPosition, heroAt) > 0.3f * GameData.BLOCK_WIDTH) continue;
			// Name and position together, so two pieces of one shape at different places are
			// separate corners.
			string corner = rail.spriteName + rail.transform.localPosition;
			_cornersShown.Add(corner);
			if (shown.Contains(corner)) continue;
			// A corner's second letter is the way out: "lu" leads up.
			string way = letterWay(piece.Groups[2].Value[1]);
			if (piece.Groups[1].Success) {
				// A dead end belongs to the junction when it lies within 1.3 block widths; its
				// last letter is the way it closes.
				tk2dSprite end = rails.Find(r => Regex.IsMatch(r.spriteName, "_end_[ulr]$") && Vector3.Distance(r.transform.localPosition, rail.transform.localPosition) < 1.3f * GameData.BLOCK_WIDTH);
				// With no dead end found, dead is empty, matches neither letter, and the second
				// letter's way is kept.
				string dead = end == null ? "" : letterWay(end.spriteName[end.spriteName.Length - 1]);
				// The junction's two ways are its letters (lu: left and up); the train must take the other than the dead end.
				string first = letterWay(piece.Groups[2].Value[0]);
				// For "lu", a dead end "u" leaves "left" and a dead end "l" leaves "up".
				way = dead == first ? way : (dead == way ? first : way);
				// When the open way is the one the train already goes, no turn is needed.
				if (way == _heading) {
					Console.WriteLine("[rail] junction: straight on (dead end " + dead + ")");
					continue;
				}
				Console.Write("[rail] junction, dead end " + dead + ": ");
			} else {
				Console.Write("[rail] corner: ");
			}
			Console.WriteLine(way + " (turn " + turnFor(way) + ")");
		}
	}

	private static string letterWay(char letter)
	{
		return letter == 'u' ? "up" : letter == 'l' ? "left" : "right";
	}

	// The scene's root objects that the game reaches other than through an inspector field.
	public static void createScene()
	{
		// The camera comes first, before any script that looks for it.
		new GameObject("Camera").AddComponent<UICamera>();
		GameObject main = new GameObject("MainGame");
		main.AddComponent<AudioSource>();
		MainGame game = main.AddComponent<MainGame>();
		// Objects the scene gives two scripts under one name: the main menu's train panel and title.
		MainUIManager menu = game.mainPanel.GetComponent<MainUIManager>();
		// The menu's own copy is destroyed before the field is pointed at the game's, so menu and
		// game drive one object.
		UnityEngine.Object.Destroy(menu.mainTrainPanel);
		menu.mainTrainPanel = game.mainTrainPanel;
		UnityEngine.Object.Destroy(menu.mainTitle);
		menu.mainTitle = game.mainTitle.gameObject;
		// A popup that the scene places beside the main menu, not in it: the PvP result shows over the match.
		menu.pvpResultUI.transform.parent = null;
		// A script that the scene holds on an object the game only shows: the gem shop.
		game.gemShopUI.AddComponent<GemShopManager>();
		// The main screen's rail: MainTrainManager.updateRailList names one sprite for each of its 10 pieces.
		List<GameObject> rails = game.mainTrainPanel.GetComponent<MainTrainManager>().mainBlockList;
		// The count must stay equal to the pieces updateRailList names, or it reaches past the
		// list.
		for (int i = 0; i < 10; i++) rails.Add(Placeholders.blank("rail", game.mainTrainPanel));
		// The train screen's gear gauge (5 gears at most) and its tail cells, and the collection cell's
		// tails: one for each tail a train has at most in the game's data.
		int tails = 0;
		// The highest sequence among the tails; with no tail data there are no tail cells at all.
		foreach (GameData.TailInfo tail in GameData.getInstance().tailInfoDic.Values) tails = Math.Max(tails, tail.sequence);
		CharacterSelectManager trains = menu.characterSelectUI.GetComponent<CharacterSelectManager>();
		// Popups that the game shows and that are not named as popups start hidden, as the scene has them.
		foreach (GameObject popup in new[] { menu.collectionUI, game.reviewPanel, game.rewardPanel, game.rewardSlotUI, game.unlockPanel }) popup.SetActive(false);
		// The placeholders go on the prefab, so every cell made from it carries them.
		CollectionCellManager cell = menu.collectionUI.GetComponent<CollectionManager>().cellPrefab.GetComponent<CollectionCellManager>();
		for (int i = 0; i < 5; i++) trains.speedGearList.Add(Placeholders.blank("speedGear", menu.characterSelectUI));
		for (int i = 0; i < tails; i++) {
			CharacterSelectManager.TailObjectInfo trainTail = new CharacterSelectManager.TailObjectInfo();
			trainTail.obj = Placeholders.blank("tailCell", menu.characterSelectUI);
			trains.tailObjectList.Add(trainTail);
			CollectionCellManager.TailObject cellTail = new CollectionCellManager.TailObject();
			cellTail.obj = Placeholders.blank("tail", cell.gameObject);
			cell.tailObjList.Add(cellTail);
		}
		// The gear lever's gauge: a piece and its lit one for each gear of the train with the most (5).
		SpeedLeverManager lever = game.speedPanel.GetComponent<SpeedLeverManager>();
		for (int i = 0; i < 5; i++) {
			lever.speedGearList.Add(Placeholders.blank("speedGear", game.speedPanel));
			lever.speedGearOnList.Add(Placeholders.blank("speedGearOn", game.speedPanel));
		}
		// Inactive before the component is added: Unity holds an inactive object's Awake until it
		// is first activated.
		game.GPGSProcess.SetActive(false);
		game.GPGSProcess.AddComponent<GPGSProcess>();
		// Made last, as the object the launch message is sent to by name.
		new GameObject("NativeConnect").AddComponent<NativeConnect>();
	}

	// What the scene wires and no script does: tweens whose end calls a method of the popup.
	public static void wire(Component c)
	{
		// Called once for each component added, so each popup gets one callback. The background
		// must carry the tween that is named.
		if (c is TutorialPopupManager) {
			TutorialPopupManager t = (TutorialPopupManager)c;
			EventDelegate.Add(t.tutorialBg.GetComponent<TweenPosition>().onFinished, t.completeOpenTutorial);
		} else if (c is UnlockPopupManager) {
			UnlockPopupManager u = (UnlockPopupManager)c;
			EventDelegate.Add(u.unlockBg.GetComponent<TweenScale>().onFinished, u.completeOpenPopup);
		} else if (c is RewardPopupManager) {
			RewardPopupManager r = (RewardPopupManager)c;
			EventDelegate.Add(r.rewardBg.GetComponent<TweenScale>().onFinished, r.completeOpenPopup);
		} else if (c is EmoticonManager) {
			EmoticonManager e = (EmoticonManager)c;
			EventDelegate.Add(e.GetComponent<TweenScale>().onFinished, e.completeHideEmoticonAnimation);
		}
	}

	// The device's id, as the Android activity sends it; kept with the saved data.
	public static string uuid()
	{
		// With nothing saved, a new id is made and saved; later runs send the same one until the
		// saved data is cleared.
		string id = PlayerPrefs.GetString("host.uuid");
		if (id == "") {
			id = Guid.NewGuid().ToString();
			PlayerPrefs.SetString("host.uuid", id);
		}
		return id;
	}

	private static void frame()
	{
		Engine.step(FRAME);
		// After the step, so the corner check reads the positions of this frame.
		showCorner();
		if (_realTime) Thread.Sleep((int)(FRAME * 1000));
	}

	// Runs one command; true when it was input that a frame must follow.
	public static bool run(string command)
	{
		// Blank lines and lines starting with # are not echoed and get no frame.
		if (command == "" || command.StartsWith("#")) return false;
		// Split at the first space only: "tap A.b 3" gives "tap" and "A.b 3".
		string[] words = command.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		Console.WriteLine("> " + command);
		switch (words[0]) {
		case "tap":
			tap(arg);
			break;
		case "key":
			KeyCode key;
			// Enum.TryParse is case-sensitive and also accepts a number for the key.
			if (Enum.TryParse(arg, out key)) Input.pressKey(key);
			else Console.WriteLine("unknown key: " + arg);
			break;
		case "touch":
			string[] xy = arg.Split(' ');
			float x = 0, y = 0;
			if (xy.Length != 2 || !float.TryParse(xy[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(xy[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y)) {
				Console.WriteLine("touch X Y: two numbers");
				break;
			}
			Vector2 at = new Vector2(x, y);
			// The first touch begins and later ones move, until `release` ends it.
			Input.setTouch(0, at, _touching ? TouchPhase.Moved : TouchPhase.Began);
			_touching = true;
			_lastTouch = at;
			break;
		case "release":
			// Released where the last `touch` put it.
			Input.setTouch(0, _lastTouch, TouchPhase.Ended);
			_touching = false;
			break;
		case "type":
			if (TouchScreenKeyboard.current == null || TouchScreenKeyboard.current.done) Console.WriteLine("no keyboard is open");
			else TouchScreenKeyboard.current.type(arg);
			break;
		case "wait":
			// `wait 0.5` runs 30 frames, and stops early when the game asks to quit.
			int frames = (int)Math.Round(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / FRAME);
			for (int i = 0; i < frames && !Engine.quitRequested; i++) frame();
			// False, as wait has run its own frames.
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return false;
		}
		return true;
	}

	private static bool _realTime;
	private static bool _touching;
	private static Vector2 _lastTouch;

	// A button wired in the scene: the public handler on the live component of that class, the active
	// one where there are several, or the Nth active one (Class#N.method, in the order they were made);
	// a number after the handler is its int argument (Class.method N).
	private static void tap(string target)
	{
		// Matches "MainGame.onLeftButton", "Popup#2.onYes" and "Shop.buy -1"; the N counts from 1.
		Match words = Regex.Match(target, @"^(\w+)(?:#(\d+))?\.(\w+)(?: +(-?\d+))?$");
		if (!words.Success) {
			Console.WriteLine("tap Class.method, Class#N.method or Class.method ARG");
			return;
		}
		string className = words.Groups[1].Value;
		MonoBehaviour component = Engine.findHandler(className);
		if (words.Groups[2].Success) {
			List<MonoBehaviour> active = Engine.findAll<MonoBehaviour>().FindAll(mb => mb.GetType().Name == className && mb.isActiveAndEnabled);
			int place = int.Parse(words.Groups[2].Value);
			// A place outside 1 to the number of active ones finds nothing.
			component = place >= 1 && place <= active.Count ? active[place - 1] : null;
		}
		if (component == null) {
			Console.WriteLine("no " + className + (words.Groups[2].Success ? "#" + words.Groups[2].Value : "") + " in the scene");
			return;
		}
		object[] args = words.Groups[4].Success ? new object[] { int.Parse(words.Groups[4].Value) } : new object[0];
		// The exact parameter list is asked for: with no number only a parameterless handler is
		// found, with one only an int one.
		MethodInfo method = component.GetType().GetMethod(words.Groups[3].Value, BindingFlags.Instance | BindingFlags.Public, null, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(int) }, null);
		if (method == null) {
			Console.WriteLine("no handler " + target);
			return;
		}
		try {
			method.Invoke(component, args);
		} catch (TargetInvocationException e) {
			// A handler's exception is printed and the run goes on.
			Console.WriteLine("Exception: " + e.InnerException);
		}
	}
}
