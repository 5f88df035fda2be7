/*
 * Scrolls a set of rail objects leftward in steps: about every 0.1 seconds each one moves 5 units
 * left, and any that reaches x ≤ -640 jumps back to (560, -280), resetting its y as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainRailManager : MonoBehaviour {

	private float _nowTime;

	public List<GameObject> railList = new List<GameObject>();

	// Update is called once per frame
	void Update () {
		if (_nowTime >= 0.1f) {
			_moveRail();
			_nowTime = 0;
		}

		_nowTime = _nowTime + Time.deltaTime;
	}

	private void _moveRail() {
		for (int i=0; i<railList.Count; i++) {
			railList[i].transform.localPosition -= new Vector3 (5, 0, 0);
			if (railList[i].transform.localPosition.x <= -640) {
				railList[i].transform.localPosition = new Vector3(560, -280, 0);
			}
		}
	}
}
