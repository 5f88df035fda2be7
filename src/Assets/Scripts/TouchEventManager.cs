using UnityEngine;

/// <summary>
/// Unity calls Start once, before this component's first Update.
/// </summary>
public class TouchEventManager : MonoBehaviour {
    private Vector3 _startTouch;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
