// Part of the Unity stand-in: the player loop. Not a Unity type: the host (and a test) calls
// Engine.step to run one frame, and sets the hooks through which what a player would see is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<MonoBehaviour, string>> _invokes = new List<KeyValuePair<MonoBehaviour, string>>();
		private static readonly List<float> _invokeTimes = new List<float>();
		private static readonly Dictionary<Coroutine, float> _resumeAt = new Dictionary<Coroutine, float>();
		private static readonly List<string[]> _messages = new List<string[]>();
		private static readonly List<Action> _later = new List<Action>();

		// Exceptions thrown by the game's code inside a message, a coroutine or an Invoke: the engine
		// logs them and goes on, as Unity does.
		public static readonly List<Exception> errors = new List<Exception>();
		public static Action<Exception> onError = e => Console.Error.WriteLine("Exception: " + e);
		// Debug.Log and its kin.
		public static Action<string> onLog = text => { };
		// A GameObject shown or hidden with SetActive.
		public static Action<GameObject, bool> onShown = (go, shown) => { };
		// What the player sees changed: a label's text, a sprite's name, a clip played.
		public static Action<Component, string> onShow = (c, text) => { };
		// A component added to an object (the host wires the scene's callbacks here).
		public static Action<Component> onAdded = c => { };
		// A call the game makes to the device or a platform service (the Android and Google Play Games
		// stand-ins).
		public static Action<string> onDevice = text => { };
		// Frames counted, not timed (the host's piped-in sessions, tests): a coroutine that waits for a
		// WWW resumes on the frame after the answer has come, however long it took.
		public static bool waitForNetwork;
		// Application.Quit (the host ends on it).
		public static bool quitRequested;

		// Runs one frame of the given length: Start, Update, Invoke timers, coroutines, then destroys.
		public static void step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Action[] later;
			lock (_later) {
				later = _later.ToArray();
				_later.Clear();
			}
			foreach (Action a in later) {
				try { a(); } catch (Exception e) { error(e); }
			}
			foreach (string[] m in _messages.ToArray()) {
				_messages.Remove(m);
				GameObject target = GameObject.Find(m[0]);
				if (target != null) target.SendMessage(m[1], m[2]);
			}
			foreach (MonoBehaviour mb in Scene.behaviours.ToArray()) {
				if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) {
					mb.started = true;
					Scene.send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Scene.behaviours.ToArray()) {
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Scene.send(mb, "Update");
			}
			for (int i = 0; i < _invokes.Count; i++) {
				if (_invokeTimes[i] > Time.time) continue;
				KeyValuePair<MonoBehaviour, string> due = _invokes[i];
				_invokes.RemoveAt(i);
				_invokeTimes.RemoveAt(i);
				i--;
				if (!due.Key.destroyed) Scene.send(due.Key, due.Value);
			}
			resumeCoroutines(false);
			resumeCoroutines(true);
			Scene.destroyQueued();
			Input.endFrame();
		}

		// Runs frames of 1/60 s for the given time.
		public static void run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += 1f / 60f) step(1f / 60f);
		}

		// Empties the scene and the clock, as a new start of the game does (tests call it between cases).
		public static void reset()
		{
			foreach (GameObject go in Scene.objects.ToArray()) {
				if (go.transform.parent == null) Scene.destroyNow(go);
			}
			Scene.objects.Clear();
			Scene.behaviours.Clear();
			Scene.destroyQueue.Clear();
			_coroutines.Clear();
			_resumeAt.Clear();
			_invokes.Clear();
			_invokeTimes.Clear();
			_messages.Clear();
			lock (_later) _later.Clear();
			errors.Clear();
			Time.time = 0;
			quitRequested = false;
			Input.endFrame();
			PlayerPrefs.reload();
		}

		internal static object call(object target, MethodInfo m, params object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				error(e.InnerException);
				return null;
			}
		}

		internal static void error(Exception e)
		{
			errors.Add(e);
			onError(e);
		}

		// A service's callback, which comes back on the next frame as the service's own would.
		// (Any thread may hand one in.)
		public static void later(Action callback) { lock (_later) _later.Add(callback); }

		// UnitySendMessage: what the device answers reaches the named object on the next frame.
		public static void sendMessage(string objectName, string methodName, string value)
		{
			_messages.Add(new[] { objectName, methodName, value });
		}

		// An object of the scene (not a clone of a prefab, nor one the code made itself).
		public static bool isSceneObject(GameObject go) { return go.placeholder && !go.isClone; }

		// The behaviour of the named class that a button of the scene calls: the first live one that is
		// active and enabled, else the first live one (a button can call a script whose object is hidden).
		public static MonoBehaviour findHandler(string className)
		{
			MonoBehaviour hidden = null;
			foreach (MonoBehaviour mb in Scene.behaviours) {
				if (mb.GetType().Name != className || mb.destroyed) continue;
				if (mb.isActiveAndEnabled) return mb;
				if (hidden == null) hidden = mb;
			}
			return hidden;
		}

		// Every live behaviour of type T (the host reads the scene's sprites to show the rail).
		public static List<T> findAll<T>() where T : MonoBehaviour
		{
			List<T> found = new List<T>();
			foreach (MonoBehaviour mb in Scene.behaviours) {
				if (mb is T && !mb.destroyed) found.Add((T)mb);
			}
			return found;
		}

		internal static void shown(GameObject go, bool value) { onShown(go, value); }

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			_coroutines.Add(c);
			advance(c);
			return c;
		}

		internal static void stopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in _coroutines.ToArray()) {
				if (c.owner == (object)owner && which(c)) stop(c);
			}
		}

		private static void stop(Coroutine c)
		{
			c.done = true;
			_coroutines.Remove(c);
			_resumeAt.Remove(c);
		}

		private static void resumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in _coroutines.ToArray()) {
				if (c.done || (c.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.owner.destroyed) { stop(c); continue; }
				if (ready(c)) advance(c);
			}
		}

		private static bool ready(Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForSeconds) return Time.time >= _resumeAt[c] - 0.00001f;
			if (w is WWW && waitForNetwork) ((WWW)w).waitDone();
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		private static void advance(Coroutine c)
		{
			while (true) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					error(e);
					stop(c);
					return;
				}
				if (c.done) return;
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) { stop(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitingFor = y;
				if (y is WaitForSeconds) _resumeAt[c] = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		internal static void invoke(MonoBehaviour owner, string methodName, float time)
		{
			_invokes.Add(new KeyValuePair<MonoBehaviour, string>(owner, methodName));
			_invokeTimes.Add(Time.time + time);
		}

	}
}
