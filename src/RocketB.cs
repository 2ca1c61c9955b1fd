/*
 * Rocket boost button that shows how many uses remain. Each click sends SpeedUp to the main object
 * and enlarges the button, and 5.1 s later it shrinks back and refreshes.
 */
using UnityEngine;

public class RocketB : MonoBehaviour {
	public int rCount;
	[SerializeField]
	private UISprite rS;
	[SerializeField]
	private UILabel rL;
	[SerializeField]
	private GameObject mainOb;
	[SerializeField]
	private TweenScale sTS;
	
	void Start () {
		// Wearing hat 6 grants one extra rocket.
		if (DataBinding.GetInt("curHat") == 6) {
			rCount++;
		}
		SetCount(rCount);
	}

	void SetCount(int c) {
		if (c < 1) {
			collider.enabled = false;
			rS.alpha = 0;
			rL.alpha = 0;
		} else {
			collider.enabled = true;
			rS.alpha = 1;
			rL.alpha = 1;
			rL.text = "x" + c;
		}
	}
	void AddCount() {
		rCount++;
		SetCount(rCount);
	}

	void OnClick() {
		mainOb.SendMessage("SpeedUp");
		rCount--;
		Active();
		Invoke("Disable", 5.1f);
	}

	void Active() {
		sTS.duration = 0.4f;
		sTS.to = new Vector3(155, 155, 1);
		rL.alpha = 0;
		// The collider stays off during the boost, and Disable turns it back on only if rockets
		// remain.
		collider.enabled = false;
	}
	void Disable() {
		sTS.duration = 0.7f;
		sTS.to = new Vector3(140, 140, 1);
		SetCount(rCount);
	}
}
