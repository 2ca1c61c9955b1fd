/*
 * Shows a level's rating by enabling exactly one of the four child objects r0 to r3. Awake finds
 * these children by name, so SetRate works as soon as LevelButton calls it from Start.
 */
using UnityEngine;

public class LevelRate : MonoBehaviour {
	private GameObject r0;
	private GameObject r1;
	private GameObject r2;
	private GameObject r3;
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		r0=transform.FindChild("r0").gameObject;
		r1=transform.FindChild("r1").gameObject;
		r2=transform.FindChild("r2").gameObject;
		r3=transform.FindChild("r3").gameObject;
	}
	
	void SetRate(int s)
	{
		// Ratings 0 to 3 pick the child with that number; any other value, including -1, falls
		// back to r0.
		switch(s)
		{
			case 0:
				NGUITools.SetActive(r0,true);
				NGUITools.SetActive(r1,false);
				NGUITools.SetActive(r2,false);
				NGUITools.SetActive(r3,false);
				break;
			case 1:
				NGUITools.SetActive(r0,false);
				NGUITools.SetActive(r1,true);
				NGUITools.SetActive(r2,false);
				NGUITools.SetActive(r3,false);
				break;
			case 2:
				NGUITools.SetActive(r0,false);
				NGUITools.SetActive(r1,false);
				NGUITools.SetActive(r2,true);
				NGUITools.SetActive(r3,false);
				break;
			case 3:
				NGUITools.SetActive(r0,false);
				NGUITools.SetActive(r1,false);
				NGUITools.SetActive(r2,false);
				NGUITools.SetActive(r3,true);
				break;
			default:
				NGUITools.SetActive(r0,true);
				NGUITools.SetActive(r1,false);
				NGUITools.SetActive(r2,false);
				NGUITools.SetActive(r3,false);
				break;
		}
	}
}
