// Part of the Unity stand-in: what the engine keeps of its scene (every live object and behaviour),
// the messages it sends, Instantiate and Destroy. Not a Unity type: the host and the tests reach the
// engine through StandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo method(Type type, string name, int parameterCount)
		{
			string key = type.FullName + "." + name + "/" + parameterCount;
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == parameterCount) { found = m; break; }
				}
			}
			_methods[key] = found;
			return found;
		}

		internal static void send(MonoBehaviour mb, string message)
		{
			MethodInfo m = method(mb.GetType(), message, 0);
			if (m != null) Engine.call(mb, m);
		}

		internal static void added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			Placeholders.fill(mb);
			refresh(mb);
			Engine.onAdded(mb);
		}

		// Brings a behaviour's messages in line with its object's state: Awake once the object is active,
		// OnEnable/OnDisable as it becomes active and enabled or stops being so.
		internal static void refresh(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (mb.gameObject.activeInHierarchy && !mb.awoken) {
				mb.awoken = true;
				send(mb, "Awake");
			}
			bool want = mb.isActiveAndEnabled && !mb.destroyed;
			if (want && !mb.live) {
				mb.live = true;
				send(mb, "OnEnable");
			} else if (!want && mb.live) {
				mb.live = false;
				send(mb, "OnDisable");
				if (!mb.gameObject.activeInHierarchy) Engine.stopCoroutines(mb, c => true);
			}
		}

		internal static void refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour) refresh((Behaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray()) refresh(child.gameObject);
		}

		// Instantiate: clones the object, its children and components, with their inspector fields
		// (public or [SerializeField]); references inside the cloned tree point at the clones.
		internal static Object instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = cloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) copyFields(pair.Key, pair.Value, map);
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Value is MonoBehaviour) behaviours.Add((MonoBehaviour)pair.Value);
			}
			refresh(clone);
			if (clone.activeInHierarchy) Engine.shown(clone, true);
			return map[original];
		}

		private static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelfValue = source.activeSelfValue;
			go.layer = source.layer;
			go.placeholder = source.placeholder;
			go.isClone = true;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			if (parent != null) {
				go.transform._parent = parent;
				parent.children.Add(go.transform);
			}
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.attach(go);
				go.components.Add(copy);
				if (c is Behaviour) ((Behaviour)copy)._enabled = ((Behaviour)c).enabled;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		internal static IEnumerable<FieldInfo> inspectorFields(Type type)
		{
			for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		private static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in inspectorFields(from.GetType())) f.SetValue(to, remap(f.GetValue(from), map));
		}

		private static object remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(value.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(remap(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(remap(item, map));
				return copy;
			}
			// A [Serializable] class of the script's own is part of it: copied, not shared.
			if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && value.GetType().Assembly != typeof(object).Assembly) {
				object copy = Activator.CreateInstance(value.GetType());
				// Only the public fields of a [Serializable] class are copied here, unlike Unity,
				// which also copies its private [SerializeField] fields.
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(copy, remap(f.GetValue(value), map));
				return copy;
			}
			// Anything else is handed back as the same reference, so the clone shares it with the
			// original. This includes an instance of a class that is not [Serializable], or a
			// dictionary. Unity does not serialize such a field, so in Unity its clone keeps the
			// value the field starts with.
			return value;
		}

		internal static void destroyLater(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void destroyQueued()
		{
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				destroyNow(obj);
			}
		}

		internal static void destroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) destroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component component = (Component)obj;
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb != null) {
				if (mb.live) { mb.live = false; send(mb, "OnDisable"); }
				if (mb.awoken) send(mb, "OnDestroy");
				Engine.stopCoroutines(mb, c => true);
				behaviours.Remove(mb);
			}
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}
	}
}
