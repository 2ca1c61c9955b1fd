/*
 * Drives the opening screen. It scales the comic to the screen and loads the Start scene
 * additively; once loading finishes, it reveals a tap label and its collider. StartGame before
 * Ready speeds up time. After Ready, StartGame hands music and services to MainMenu, turns off
 * this screen's cameras and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Ini : MonoBehaviour {
	private AsyncOperation async;
	[SerializeField]
	private Transform manhuaT;
	
	private bool isReady;
	private bool isLoaded;
	[SerializeField]
	private Collider sCollider;
	[SerializeField]
	private GameObject sL;
	
	[SerializeField]
	private Camera mc;
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private UICamera uiCam;
	
	[SerializeField]
	private AudioSource bgms;
	[SerializeField]
	private GameObject lis;
	// Use this for initialization
	void Start () {
		float aspect=(float)Screen.width/Screen.height;
		// Scale grows with aspect ratio: a 3:2 screen gives 0.8, and a 16:9 screen gives about
		// 0.95.
		float scale=0.8f*aspect/1.5f;
		
		manhuaT.localScale=new Vector3(scale, scale, 1);
		
		StartCoroutine(loadScene());
	
		Invoke("EnableBgm",0.5f);
	}
	
	void EnableBgm()
	{
		bgms.Play();
	}
	
	void StartGame()
	{
		if (isReady)
		{
			GameObject.Find("MainMenu").SendMessage("EnableBgm");
			GameObject.Find("MainMenu").SendMessage("EnableGameSevice");
			mc.enabled=false;
			cam.enabled=false;
			uiCam.enabled=false;
			Invoke("Des",0.5f);
		}
		else
		{
			// Time runs nine times faster until Ready sets the scale back to 1.
			Time.timeScale=9;
			bgms.Stop();
		}
	}
	
	void Des()
	{
		Destroy(gameObject);
	}
	
	void Ready()
	{
		sL.GetComponent<UILabel>().text="Tap to start";
		isReady=true;
		
		Time.timeScale=1;
	}
	
	IEnumerator loadScene() 
	{
        async = Application.LoadLevelAdditiveAsync("Start");
        yield return async;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isLoaded && async.isDone)
		{
			NGUITools.SetActive(sL,true);
			sCollider.enabled=true;
			isLoaded=true;
			Destroy(lis);
		}
	}
}
