// Stand-in for Unity's object model (UnityEngine: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, Coroutine and the yield instructions). Written from the game's calls: objects, their
// components and children really exist, messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy)
// are sent in Unity's order, and StandIn.Engine runs the frames. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public string name { get { return _name; } set { _name = value; } }

		private static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b)) return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return _name; }

		public static Object Instantiate(Object original) { return Scene.instantiate(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Scene.instantiate(original); }
		public static void Destroy(Object obj) { Scene.destroyLater(obj); }
		/// <summary>
		/// The delay t is ignored, and the object goes into the same queue as Destroy, unlike
		/// Unity, which destroys it once t seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t) { Scene.destroyLater(obj); }
		public static void DestroyObject(Object obj) { Scene.destroyLater(obj); }
	}

	// A blank asset, as Resources.Load gives it.
	public class AudioClip : Object { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		// A blank object of the unwritten scene: GetComponent adds what the code asks of it.
		internal bool placeholder;
		// A prefab: a template outside the scene, whose behaviours do not run; its clones are in the scene.
		internal bool asset;
		internal bool isClone;
		private readonly Transform _transform;

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.attach(this);
			components.Add(_transform);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && !asset && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.shown(this, value);
			Scene.refresh(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Placeholders.add(this, type);
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.attach(this);
			components.Add(c);
			Scene.added(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Scene.objects) {
				// Only the object's own name is compared, unlike Unity, which also takes a path of
				// names separated by '/'.
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) {
				MethodInfo m = Scene.method(c.GetType(), methodName, 1);
				// A component with no matching method is passed over silently, and so is an object
				// where none matches. Unity, by default, logs an error when no component receives
				// the message.
				if (m != null) Engine.call(c, m, value);
			}
		}
	}

	public class Component : Object
	{
		private GameObject _gameObject;
		internal void attach(GameObject go) { _gameObject = go; name = go.name; }
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform _parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				Scene.refresh(gameObject);
			}
		}

		public Vector3 position
		{
			// Adds the parents' positions only, ignoring their rotation and scale, unlike Unity,
			// where a parent's rotation and scale also move the world position of its children.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public void Rotate(float x, float y, float z)
		{
			Vector3 euler = localRotation.eulerAngles + new Vector3(x, y, z);
			localRotation = Quaternion.Euler(euler.x, euler.y, euler.z);
		}
		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Scene.refresh(this);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Scene.method(GetType(), methodName, value == null ? 0 : 1);
			IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? new object[0] : new object[] { value });
			return Engine.startCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.stopCoroutines(this, c => c.methodName == methodName); }

		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
