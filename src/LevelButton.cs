/*
 * Sets up one level tile. Awake caches the child objects, and Start shows the level's number
 * within its scene and shows the tile as locked or played from its saved rating. Messages from
 * scene locks brighten the tile or open it. LoadLevel records the level name and asks the Scenes
 * object to load it.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	public int Lc=1;
	
	private GameObject Actived;
	private GameObject Locked;
	private UILabel LCount;
	private Transform LCT;
	private GameObject rate;
	
	private int Lr;
	private GameObject scenes;
	private UISprite lockS;
	private bool isActived;
	private GameObject LB;
	// Use this for initialization
	void Start () {
		 
		scenes=GameObject.Find("Scenes");
		LB.transform.localScale=new Vector3(2,2,1);
		LB.GetComponent<BoxCollider>().size=new Vector3(135, 115, 1);
		LCT.localPosition=new Vector3(0,30,-1);	
		// Levels come in groups of 15, so level 16 shows 01 and level 30 shows 15.
		int tempLc=Lc%15;
		if (tempLc==0)
		{
			tempLc=15;
		}
		LCount.text=tempLc.ToString("00");
		LCount.transform.localScale=new Vector3(75,75,1);
		Lr=DataBinding.GetInt("LevelRate"+Lc);
		// A saved rating of -1 marks a level that is not yet open.
		if (Lr==-1)
		{
			NGUITools.SetActive(Actived,false);
		}
		else
		{
			isActived=true;
			NGUITools.SetActive(Locked,false);
			rate.SendMessage("SetRate", Lr);
		}
	}
	
	void Awake()
	{
		lockS=transform.FindChild("Locked/Lockedm").GetComponent<UISprite>();
		lockS.alpha=0.5f;
		Actived=transform.FindChild("Actived").gameObject;
		Locked=transform.FindChild("Locked").gameObject;
		LCT=transform.FindChild("Actived/LCount");
		LB=transform.FindChild("Actived/LButton").gameObject;
		
		LCount=transform.FindChild("Actived/LCount").GetComponent<UILabel>();
		rate=transform.FindChild("Actived/rate").gameObject;

	}
	
	void SceneUnlock()
	{
		if (!isActived)
		{
			lockS.alpha=1;
		}
	}
	
	void ButtonUnlock()
	{
		isActived=true;
		NGUITools.SetActive(Actived,true);
		NGUITools.SetActive(Locked,false);
		rate.SendMessage("SetRate", Lr);
	}
	
	void LoadLevel () {
		Globe.loadName="Level"+Lc;
		scenes.SendMessage("LoadLevel");	
	}
}
