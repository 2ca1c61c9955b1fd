/*
 * Slides the onS marker to one of four local x positions, 60 units apart, over 0.2 seconds.
 */
using UnityEngine;

public class LevelDots : MonoBehaviour {
	[SerializeField]
	private GameObject onS;
	// Use this for initialization
	void Start () {
	
	}
	
	void SetCount(int c)
	{
		// Counts 0 to 3 map to x values of -90, -30, 30 and 90; any other count leaves the marker
		// in place.
		switch(c)
		{
			case 0:
				iTween.MoveTo(onS, iTween.Hash("x",-90,"y",0,"z",0,"islocal",true,"time",0.2f));
				break;
			case 1:
				iTween.MoveTo(onS, iTween.Hash("x",-30,"y",0,"z",0,"islocal",true,"time",0.2f));
				break;
			case 2:
				iTween.MoveTo(onS, iTween.Hash("x",30,"y",0,"z",0,"islocal",true,"time",0.2f));
				break;
			case 3:
				iTween.MoveTo(onS, iTween.Hash("x",90,"y",0,"z",0,"islocal",true,"time",0.2f));
				break;
		}
	}
}
