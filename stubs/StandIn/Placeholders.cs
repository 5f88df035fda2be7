// Part of the Unity stand-in: the blank scene. The game's scene is not written, so when a behaviour is
// added, each of its inspector fields of a GameObject or component type that is still null gets a blank
// object named after the field (a component-typed field: a blank object holding that component). On such
// an object GetComponent adds the component asked for when it is missing; it stands for one that was
// there since the object was made, so it is awake at once even on an object hidden since. A field named as a prefab
// (…Prefab, …Prafab) gets a blank template outside the scene, that only its clones bring in; one named as
// a popup or a shop (…Popup, …PopupUI, …PopupPanel, …ShopUI) starts hidden, as the game shows them when
// they open.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace StandIn
{
	public static class Placeholders
	{
		internal static void fill(MonoBehaviour mb)
		{
			foreach (FieldInfo f in Scene.inspectorFields(mb.GetType())) {
				Type type = f.FieldType;
				bool isObject = type == typeof(GameObject);
				bool isComponent = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
				if (!isObject && !isComponent) continue;
				if (f.GetValue(mb) is UnityEngine.Object && (UnityEngine.Object)f.GetValue(mb)) continue;
				f.SetValue(mb, blank(f.Name, type, mb.gameObject));
			}
		}

		internal static Component add(GameObject go, Type type)
		{
			Component c = go.AddComponent(type);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken) {
				mb.awoken = true;
				Scene.send(mb, "Awake");
			}
			return c;
		}

		// A blank object of the scene under owner (the host fills the scene's lists with these).
		public static GameObject blank(string name, GameObject owner)
		{
			return (GameObject)blank(name, typeof(GameObject), owner);
		}

		private static object blank(string name, Type type, GameObject owner)
		{
			GameObject go = new GameObject(name);
			go.placeholder = true;
			go.isClone = owner.isClone || owner.asset;
			string lower = name.ToLowerInvariant();
			if (lower.Contains("prefab") || lower.Contains("prafab")) go.asset = true;
			else go.transform.parent = owner.transform;
			if (Regex.IsMatch(lower, "(popup(ui|panel)?|shopui)$")) go.activeSelfValue = false;
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform)) return go.transform;
			return go.AddComponent(type);
		}
	}
}
