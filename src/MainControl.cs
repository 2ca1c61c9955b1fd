using UnityEngine;

/// <summary>
/// The level's main object: it flies forward and answers the level menu, the rocket and the hints.
/// </summary>
public class MainControl : MonoBehaviour {
	[SerializeField]
	private Transform sItem;
	private Vector3 sItemPos;
	private bool isSpeedUp;

	// Update is called once per frame
	void Update () {
		// isGameSus is also set by the hints, so a hint stops the flight too.
		if (!PublicData.isGameSus)
		{
			float speed=isSpeedUp ? PublicData.curSpeed*2 : PublicData.curSpeed;
			transform.localPosition+=new Vector3(0, 0, speed*Time.deltaTime);
		}
	}
	
	void Pause()
	{
		PublicData.isGameSus=true;
	}
	
	void Resume()
	{
		PublicData.isGameSus=false;
	}
	
	/// <summary>
	/// Keeps the item out of view while the pause menu is up.
	/// </summary>
	void MoveSItem()
	{
		sItemPos=sItem.localPosition;
		sItem.localPosition=new Vector3(0, -2000, 0);
	}
	
	void ResetSItem()
	{
		sItem.localPosition=sItemPos;
	}
	
	/// <summary>
	/// Five seconds at twice the speed; RocketB keeps its button off for 5.1 seconds, so boosts
	/// don't overlap.
	/// </summary>
	void SpeedUp()
	{
		isSpeedUp=true;
		Invoke("SpeedDown", 5);
	}
	
	void SpeedDown()
	{
		isSpeedUp=false;
	}
}
