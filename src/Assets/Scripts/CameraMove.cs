using UnityEngine;

// The game camera follows the train: on the main stage in both directions, on the bonus stage (three
// lanes running up) only upwards.
public class CameraMove : MonoBehaviour
{
	private GameObject _heroObject;
	private bool _isBonusStage;

	public void setHeroObject(GameObject heroObject)
	{
		_heroObject = heroObject;
	}

	public void setBonusStage()
	{
		_isBonusStage = true;
	}

	public void setMainStage()
	{
		_isBonusStage = false;
	}

	void Update()
	{
		if (_heroObject == null) {
			return;
		}
		Vector3 heroPosition = _heroObject.transform.localPosition;
		float posX = _isBonusStage ? transform.localPosition.x : heroPosition.x;
		transform.localPosition = new Vector3(posX, heroPosition.y, transform.localPosition.z);
	}
}
