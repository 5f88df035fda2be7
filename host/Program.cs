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

public static class Program
{
	private const float FRAME = 1f / 60f;
	private static readonly Regex _panelName = new Regex("(?i)popup|panel|UI$");

	public static int Main(string[] args)
	{
		Engine.onShow = show;
		Engine.onShown = (go, shown) => {
			if ((Engine.isSceneObject(go) || go.name.EndsWith("(Clone)")) && _panelName.IsMatch(go.name)) Console.WriteLine((shown ? "[shown] " : "[hidden] ") + go.name);
		};
		Engine.onDevice = call => Console.WriteLine("[device] " + call);
		Engine.onError = e => Console.WriteLine("Exception: " + e);
		if (Environment.GetEnvironmentVariable("INFINITE_TRAIN_DEBUG") != null) Engine.onLog = text => Console.WriteLine("[log] " + text);
		Engine.onAdded = wire;

		createScene();
		Engine.step(FRAME);
		Engine.sendMessage("NativeConnect", "StartGame", uuid());

		// Typed at a terminal, the game runs in real time while the player types. Piped in, each command
		// is run in turn, a frame after each, and `wait` runs its frames at once: the same input gives the
		// same run (with INFINITE_TRAIN_SEED).
		_realTime = !Console.IsInputRedirected;
		Queue<string> commands = new Queue<string>();
		if (_realTime) {
			Thread reader = new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null) lock (commands) commands.Enqueue(line);
				lock (commands) commands.Enqueue(null);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		while (!Engine.quitRequested) {
			string command = null;
			bool any = true;
			if (_realTime) {
				lock (commands) {
					any = commands.Count > 0;
					if (any) command = commands.Dequeue();
				}
			} else {
				command = Console.In.ReadLine();
			}
			if (any && command == null) break;
			// Piped in, a frame follows each input; `wait` has run its own.
			if (any && !run(command.Trim()) && !_realTime) continue;
			frame();
		}
		Console.WriteLine("[quit]");
		return 0;
	}

	private static readonly Dictionary<string, string> _shownStem = new Dictionary<string, string>();

	// A label's text, each time; a clip played, and a sprite of the scene's own objects, when it turns to
	// another picture (frames of one animation, which differ only in their last number, count as one).
	private static void show(Component c, string text)
	{
		if (c is UILabel) {
			Console.WriteLine(c.name + ": " + text);
			return;
		}
		if (!(c is tk2dSpriteAnimator) && !Engine.isSceneObject(c.gameObject)) return;
		string stem = Regex.Replace(text, "[0-9]+$", "");
		string key = c.name + "/" + c.GetType().Name;
		string last;
		if (_shownStem.TryGetValue(key, out last) && last == stem) return;
		_shownStem[key] = stem;
		Console.WriteLine(c.name + " [" + c.GetType().Name + "]: " + text);
	}

	private static readonly HashSet<string> _cornersShown = new HashSet<string>();

	// The rail as a player sees it ahead: a corner piece one block from the train, and the way it turns;
	// a broken link piece (a trap beside the rail: the train falls if it turns onto it).
	private static void showCorner()
	{
		MonoBehaviour hero = Engine.findHandler("HeroManager");
		if (hero == null || !hero.isActiveAndEnabled) return;
		foreach (tk2dSprite rail in Engine.findAll<tk2dSprite>()) {
			Match corner = Regex.Match(rail.spriteName, "^rail_[a-z]+_(link_)?(lu|ru|ul|ur)$");
			if (!corner.Success || !rail.gameObject.activeInHierarchy) continue;
			Vector3 at = rail.transform.localPosition;
			if (Vector3.Distance(at, hero.transform.localPosition) > 1.3f * GameData.BLOCK_WIDTH) continue;
			if (!_cornersShown.Add(rail.spriteName + at)) continue;
			// lu: from going left to going up, a right turn; ru: a left turn; ul: left; ur: right.
			string piece = corner.Groups[2].Value;
			string way = piece.EndsWith("u") ? "up" : piece.EndsWith("l") ? "left" : "right";
			string turn = piece == "lu" || piece == "ur" ? "right" : "left";
			if (corner.Groups[1].Success) Console.WriteLine("[rail] broken link ahead: " + way + " (do not turn)");
			else Console.WriteLine("[rail] corner ahead: " + way + " (turn " + turn + ")");
		}
	}

