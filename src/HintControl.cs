/*
 * Pauses play and shows one of four hint panels the first time the tracked transform moves past
 * set forward distances, then closes them on a later tap. Showing a hint sets the shared
 * PublicData.isGameSus flag and starts a 2.5 second timer. While that flag is set, Update stops
 * checking thresholds, and CloseHint clears it.
 */
using UnityEngine;

public class HintControl : MonoBehaviour {
	[SerializeField]
	private GameObject hintM1;
	[SerializeField]
	private GameObject hintM2;
	[SerializeField]
	private GameObject hintM3;
	[SerializeField]
	private GameObject hintM4;
	[SerializeField]
	private Transform mainT;
	
	private bool isHint1;
	private bool isHint2;
	private bool isHint3;
	private bool isHint4;
	
	private bool isHintShown1;
	private bool isHintShown2;
	private bool isHintShown3;
	private bool isHintShown4;
	
	/// <summary>
	/// Counts down from 2.5 after a hint opens. Taps close the hint only once it falls below 1, so
	/// a hint stays up for at least 1.5 seconds.
	/// </summary>
	private float hintTime;
	// Use this for initialization
	void Start () {
		hintM1.SetActive(false);
		hintM2.SetActive(false);
		hintM3.SetActive(false);
		hintM4.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (hintTime>0)
		{
			hintTime-=Time.deltaTime;
		}
		if (!PublicData.isGameSus)
		{
			if (!isHintShown1)
			{
				// Local z thresholds rise through 150, 380, 980 and 1600. Each hint fires once
				// because its isHintShown flag is never reset.
				if (mainT.localPosition.z>150)
				{
					hintM1.SetActive(true);
					isHintShown1=true;
					isHint1=true;
					
					PublicData.isGameSus=true;
					hintTime=2.5f;
				}
			}
			if (!isHintShown2)
			{
				if (mainT.localPosition.z>380)
				{
					hintM2.SetActive(true);
					isHintShown2=true;
					isHint2=true;
					
					PublicData.isGameSus=true;
					hintTime=2.5f;
				}
			}
			if (!isHintShown3)
			{
				if (mainT.localPosition.z>980)
				{
					hintM3.SetActive(true);
					isHintShown3=true;
					isHint3=true;
					
					PublicData.isGameSus=true;
					hintTime=2.5f;
				}
			}
			if (!isHintShown4)
			{
				if (mainT.localPosition.z>1600)
				{
					hintM4.SetActive(true);
					isHintShown4=true;
					isHint4=true;
					
					PublicData.isGameSus=true;
					hintTime=2.5f;
				}
			}
		}
		
		
		if (Input.touchCount>0)
		{
			if (Input.GetTouch(0).phase==TouchPhase.Began)
			{
				CloseHint();
			}
		}
		
	}
	
	private void CloseHint()
	{
		// Closes only the first open hint, in order 1 to 4, and resumes the game.
		if (hintTime<1)
		{
			if (isHint1)
			{
				PublicData.isGameSus=false;
				hintM1.SetActive(false);
				isHint1=false;
			}
			else if (isHint2)
			{
				PublicData.isGameSus=false;
				hintM2.SetActive(false);
				isHint2=false;
			}
			else if (isHint3)
			{
				PublicData.isGameSus=false;
				hintM3.SetActive(false);
				isHint3=false;
			}
			else if (isHint4)
			{
				PublicData.isGameSus=false;
				hintM4.SetActive(false);
				isHint4=false;
			}
		}
	}
}
