/*
 * Flags a pooled object as taken or free, keeping its active state in step with that flag; Awake
 * starts it hidden and free.
 */
using UnityEngine;

public class MemoryPoolObject : MonoBehaviour {

	private bool _isUse;

	public  bool isUse{
		get { return _isUse; }
	}

	private void Awake() {
		gameObject.SetActive (false);
	}

	public void setUse(bool isUse = true) {
		_isUse = isUse;
		if (isUse == true) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	}
}
