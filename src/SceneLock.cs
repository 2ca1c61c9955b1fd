/*
 * Covers a locked scene's levels. If the scene's UnlockS flag is 1, Start broadcasts SceneUnlock
 * through the parent's children and removes this object. Otherwise it shows the stars needed and a
 * progress bar.
 */
using UnityEngine;

public class SceneLock : MonoBehaviour {
	public int curScene=2;
	public int unlockStarNum;
	
	[SerializeField]
	private UISlider suoSlider;
	[SerializeField]
	private UILabel unlockStarL;
	
	[SerializeField]
	private GameObject loading_OB;
	// Use this for initialization
	void Start () {
		int isUnlocked=DataBinding.GetInt("UnlockS"+curScene);
		int curStarNum=MainMenu.GetXingNum();
		
		
		if (isUnlocked==1)
		{
			transform.parent.BroadcastMessage("SceneUnlock");
			Destroy(gameObject);
		}
		else
		{
			unlockStarL.text=unlockStarNum.ToString();
			// The bar fill is stars earned over stars needed, so 15 of 30 fills half the bar.
			suoSlider.sliderValue=(float)curStarNum/unlockStarNum;
		}
	}
	
	void Awake()
	{
		
	}
	
	void SceneUnlock()
	{
		Destroy(gameObject);
	}
	
	void BuyKey()
	{
		GoogleIAB.purchaseProduct("toy_unlockallscene");
	}
}
