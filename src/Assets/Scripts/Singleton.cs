using UnityEngine;

// One instance of T for the whole game, made on first use on an object of its own.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T getInstance()
	{
		if (_instance == null) {
			_instance = new GameObject(typeof(T).Name).AddComponent<T>();
		}
		return _instance;
	}
}
