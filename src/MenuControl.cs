/*
 * Runs the in-game pause, resume, death and scene-change menus by playing tween pairs forward or
 * back and sending messages to the main game object. Pausing sends Pause and MoveSItem and hides
 * the status bars. Resuming reverses this, then after 0.5 s counts 3, 2, 1 before showing the
 * status bars and sending Resume. Every scene change stores a target in Globe.loadName and goes
 * through the Loading scene.
 */
using UnityEngine;
using System.Collections;

public class MenuControl : MonoBehaviour {

    [SerializeField]
	private TweenPosition dieM1_TP;
    [SerializeField]
	private TweenPosition dieM2_TP;
	[SerializeField]
	private TweenPosition pauseM1_TP;
	[SerializeField]
	private TweenPosition pauseM2_TP;
	[SerializeField]
	private AudioSource menuS;
	[SerializeField]
	private GameObject main;
	[SerializeField]
	private GameObject resumeL;
	[SerializeField]
	private GameObject statusLeft;
	[SerializeField]
	private GameObject statusRight;
	[SerializeField]
	private TweenPosition bRStatus;
	[SerializeField]
	private BlurEffect _blur;
	[SerializeField]
	private GameObject paBack;
	[SerializeField]
	private GameObject maskOff;
	[SerializeField]
	private UICamera gameUICa;

	public int curLevel = 1;

	void Start () {
		RefreshGL();
	}

	void PauseGame() {
		pauseM1_TP.Play(true);
		pauseM2_TP.Play(true);
		menuS.Play();
		main.SendMessage("Pause");
		main.SendMessage("MoveSItem");
		HideStatus();
		paBack.SetActive(true);
	}

	void ResumeGame() {
		main.SendMessage("ResetSItem");
		pauseM1_TP.Play(false);
		pauseM2_TP.Play(false);
		menuS.Play();
		// Delays the countdown until the pause panels have had half a second to slide back.
		Invoke("ResumeGame2", 0.5f);
		paBack.SetActive(false);
	}

	void ResumeGame2() {
		NGUITools.SetActive(resumeL, true);
		resumeL.GetComponent<UILabel>().text = "3";
		StartCoroutine("Resuming");
	}

	IEnumerator Resuming() {
		yield return new WaitForSeconds(1.0f);
		resumeL.GetComponent<UILabel>().text = "2";
		yield return new WaitForSeconds(1.0f);
		resumeL.GetComponent<UILabel>().text = "1";
		yield return new WaitForSeconds(1.0f);
		NGUITools.SetActive(resumeL, false);
		ShowStatus();
		
		// Sent last, so play restarts only after the countdown label hides, about 3.5 s after
		// ResumeGame.
		main.SendMessage("Resume");
	}

	void ResetGame() {
		// With curLevel 1 this reloads Level1, while NextLevel would load Level2.
		Globe.loadName = "Level" + curLevel;
		LoadLevel();
	}

	void Home() {
		Globe.loadName = "Start";
		LoadLevel();
	}

	void Die() {
        dieM1_TP.Play(true);
        dieM2_TP.Play(true);
        menuS.Play();
	}

	void End() {

	}

	void ShowStatus() {
		statusLeft.GetComponent<TweenPosition>().Play(true);
		statusRight.GetComponent<TweenPosition>().Play(true);
		bRStatus.Play(true);
	}

	void HideStatus() {
		statusLeft.GetComponent<TweenPosition>().Play(false);
		statusRight.GetComponent<TweenPosition>().Play(false);
		bRStatus.Play(false);
	}

	public static int GetCurGold() {
		return DataBinding.GetInt("gold");
	}

	public static void SpendGold(int g) {
		// No check against the balance: spending 50 out of 30 stores -20.
		DataBinding.SetInt("gold", DataBinding.GetInt("gold") - g);

	}

	static public void RefreshGL() {
		GameObject.Find("goldL1").GetComponent<UILabel>().text = MainMenu.GetCurGold().ToString();
	}

	void Shop() {
		Globe.loadName = "Shop";
		LoadLevel();
	}

	void NextLevel() {
		Globe.loadName = "Level" + (curLevel + 1);
		LoadLevel();
	}

	void LoadLevel() {
		// Turning off UI camera input blocks further clicks during the transition.
		gameUICa.enabled = false;
		Instantiate(maskOff, new Vector3(0, -2000, 1000), Quaternion.identity);
		Invoke("Load", 0.5f);

		// Keeps only the loading logo for the device language.
		if (Application.systemLanguage == SystemLanguage.Chinese) {
			Destroy(GameObject.Find("loadLogoEn"));
		} else {
			Destroy(GameObject.Find("loadLogoCn"));
		}

	}

	void Load() {
		Application.LoadLevel("Loading");
	}
}