	// The scene's root objects that the game reaches other than through an inspector field.
	public static void createScene()
	{
		new GameObject("Camera").AddComponent<UICamera>();
		GameObject main = new GameObject("MainGame");
		main.AddComponent<AudioSource>();
		MainGame game = main.AddComponent<MainGame>();
		// Objects the scene gives two scripts under one name: the main menu's train panel and title.
		MainUIManager menu = game.mainPanel.GetComponent<MainUIManager>();
		UnityEngine.Object.Destroy(menu.mainTrainPanel);
		menu.mainTrainPanel = game.mainTrainPanel;
		UnityEngine.Object.Destroy(menu.mainTitle);
		menu.mainTitle = game.mainTitle.gameObject;
		// The main screen's rail: MainTrainManager.updateRailList names one sprite for each of its 10 pieces.
		List<GameObject> rails = game.mainTrainPanel.GetComponent<MainTrainManager>().mainBlockList;
		for (int i = 0; i < 10; i++) rails.Add(Placeholders.blank("rail", game.mainTrainPanel));
		// The gear lever's gauge: a piece and its lit one for each gear of the train with the most (5).
		SpeedLeverManager lever = game.speedPanel.GetComponent<SpeedLeverManager>();
		for (int i = 0; i < 5; i++) {
			lever.speedGearList.Add(Placeholders.blank("speedGear", game.speedPanel));
			lever.speedGearOnList.Add(Placeholders.blank("speedGearOn", game.speedPanel));
		}
		game.GPGSProcess.SetActive(false);
		game.GPGSProcess.AddComponent<GPGSProcess>();
		new GameObject("NativeConnect").AddComponent<NativeConnect>();
	}

	// What the scene wires and no script does: tweens whose end calls a method of the popup.
	public static void wire(Component c)
	{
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
		showCorner();
		if (_realTime) Thread.Sleep((int)(FRAME * 1000));
	}

	// Runs one command; true when it was input that a frame must follow.
	private static bool run(string command)
	{
		if (command == "" || command.StartsWith("#")) return false;
		string[] words = command.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		Console.WriteLine("> " + command);
		switch (words[0]) {
		case "tap":
			tap(arg);
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse(arg, out key)) Input.pressKey(key);
			else Console.WriteLine("unknown key: " + arg);
			break;
		case "touch":
			string[] xy = arg.Split(' ');
			Vector2 at = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
			Input.setTouch(0, at, _touching ? TouchPhase.Moved : TouchPhase.Began);
			_touching = true;
			_lastTouch = at;
			break;
		case "release":
			Input.setTouch(0, _lastTouch, TouchPhase.Ended);
			_touching = false;
			break;
		case "type":
			if (TouchScreenKeyboard.current == null || TouchScreenKeyboard.current.done) Console.WriteLine("no keyboard is open");
			else TouchScreenKeyboard.current.type(arg);
			break;
		case "wait":
			int frames = (int)Math.Round(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / FRAME);
			for (int i = 0; i < frames && !Engine.quitRequested; i++) frame();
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
	// one where there are several.
	private static void tap(string target)
	{
		int dot = target.LastIndexOf('.');
		string className = dot > 0 ? target.Substring(0, dot) : target;
		string methodName = target.Substring(dot + 1);
		MonoBehaviour component = Engine.findHandler(className);
		if (component == null) {
			Console.WriteLine("no " + className + " in the scene");
			return;
		}
		MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
		if (method == null) {
			Console.WriteLine("no handler " + target);
			return;
		}
		try {
			method.Invoke(component, null);
		} catch (TargetInvocationException e) {
			Console.WriteLine("Exception: " + e.InnerException);
		}
	}
}
