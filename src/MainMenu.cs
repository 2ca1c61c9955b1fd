/*
 * Runs the main menu and keeps the saved progress that other screens read. Awake sets up the store
 * and game-service plugins, removes the other language's objects and writes default save data on
 * first launch. Start then turns the star total into unlocked scenes and endless mode, opens the
 * first level of each newly unlocked scene, and starts the music and idle animation. Static
 * helpers total the stars and manage gold, and menu buttons set Globe.loadName before passing
 * through the Loading scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	[SerializeField]
	private Camera StartCa;
	[SerializeField]
	private UICamera StartUICa;
	[SerializeField]
	private GameObject maskOff;
	
	[SerializeField]
	private tk2dSpriteAnimator zuiAni;
	
	[SerializeField]
	private AudioSource bgm;
	
	[SerializeField]
	private TweenPosition settingMT;
	private bool isSettingOn;
	
	[SerializeField]
	private GameObject musicOnL;
	[SerializeField]
	private GameObject musicOffL;
	[SerializeField]
	private GameObject loading_OB;
	
	[SerializeField]
	private GameObject endSuoBack;
	[SerializeField]
	private GameObject endSuo;
	[SerializeField]
	private UILabel endLessL;
	[SerializeField]
	private UISprite endLessL2;
	private bool isEndlessUnlocked;
	[SerializeField]
	private TweenScale unlockEndTw;
	[SerializeField]
	private GameObject unlockInfo;
	private bool isShowUnlockInfo;
	
	// Use this for initialization
	void Start () {
		// Thresholds come from GetUnlockNum: 30 stars opens scene 2, 80 opens scene 3 and 130
		// opens scene 4. For example, 85 stars sets UnlockS2 and UnlockS3. This code only ever
		// sets these flags to 1.
		if (GetXingNum()>GetUnlockNum(4)-1)
		{
			DataBinding.SetInt("UnlockS2",1);
			DataBinding.SetInt("UnlockS3",1);
			DataBinding.SetInt("UnlockS4",1);
		}
		else if (GetXingNum()>GetUnlockNum(3)-1)
		{		
			DataBinding.SetInt("UnlockS2",1);
			DataBinding.SetInt("UnlockS3",1);
		}
		else if (GetXingNum()>GetUnlockNum(2)-1)
		{
			DataBinding.SetInt("UnlockS2",1);
		}
		
		// Endless mode opens at 50 or more stars.
		if (GetXingNum()>49)
		{
			DataBinding.SetInt("UnlockEndless",1);
		}
		
		// When scene 2 is open and level 15 has been played, level 16 moves from -1 to 0 so it
		// shows as playable. The same rule holds for levels 30 to 31 and 45 to 46.
		if ((DataBinding.GetInt("UnlockS2")==1)&&(DataBinding.GetInt("LevelRate15")>-1)&&(DataBinding.GetInt("LevelRate16")==-1))
		{	
			DataBinding.SetInt("LevelRate16",0);
		}
		
				
		if ((DataBinding.GetInt("UnlockS3")==1)&&(DataBinding.GetInt("LevelRate30")>-1)&&(DataBinding.GetInt("LevelRate31")==-1))
		{
			DataBinding.SetInt("LevelRate31",0);
		}
		
		if ((DataBinding.GetInt("UnlockS4")==1)&&(DataBinding.GetInt("LevelRate45")>-1)&&(DataBinding.GetInt("LevelRate46")==-1))
		{
			DataBinding.SetInt("LevelRate46",0);
		}
		
		if (DataBinding.GetInt("UnlockEndless")==1)
		{
			isEndlessUnlocked=true;
			Destroy(endSuoBack);
			Destroy(endSuo);
			Destroy(unlockInfo);
			if (Application.systemLanguage == SystemLanguage.Chinese)
			{
				endLessL2.color=new Color(1,1,1,1);
			}
			else
			{
				endLessL.color=new Color(1,1,1,1);
			}
		}
		
		// ZuiPlay reschedules itself, so this single call keeps the animation repeating.
		Invoke("ZuiPlay",2);
		IniMusic();
		
		// PublicData.isIni is set by EnableGameSevice, so the music starts here only after that
		// has run in this session; before that, Ini starts the music by message.
		if (PublicData.isIni)
		{
			EnableBgm();
		}
		
		PublicData.curSpeed=DataBinding.GetInt("curSpeed");
		PublicData.curBlood=DataBinding.GetInt("curBlood");
		
		// The UI camera stays off for the first 0.6 seconds, and LoadLevel turns it off again, so
		// taps during those moments are ignored.
		Invoke("EnableUI",0.6f);
		
		ReportScore();
		
		string[] productList={"toy_unlockallscene","toy_doublecrystal","toy_1200crystal","toy_4000crystal","toy_15000crystal"};
		GoogleIAB.queryInventory(productList);
	}
	
	void OnBack()
	{
		if (PublicData.isIni)
		{
			Application.Quit();
		}
	}
	
	void EnableUI()
	{
		StartUICa.enabled=true;
	}

	void EnableBgm()
	{
		bgm.Play();
	}
	
	void EnableGameSevice()
	{
		PublicData.isIni=true;
		// gameCount counts EnableGameSevice calls across runs. The rating prompt opens one second
		// after the third call. Sign-in is tried on the first call, or on any call while already
		// signed in.
		int gameCount=PlayerPrefs.GetInt("gameCount");
		gameCount+=1;
		PlayerPrefs.SetInt("gameCount", gameCount);
		if (gameCount==3)
		{
			Invoke("Rate",1);
		}
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();
		}
		else
		{
			if (gameCount==1)
			{
				PlayGameServices.authenticate();
			}
		}
	}
	
	void Rate()
	{
		ShareAndroid.Rate();
	}
	
	void Localize()
	{
		if (Application.systemLanguage == SystemLanguage.Chinese)
		{
			GameObject[] objs=GameObject.FindGameObjectsWithTag("en");
			foreach (GameObject go in objs)
			{
				Destroy(go);
			}
		}
		else
		{
			GameObject[] objs=GameObject.FindGameObjectsWithTag("cn");
			foreach (GameObject go in objs)
			{
				Destroy(go);
			}
		}
	}
	
	/// <summary>
	/// Returns the stars needed for scene s: 0, 30, 80 or 130. Any other s gives 0.
	/// </summary>
	public static int GetUnlockNum(int s)
	{
		int unlockStarNum=0;
		switch (s)
		{
			case 1:
				unlockStarNum=0;
				break;
			case 2:
				unlockStarNum=30;
				break;
			case 3:
				unlockStarNum=80;
				break;
			case 4:
				unlockStarNum=130;
				break;
		}
		return unlockStarNum;
	}
	
	void ZuiPlay()
	{
		zuiAni.Play();
		// The int overload of Random.Range excludes 10, so the next play comes 4 to 9 seconds
		// later.
		Invoke("ZuiPlay",Random.Range(4,10));
	}
	
	void Awake()
	{
		string gkey="YOUR_GOOGLE_PLAY_LICENSE_KEY";
        GoogleIAB.init(gkey);
		PlayGameServices.enableDebugLog(true);
		PlayGameServices.setAchievementToastSettings(GPGToastPlacement.GPGToastPlacementTopCenter, -50);
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", false, true, true);
		TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID","YOUR_TAPJOY_SECRET_KEY");
		
		Localize();
		
		
		
		// isExist marks that defaults were written, so this block runs only on first launch. All
		// 60 levels start at -1 (locked), and level 1 starts at 0 so it can be played.
		if (PlayerPrefs.GetInt("isExist")!=1)
		{
			PlayerPrefs.SetInt("isExist",1);
			PlayerPrefs.SetInt("gameCount",0);
			for (int i=1; i<61; i++)
			{
				DataBinding.SetInt("LevelRate"+i,-1);
			}
			DataBinding.SetInt("LevelRate1",0);

			
			DataBinding.SetInt("curPlane",1);
			DataBinding.SetInt("curHat",0);
			DataBinding.SetInt("curStyle",0);
			
			DataBinding.SetInt("plane1",1);
			DataBinding.SetInt("plane2",0);
			DataBinding.SetInt("plane3",0);
			DataBinding.SetInt("plane4",0);
			
			DataBinding.SetInt("hat1",0);
			DataBinding.SetInt("hat2",0);
			DataBinding.SetInt("hat3",0);
			DataBinding.SetInt("hat4",0);
			DataBinding.SetInt("hat5",0);
			DataBinding.SetInt("hat6",0);
			
			DataBinding.SetInt("style1",0);
			DataBinding.SetInt("style2",0);
			DataBinding.SetInt("style3",0);
			DataBinding.SetInt("style4",0);
			DataBinding.SetInt("style5",0);
			DataBinding.SetInt("style6",0);
			
			DataBinding.SetInt("UnlockS1",1);
			DataBinding.SetInt("UnlockS2",0);
			DataBinding.SetInt("UnlockS3",0);
			DataBinding.SetInt("UnlockS4",0);
			
			DataBinding.SetInt("UnlockEndless",0);
			
			DataBinding.SetInt("gold",300);
			DataBinding.SetInt("highscore",0);
			DataBinding.SetInt("curSpeed",48);
			DataBinding.SetInt("curBlood",2);
			DataBinding.SetInt("isDouble",0);
			DataBinding.SetInt("dmconsumed",0);
			DataBinding.SetInt("dmtotal",0);
			
			DataBinding.SetInt("isMute",0);
		}
	}
	
	/// <summary>
	/// Sums the saved ratings of levels 1 to 60, counting locked levels (-1) as 0. This star total
	/// drives the scene and endless unlocks and the leaderboard score.
	/// </summary>
	public static int GetXingNum()
	{
		int xingNum=0;
		for (int i=1; i<61; i++)
		{
			int tempRate=DataBinding.GetInt("LevelRate"+i);
			if (tempRate<0)
			{
				tempRate=0;
			}
			xingNum+=tempRate;
		}
		return xingNum;
	}
	
	public static void AddGold(int g)
	{
		DataBinding.SetInt("gold",DataBinding.GetInt("gold")+g);
	}
	
	/// <summary>
	/// Spendable gold is saved gold plus DMOffer points earned but not yet consumed, which is
	/// dmtotal minus dmconsumed.
	/// </summary>
	public static int GetCurGold()
	{
		int gold=DataBinding.GetInt("gold");
		int curundone=DataBinding.GetInt("dmtotal")-DataBinding.GetInt("dmconsumed");
		gold=gold+curundone;
		return gold;
	}
	
	/// <summary>
	/// Does nothing if g exceeds saved gold plus unconsumed points. Otherwise it takes from saved
	/// gold first and any remainder from DMOffer points. For example, with gold 100, dmtotal 50,
	/// dmconsumed 10 and g 120, gold becomes 0, 20 points are consumed and dmconsumed rises to 30.
	/// </summary>
	public static void SpendGold(int g)
	{
		int curundone=DataBinding.GetInt("dmtotal")-DataBinding.GetInt("dmconsumed");
		if(g<DataBinding.GetInt("gold")+curundone+1)
		{
			if (g>DataBinding.GetInt("gold"))
			{
				int gold=DataBinding.GetInt("gold");
				DataBinding.SetInt("gold",0);
				DMOffer.ConsumPointsWithNum(g-gold);
				DataBinding.SetInt("dmconsumed",DataBinding.GetInt("dmconsumed")+g-gold);
			}
			else
			{
				DataBinding.SetInt("gold",DataBinding.GetInt("gold")-g);
			}
		}
	}
	
	void EnterChoose()
	{
		Globe.loadName="Choose";
		LoadLevel();
	}
	
	void RestorePurchase()
	{
		string[] productList={"toy_unlockallscene","toy_doublecrystal"};
		GoogleIAB.queryInventory(productList);
		PublicData.isRestoreClick=true;
	}
	
	void OpenLead()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboards();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
	
	void OpenSetting()
	{
		if (!isSettingOn)
		{
			settingMT.Play(true);
			isSettingOn=true;
		}
	}
	
	void CloseSetting()
	{
		settingMT.Play(false);
		isSettingOn=false;
	}
	
	/// <summary>
	/// Matches the toggle labels and the mute state to the saved isMute value; SetMusic flips that
	/// value.
	/// </summary>
	void IniMusic()
	{
		if (DataBinding.GetInt("isMute")==0)
		{
			NGUITools.SetActive(musicOffL,false);
			NGUITools.SetActive(musicOnL,true);
			bgm.mute=false;
		}
		else
		{
			NGUITools.SetActive(musicOffL,true);
			NGUITools.SetActive(musicOnL,false);
			bgm.mute=true;
		}
	}
	
	void SetMusic()
	{
		if (DataBinding.GetInt("isMute")==0)
		{
			NGUITools.SetActive(musicOffL,true);
			NGUITools.SetActive(musicOnL,false);
			DataBinding.SetInt("isMute",1);
			bgm.mute=true;
		}
		else
		{
			NGUITools.SetActive(musicOffL,false);
			NGUITools.SetActive(musicOnL,true);
			DataBinding.SetInt("isMute",0);
			bgm.mute=false;
		}
	}
	
	void EnterShop()
	{
		Globe.loadName="Shop";
		LoadLevel();
	}
	
	void EndLess()
	{
		if (isEndlessUnlocked)
		{
			Globe.loadName="EndlessMode";
			LoadLevel();
		}
		else
		{
			// While endless mode is locked, each press toggles the unlock info panel in or out.
			if (isShowUnlockInfo)
			{
				unlockEndTw.Play(false);
				isShowUnlockInfo=false;
			}
			else
			{
				unlockEndTw.Play(true);
				isShowUnlockInfo=true;
			}
		}
	}
	
	void UnlockEndLess()
	{
		GoogleIAB.purchaseProduct("toy_unlockallscene");
	}
	
	/// <summary>
	/// Repeats Start's unlock branch on the live menu, but does not write the UnlockEndless flag
	/// itself.
	/// </summary>
	void RemoveLock()
	{
		isEndlessUnlocked=true;
		Destroy(endSuoBack);
		Destroy(endSuo);
		Destroy(unlockInfo);
		if (Application.systemLanguage == SystemLanguage.Chinese)
		{
			endLessL2.color=new Color(1,1,1,1);
		}
		else
		{
			endLessL.color=new Color(1,1,1,1);
		}
	}
	
	/// <summary>
	/// Blocks input and drops in the mask; half a second later it opens the Loading scene, which
	/// then loads Globe.loadName. The logo for the unused language is removed before that.
	/// </summary>
	void LoadLevel()
	{
		StartUICa.enabled=false;
		Instantiate(maskOff, new Vector3(0f, -2000f,1000f), Quaternion.identity);
		Invoke("Load",0.5f);
		if (Application.systemLanguage == SystemLanguage.Chinese)
		{
			Destroy(GameObject.Find("loadLogoEn"));
		}
		else
		{
			Destroy(GameObject.Find("loadLogoCn"));
		}
	}
	
	void Load()
	{
		Application.LoadLevel("Loading");
	}
	
	void EnterGameCenter(bool success)
	{
		if (success)
		{
			print("enter game center");
		}
		else
		{
			print("enter game center failed");
		}
	}
	
	void DMTotalPoint(string points)
	{
		int total=int.Parse(points);
		DataBinding.SetInt("dmtotal",total);
		Debug.Log("dmtotal points="+total);
	}
	
	/// <summary>
	/// Reconciles consumed DMOffer points with the reported count. A higher report replaces the
	/// saved value, while a lower one has the difference passed to DMOffer.ConsumPointsWithNum.
	/// </summary>
	void DMConsumedPoint(string points)
	{
		int consumed=int.Parse(points);
		if (DataBinding.GetInt("dmconsumed")<consumed)
		{
			DataBinding.SetInt("dmconsumed",consumed);
		}
		else
		{
			if (DataBinding.GetInt("dmconsumed")>consumed)
			{
				DMOffer.ConsumPointsWithNum(DataBinding.GetInt("dmconsumed")-consumed);
			}
		}
		Debug.Log("dmconsumed points="+consumed);

	}
	
	void ReportScore()
	{
		// The leaderboard score is the star total, sent only when signed in.
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID",GetXingNum());
			Debug.Log("Score Submitted");
		}
	}
}
