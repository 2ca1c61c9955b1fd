// The game's scenes, built as Unity builds them from the scene files: just the objects and
// serialized fields that the scripts look up or use; plain objects stand in for the art.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene when Engine loads it. Every new GameObject adds itself to Engine.objects, and
/// Set fills the scripts' private fields the way scene files would.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The colour that marks the endless mode as locked on the main menu.
	/// </summary>
	static readonly Color grey = new Color(0.5f, 0.5f, 0.5f, 1);

	public static void Register() {
		Engine.Register("Intro", Intro);
		Engine.Register("Start", Start);
		Engine.Register("Loading", Loading);
		Engine.Register("Choose", Choose);
		for (int n = 1; n <= 60; n++) {
			// The loop variable is copied so each lambda keeps its own number. Capturing n
			// directly would share one variable, and every level scene would get 61.
			int level = n;
			Engine.Register("Level" + n, () => Level(level));
		}
		// No script of this code drives these two.
		Engine.Register("Shop", () => { });
		// The empty builders let these scenes load as empty scenes instead of logging that they
		// aren't registered.
		Engine.Register("EndlessMode", () => { });
	}

	static void Intro() {
		Ini ini = Add<Ini>("Ini");
		Transform t = ini.transform;
		GameObject label = Add<UILabel>("TapLabel", t).gameObject;
		// The tap prompt starts hidden and its collider starts off, so "show" reports "collider
		// off" until a script turns it on.
		label.SetActive(false);
		BoxCollider tap = Add<BoxCollider>("Tap", t);
		tap.enabled = false;
		// Every name must match a private instance field of the script. Otherwise GetField returns
		// null and SetValue throws.
		Set(ini, "manhuaT", Make("Art", t).transform, "sCollider", tap, "sL", label,
			"mc", Add<Camera>("Camera", t), "cam", Add<Camera>("ArtCamera", t), "uiCam", Add<UICamera>("UICamera", t),
			"bgms", Add<AudioSource>("IntroMusic", t), "lis", Make("lis"));
	}

	static void Start() {
		MainMenu menu = Add<MainMenu>("MainMenu");
		Transform m = menu.transform;
		UICamera ui = Add<UICamera>("UICamera", m);
		// While this UICamera is off, every click in the scene is refused.
		ui.enabled = false;
		TweenPosition setting = Add<TweenPosition>("Setting", m);
		// Setting starts at its from position (0, -640, 0), off screen. Playing it forward moves
		// it to its to position, (0, 0, 0).
		setting.from = setting.transform.localPosition = new Vector3(0, -640, 0);
		UILabel endless = Add<UILabel>("EndlessLabel", m);
		endless.text = "Endless";
		endless.color = grey;
		UISprite endlessCn = Add<UISprite>("EndlessLabelCn", m);
		endlessCn.color = grey;
		TweenScale info = Add<TweenScale>("UnlockInfo", m);
		info.to = new Vector3(1, 1, 1);
		// UnlockInfo starts at zero scale, so it can't be seen until it is played forward to (1,
		// 1, 1).
		info.transform.localScale = new Vector3();
		// Engine.Prefab keeps MaskOff out of the scene list, so Find, show and the frame loop
		// ignore it. Only Instantiate copies of it take part.
		Set(menu, "StartUICa", ui, "maskOff", Engine.Prefab("MaskOff"), "zuiAni", Add<tk2dSpriteAnimator>("Title", m),
			"bgm", Add<AudioSource>("MenuMusic", m), "settingMT", setting, "musicOnL", Make("MusicOn", m),
			"musicOffL", Make("MusicOff", m), "endSuoBack", Make("EndlessLockBack", m), "endSuo", Make("EndlessLock", m),
			"endLessL", endless, "endLessL2", endlessCn, "unlockEndTw", info, "unlockInfo", info.gameObject);
		Languages();
		Logos();
	}

	static void Loading() {
		Set(Add<Loading>("Loading"), "loadS", Add<UISlider>("Slider"));
		Languages();
	}

	static void Choose() {
		MenuControl scenes = Add<MenuControl>("Scenes");
		Set(scenes, "gameUICa", Add<UICamera>("UICamera", scenes.transform), "maskOff", Engine.Prefab("MaskOff"));
		Add<UILabel>("goldL1");
		for (int s = 1; s <= 4; s++) {
			Transform stage = Make("Stage" + s).transform;
			// Stage 1's lock opens at once: the first launch saves UnlockS1 as 1.
			SceneLock sceneLock = Add<SceneLock>("SceneLock", stage);
			sceneLock.curScene = s;
			sceneLock.unlockStarNum = MainMenu.GetUnlockNum(s);
			Set(sceneLock, "suoSlider", Add<UISlider>("Slider", sceneLock.transform), "unlockStarL", Add<UILabel>("Stars", sceneLock.transform));
			for (int i = 1; i <= 15; i++) {
				// Stage s, button i gives level (s - 1) * 15 + i. For example, stage 3, button 2
				// is Level32, so the 60 buttons line up with the Level1 to Level60 scenes.
				LevelButton button = Add<LevelButton>("Level" + ((s - 1) * 15 + i), stage);
				button.Lc = (s - 1) * 15 + i;
				Transform actived = Make("Actived", button.transform).transform;
				Add<BoxCollider>("LButton", actived);
				Add<UILabel>("LCount", actived);
				Transform rate = Add<LevelRate>("rate", actived).transform;
				for (int r = 0; r < 4; r++) {
					// Four rating markers, r0 to r3, start hidden.
					Make("r" + r, rate).SetActive(false);
				}
				Add<UISprite>("Lockedm", Make("Locked", button.transform).transform);
			}
		}
		Set(Add<LevelDots>("LevelDots"), "onS", Make("Marker"));
		Logos();
	}

	static void Level(int n) {
		MenuControl menu = Add<MenuControl>("LevelMenu");
		menu.curLevel = n;
		Transform m = menu.transform;
		MainControl main = Add<MainControl>("main");
		Set(main, "sItem", Make("Item", main.transform).transform);
		GameObject resume = Add<UILabel>("Countdown", m).gameObject;
		resume.SetActive(false);
		GameObject back = Make("PauseBack", m);
		back.SetActive(false);
		// Hidden panels start at (0, 1000, 0) and are played in. The status panels start already
		// in place.
		Set(menu, "dieM1_TP", Panel("Die1", m, false), "dieM2_TP", Panel("Die2", m, false),
			"pauseM1_TP", Panel("Pause1", m, false), "pauseM2_TP", Panel("Pause2", m, false),
			"menuS", Add<AudioSource>("MenuSound", m), "main", main.gameObject, "resumeL", resume,
			"statusLeft", Panel("StatusLeft", m, true).gameObject, "statusRight", Panel("StatusRight", m, true).gameObject,
			"bRStatus", Panel("BottomStatus", m, true), "paBack", back, "maskOff", Engine.Prefab("MaskOff"),
			"gameUICa", Add<UICamera>("UICamera", m));
		Add<UILabel>("goldL1");
		Logos();
		RocketB rocket = Add<RocketB>("Rocket");
		rocket.rCount = 1;
		rocket.gameObject.layer = 10;
		// The rocket sits at the origin with a collider, so it counts in Engine's contact check.
		rocket.gameObject.AddComponent<BoxCollider>();
		Set(rocket, "rS", Add<UISprite>("Icon", rocket.transform), "rL", Add<UILabel>("Count", rocket.transform),
			"mainOb", main.gameObject, "sTS", rocket.gameObject.AddComponent<TweenScale>());
		Hun hun = Add<Hun>("Hun");
		// At (2, 0, 0) Hun is 2 away from the rocket, beyond the 0.5 contact distance, so no
		// trigger fires when the level starts.
		hun.transform.localPosition = new Vector3(2, 0, 0);
		hun.gameObject.AddComponent<BoxCollider>();
		if (n == 1) {
			// Only level 1 gets the hint objects.
			HintControl hints = Add<HintControl>("HintControl");
			Set(hints, "hintM1", Make("Hint1", hints.transform), "hintM2", Make("Hint2", hints.transform),
				"hintM3", Make("Hint3", hints.transform), "hintM4", Make("Hint4", hints.transform), "mainT", main.transform);
		}
	}

	// A panel that slides in from 1000 above; shown panels start in.
	static TweenPosition Panel(string name, Transform parent, bool shown) {
		TweenPosition tween = Add<TweenPosition>(name, parent);
		tween.from = new Vector3(0, 1000, 0);
		// to keeps its default of (0, 0, 0). A shown panel starts there, and a hidden one starts
		// at (0, 1000, 0).
		tween.transform.localPosition = shown ? tween.to : tween.from;
		return tween;
	}

	static void Languages() {
		// FindGameObjectsWithTag finds these two objects by the tags "cn" and "en".
		Make("TextCn").tag = "cn";
		Make("TextEn").tag = "en";
	}

	static void Logos() {
		Make("loadLogoEn");
		Make("loadLogoCn");
	}

	static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}

	// Sets serialized fields by name, as Unity's scene loader does: name, value, name, value...
	static void Set(MonoBehaviour script, params object[] fields) {
		// The arguments are read in pairs. An odd count throws IndexOutOfRangeException at
		// fields[i + 1], and only non-public instance fields declared on the script's own type can
		// be found.
		for (int i = 0; i < fields.Length; i += 2) {
			script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		}
	}
}
