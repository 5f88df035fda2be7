/*
 * Animates an on-screen arrow pad. onTouch shows the pressed overlay and centres the arrow, and
 * onRelease hides the overlay. moveArrow starts a short nudge in one direction, which Update steps
 * through over 0.25 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchPadManager : MonoBehaviour 
{
	public enum ARROW_WAY
	{
		UP,
		LEFT,
		RIGHT
	}
	public GameObject arrow;
	public GameObject arrowOn;
	
	private float _moveTime = 0;
	private List<Vector2> _movePositionList = new List<Vector2>();
	private List<float> _timeList = new List<float>();
	
	void Awake()
	{
		_timeList.Add(0.2f);
		_timeList.Add(0.15f);
		_timeList.Add(0.1f);
		_timeList.Add(0.05f);
		
	}
	
	void Start () 
	{
		arrowOn.SetActive(false);
	}
	
	void Update () 
	{
		if(_moveTime > 0)
		{
			// In each frame, the last index whose threshold is at or above the remaining time
			// wins. As the time falls from 0.25, UP therefore shows (0,2), (0,4), (0,2) and then
			// (0,0), and nothing moves above 0.2. The offset list must not be longer than
			// _timeList.
			for(int i = 0; i < _movePositionList.Count; i ++)
			{
				if(_timeList[i] >= _moveTime)
				{
					arrow.transform.localPosition = new Vector3(_movePositionList[i].x,_movePositionList[i].y,0);
				}
			}
			_moveTime -= Time.deltaTime;
		}
	}
	
	public void onTouch()
	{
		_moveTime = 0;
		arrowOn.SetActive(true);	
		arrow.transform.localPosition = new Vector3(0,0,0);
	}
	
	public void onRelease()
	{
		arrowOn.SetActive(false);		
	}
	
	public void moveArrow(ARROW_WAY arrowWay)
	{
		onRelease();
		_movePositionList.Clear();
		if(arrowWay == ARROW_WAY.UP)
		{
			_movePositionList.Add(new Vector2(0,2));
			_movePositionList.Add(new Vector2(0,4));
			_movePositionList.Add(new Vector2(0,2));
			_movePositionList.Add(new Vector2(0,0));			
		}
		else if(arrowWay == ARROW_WAY.LEFT)
		{
			_movePositionList.Add(new Vector2(-2,0));
			_movePositionList.Add(new Vector2(-4,0));
			_movePositionList.Add(new Vector2(-2,0));
			_movePositionList.Add(new Vector2(0,0));			
		}
		else if(arrowWay == ARROW_WAY.RIGHT)
		{
			_movePositionList.Add(new Vector2(2,0));
			_movePositionList.Add(new Vector2(4,0));
			_movePositionList.Add(new Vector2(2,0));
			_movePositionList.Add(new Vector2(0,0));			
		}
		_moveTime = 0.25f;
	}
	
}
