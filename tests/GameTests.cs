/*
 * Drives the game end to end through text commands and checks both the console log and the scene
 * dump from "show" against expected lines and saved values. Before each test the constructor
 * deletes the shared save file and calls Launch. Launch resets every writable static of the game's
 * assembly to the value captured when this class loaded, binds PlayerPrefs to the save file,
 * registers scenes and opens "Intro". Helpers send command strings through Commands.Run while
 * capturing console output. Because statics and Console.Out are shared, the assembly attribute
 * turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example does: its scenes and its commands.
public class GameTests : IDisposable {
	/// <summary>
	/// One temp path serves as the save store for every test; it is deleted before and after each
	/// test so no saved value carries over between tests.
	/// </summary>
	static readonly string save = Path.GetTempFileName();

	// The statics of the game and the stand-ins as they are before any play.
	static readonly (FieldInfo field, object value)[] statics = typeof(MainMenu).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters && t.Name[0] != '<')
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>
	/// xUnit builds a new instance per test, so this runs once per test, and the delete comes
	/// before Launch so the game starts without a save.
	/// </summary>
	public GameTests() {
		File.Delete(save);
		Launch();
	}

	/// <summary>
	/// Runs after each test and leaves no save file in the temp folder.
	/// </summary>
	public void Dispose() {
		File.Delete(save);
	}

	// A new launch: every static starts again, a collection as a new empty one; the save file stays.
	static void Launch() {
		// Nulls, strings and value types are put back as captured. Any other object is replaced by
		// a new instance of its runtime type, because the captured reference is the same object
		// the game went on changing; a list filled in an earlier test comes back empty.
		foreach (var (field, value) in statics) {
			field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
		}
		// Bound after the statics are reset and before any scene opens, so whatever the starting
		// scenes read or write goes to this file.
		PlayerPrefs.UseFile(save);
		Scenes.Register();
		Engine.Open("Intro");
	}

	/// <summary>
	/// The finally puts the real writer back even when act throws, so a failed assertion cannot
	/// leave later output captured. Output written before a throw is lost with the exception.
	/// </summary>
	static string Capture(Action act) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			act();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Lines run in the given order, and their output comes back as one string, which is how tests
	/// see log lines such as "click refused" or plugin messages.
	/// </summary>
	static string Run(params string[] lines) {
		return Capture(() => Array.ForEach(lines, Commands.Run));
	}

	/// <summary>
	/// With no path, "show " is sent with a trailing space; tests pass a name such as "Rocket" or
	/// "Level17" to get only the lines for that object.
	/// </summary>
	static string Show(string path = "") {
		return Run("show " + path);
	}

	/// <summary>
	/// These are substring checks, so a part ending in "\n" pins the end of a line: "Rocket/Icon\n"
	/// passes only when nothing follows the name on that line.
	/// </summary>
	static void Has(string shown, params string[] parts) {
		foreach (string part in parts) {
			Assert.Contains(part, shown);
		}
	}

	/// <summary>
	/// Fails as soon as any one part is present.
	/// </summary>
	static void Lacks(string shown, params string[] parts) {
		foreach (string part in parts) {
			Assert.DoesNotContain(part, shown);
		}
	}

	/// <summary>
	/// The first second passes the intro's timed steps; "Ready" lets the tap start the game; the
	/// second wait lets the menu come up. The returned log carries the start-up plugin messages.
	/// </summary>
	static string ToMenu() {
		return Run("wait 1", "send Ini Ready", "click Ini/Tap StartGame", "wait 1");
	}

	/// <summary>
	/// Simulates a restart: statics reset but the save file stays. The language is set after Launch
	/// and before the menu loads, so the menu reads it.
	/// </summary>
	static string Relaunch(SystemLanguage language = SystemLanguage.English) {
		Launch();
		Application.systemLanguage = language;
		return ToMenu();
	}

	/// <summary>
	/// 0.7 s per step covers the loading path the menu test traces: Loading at 0.5 s and the target
	/// scene at 0.6 s.
	/// </summary>
	static void ToLevel1() {
		ToMenu();
		Run("click MainMenu EnterChoose", "wait 0.7", "click Level1/Actived/LButton LoadLevel", "wait 0.7");
	}

	/// <summary>
	/// Waits 0.7 s, enough for the 0.6 s path through Loading, and then returns the scene name.
	/// </summary>
	static string SceneAfter(string click) {
		Run("click " + click, "wait 0.7");
		return Application.loadedLevelName;
	}

	// How far main flies along z in the given seconds.
	static float Fly(string seconds) {
		// Only the difference matters: a paused craft gives exactly 0, and a speed of 60 held for
		// 1 s gives about 60.
		float z = GameObject.Find("main").transform.localPosition.z;
		Run("wait " + seconds);
		return GameObject.Find("main").transform.localPosition.z - z;
	}

	/// <summary>
	/// Values come back in key order, so they compare directly with an array literal.
	/// </summary>
	static int[] Saved(params string[] keys) {
		return keys.Select(PlayerPrefs.GetInt).ToArray();
	}

	[Fact]
	public void IntroScalesItsArtLoadsTheMenuAndStartsTheGameOnlyOnceReady() {
		// Set before the art is scaled at 1 s; at this width the expected scale is 0.95.
		Screen.width = 1136;
		Run("wait 0.4");
		Has(Show(), "Ini/IntroMusic, music stopped");
		Run("wait 0.6");
		Has(Show(), "Ini/Art, scale (0.95, 0.95, 1)", "Ini/IntroMusic, music playing", "Ini/TapLabel, label \"\"", "Ini/Tap, collider on", "\nMainMenu\n");
		Lacks(Show(), "\nlis\n");
		// Before Ready, neither back nor tap acts: quit stays false, time stays x9 and the intro
		// music stays stopped.
		Run("send MainMenu OnBack", "click Ini/Tap StartGame");
		Assert.False(Engine.quit);
		Has(Show(), "time x9", "Ini/IntroMusic, music stopped");
		// After Ready the tap counts a game, returns time to x1, starts the menu music and turns
		// the intro cameras off.
		Run("send Ini Ready", "click Ini/Tap StartGame");
		Has(Show(), "Ini/TapLabel, label \"Tap to start\"", "time x1", "MainMenu/MenuMusic, music playing", "Ini/Camera, camera off", "Ini/ArtCamera, camera off", "Ini/UICamera, UI camera off");
		Assert.Equal(1, PlayerPrefs.GetInt("gameCount"));
		// Back on the menu 0.5 s later removes Ini and sets Engine.quit.
		Run("wait 0.5", "send MainMenu OnBack");
		Lacks(Show(), "Ini");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FirstLaunchSavesTheDefaultsOnceAndRemovesTheOtherLanguage() {
		// A new save holds 300 gold, speed 48, blood 2, level 1 rated 0, levels 2 and 60 at -1,
		// and stage 1 and plane 1 marked. After a relaunch, gold set to 5 is still 5, so defaults
		// are written only when there is no save.
		Has(ToMenu(), "GoogleIAB: billing started", "PlayGameServices: started", "TapjoyPlugin: connect requested");
		Assert.Equal(new[] { 1, 0, -1, -1, 300, 48, 2, 1, 1, 1 }, Saved("isExist", "LevelRate1", "LevelRate2", "LevelRate60", "gold", "curSpeed", "curBlood", "UnlockS1", "curPlane", "plane1"));
		Has(Show(), "\nTextEn\n");
		Lacks(Show(), "TextCn");
		PlayerPrefs.SetInt("gold", 5);
		Relaunch(SystemLanguage.Chinese);
		Assert.Equal(5, PlayerPrefs.GetInt("gold"));
		Has(Show(), "\nTextCn\n");
		Lacks(Show(), "TextEn");
	}

	[Fact]
	public void MenuOpensStagesEndlessAndTheirFirstLevelsAtTheirStarTotals() {
		// The star totals traced here: 29 on level 14 keeps stage 2 shut and 30 opens it. With 50,
		// endless opens but stage 3 stays shut. 80 on level 30 opens stage 3, and 130 on level 45
		// opens stage 4. A stage's next level goes from -1 to 0 only once the level before it has
		// a rating.
		ToMenu();
		PlayerPrefs.SetInt("LevelRate14", 29);
		Relaunch();
		Assert.Equal(new[] { 0, -1 }, Saved("UnlockS2", "LevelRate16"));
		PlayerPrefs.SetInt("LevelRate14", 30);
		Relaunch();
		Assert.Equal(new[] { 1, -1 }, Saved("UnlockS2", "LevelRate16"));
		PlayerPrefs.SetInt("LevelRate15", 0);
		Relaunch();
		Assert.Equal(new[] { 0, 0, 0 }, Saved("LevelRate16", "UnlockS3", "UnlockEndless"));
		Has(Show(), "MainMenu/EndlessLock", "MainMenu/UnlockInfo");
		PlayerPrefs.SetInt("LevelRate14", 50);
		Relaunch();
		Assert.Equal(new[] { 1, 0 }, Saved("UnlockEndless", "UnlockS3"));
		Lacks(Show(), "MainMenu/EndlessLock", "MainMenu/UnlockInfo");
		Has(Show(), "MainMenu/EndlessLabel, label \"Endless\"\n");
		Relaunch(SystemLanguage.Chinese);
		Has(Show(), "MainMenu/EndlessLabelCn\n");
		// The next Relaunch starts from a new default save, clearing the ratings set above.
		File.Delete(save);
		Relaunch();
		PlayerPrefs.SetInt("LevelRate30", 80);
		Relaunch();
		Assert.Equal(new[] { 1, 1, 0, 0 }, Saved("UnlockS2", "UnlockS3", "UnlockS4", "LevelRate31"));
		File.Delete(save);
		Relaunch();
		PlayerPrefs.SetInt("LevelRate45", 130);
		Relaunch();
		Assert.Equal(new[] { 1, 1, 1, -1, 0 }, Saved("UnlockS2", "UnlockS3", "UnlockS4", "LevelRate31", "LevelRate46"));
	}

	[Fact]
	public void MenuRestoresTheSaveAndRunsItsTimers() {
		// These values are written before Intro opens, so the menu restores them instead of the
		// defaults.
		PlayerPrefs.SetInt("isExist", 1);
		PlayerPrefs.SetInt("isMute", 1);
		PlayerPrefs.SetInt("curSpeed", 60);
		PlayerPrefs.SetInt("curBlood", 5);
		// By 0.5 s the menu has read the save into PublicData but its UI camera is still off. The
		// camera comes on by 1 s, and the title animation first plays by 2.5 s.
		Has(Run("wait 0.5"), "GoogleIAB: inventory of toy_unlockallscene, toy_doublecrystal, toy_1200crystal, toy_4000crystal, toy_15000crystal: none owned");
		Has(Show(), "MainMenu/UICamera, UI camera off");
		Assert.Equal((60, 5), (PublicData.curSpeed, PublicData.curBlood));
		Run("wait 0.5");
		Has(Show(), "MainMenu/UICamera, UI camera on", "MainMenu/MusicOff", "MainMenu/MenuMusic, music stopped, muted", "MainMenu/Title, played 0");
		Lacks(Show(), "MainMenu/MusicOn");
		Run("wait 1.5");
		Has(Show(), "MainMenu/Title, played 1");
		Run("wait 9");
		// 4 to 9 s apart: the second play falls at 6 to 11 s, and a third can come at 10 s.
		Assert.Matches("MainMenu/Title, played [23]\n", Show());
	}

	[Fact]
	public void LaunchesAreCountedForRatingAndSignIn() {
		// Sign-in shows on the first launch and again when sent directly. The relaunch returned as
		// `third` opens the rating page without signing in, and the next relaunch shows no rating.
		Has(ToMenu(), "PlayGameServices: signed in");
		Has(Run("send MainMenu EnableGameSevice"), "PlayGameServices: signed in");
		string third = Relaunch();
		Lacks(third, "signed in");
		Has(third, "ShareAndroid: rating page opened");
		Lacks(Relaunch(), "rating");
		Assert.Equal(4, PlayerPrefs.GetInt("gameCount"));
	}

	[Fact]
	public void SettingsSlideAndTheMusicChoiceIsKept() {
		ToMenu();
		Lacks(Show(), "MainMenu/MusicOff");
		Run("click MainMenu OpenSetting");
		Has(Show(), "MainMenu/Setting, tween in");
		Run("click MainMenu CloseSetting", "click MainMenu SetMusic");
		Has(Show(), "MainMenu/Setting, tween out", "MainMenu/MenuMusic, music playing, muted", "MainMenu/MusicOff");
		Lacks(Show(), "MainMenu/MusicOn");
		Relaunch();
		Has(Show(), "MainMenu/MenuMusic, music playing, muted");
		Run("click MainMenu SetMusic");
		Has(Show(), "MainMenu/MenuMusic, music playing\n", "MainMenu/MusicOn");
		Lacks(Show(), "MainMenu/MusicOff");
		Assert.Equal(0, PlayerPrefs.GetInt("isMute"));
	}

	[Fact]
	public void MenuButtonsLeaveThroughLoadingInTheirLanguage() {
		ToMenu();
		Run("click MainMenu EndLess");
		Has(Show(), "MainMenu/UnlockInfo, tween in");
		Run("click MainMenu EndLess");
		Has(Show(), "MainMenu/UnlockInfo, tween out");
		Run("click MainMenu EndLess");
		Has(Show(), "MainMenu/UnlockInfo, tween in");
		Run("click MainMenu EnterChoose");
		Has(Show(), "MainMenu/UICamera, UI camera off", "MaskOff(Clone), pos (0, -2000, 1000)", "\nloadLogoEn\n");
		Lacks(Show(), "loadLogoCn");
		Run("wait 0.5");
		Has(Show(), "scene Loading", "\nTextEn\n");
		Lacks(Show(), "TextCn");
		Run("wait 0.1");
		Assert.Equal("Choose", Application.loadedLevelName);
		Relaunch(SystemLanguage.Chinese);
		Run("click MainMenu EnterChoose");
		Has(Show(), "\nloadLogoCn\n");
		Lacks(Show(), "loadLogoEn");
		Run("wait 0.5");
		Has(Show(), "\nTextCn\n");
		Lacks(Show(), "TextEn");
		Run("wait 0.2", "click Level1/Actived/LButton LoadLevel");
		Lacks(Show(), "loadLogoEn");
		Relaunch();
		Assert.Equal("Shop", SceneAfter("MainMenu EnterShop"));
		PlayerPrefs.SetInt("UnlockEndless", 1);
		Relaunch();
		Assert.Equal("EndlessMode", SceneAfter("MainMenu EndLess"));
	}

	[Fact]
	public void LevelMenuButtonsLeaveThroughLoading() {
		ToLevel1();
		Run("click LevelMenu ResetGame");
		Has(Show(), "LevelMenu/UICamera, UI camera off", "MaskOff(Clone), pos (0, -2000, 1000)", "\nloadLogoEn\n");
		Lacks(Show(), "loadLogoCn");
		Run("wait 0.7");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal("Level2", SceneAfter("LevelMenu NextLevel"));
		Assert.Equal("Start", SceneAfter("LevelMenu Home"));
		Has(Show(), "MainMenu/MenuMusic, music playing", "MainMenu/UICamera, UI camera off");
		Run("wait 1");
		Assert.Equal("Choose", SceneAfter("MainMenu EnterChoose"));
		Assert.Equal("Level1", SceneAfter("Level1/Actived/LButton LoadLevel"));
		Assert.Equal("Shop", SceneAfter("LevelMenu Shop"));
	}

	[Fact]
	public void PurchasesAreAskedButUnpaidOnesUnlockNothing() {
		string log = ToMenu() + Run("click MainMenu UnlockEndLess", "click MainMenu RestorePurchase");
		Has(log, "GoogleIAB: purchase of toy_unlockallscene: unpaid", "GoogleIAB: inventory of toy_unlockallscene, toy_doublecrystal: none owned");
		Assert.True(PublicData.isRestoreClick);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockEndless"));
		Has(Show(), "MainMenu/EndlessLock");
		Run("send MainMenu RemoveLock");
		Lacks(Show(), "MainMenu/EndlessLock", "MainMenu/UnlockInfo");
		Has(Show(), "MainMenu/EndlessLabel, label \"Endless\"\n");
		Assert.Equal("EndlessMode", SceneAfter("MainMenu EndLess"));
		Relaunch(SystemLanguage.Chinese);
		Run("send MainMenu RemoveLock");
		Has(Show(), "MainMenu/EndlessLabelCn\n");
		Run("click MainMenu EnterChoose", "wait 0.7");
		Has(Run("click Stage2/SceneLock BuyKey"), "GoogleIAB: purchase of toy_unlockallscene: unpaid");
		Has(Show(), "Stage2/SceneLock");
	}

	[Fact]
	public void LeaderboardGetsTheStarTotalWhenSignedInElseSignInStarts() {
		ToLevel1();
		PlayerPrefs.SetInt("LevelRate1", 3);
		SceneAfter("LevelMenu Home");
		Run("wait 1");
		Has(Run("click MainMenu OpenLead"), "PlayGameServices: leaderboard YOUR_LEADERBOARD_ID: 3");
		Relaunch();
		string log = Run("click MainMenu OpenLead");
		Has(log, "PlayGameServices: signed in");
		Lacks(log, "leaderboard");
	}

	[Fact]
	public void GoldIsSpentFromGoldFirstThenOfferPointsAndNeverBeyondTheBalance() {
		DataBinding.SetInt("gold", 100);
		DataBinding.SetInt("dmtotal", 80);
		DataBinding.SetInt("dmconsumed", 20);
		Assert.Equal(160, MainMenu.GetCurGold());
		MainMenu.SpendGold(30);
		Assert.Equal(new[] { 70, 20 }, Saved("gold", "dmconsumed"));
		Has(Capture(() => MainMenu.SpendGold(100)), "DMOffer: consumed 30 points");
		Assert.Equal(new[] { 0, 50 }, Saved("gold", "dmconsumed"));
		MainMenu.SpendGold(31);
		Assert.Equal(30, MainMenu.GetCurGold());
		MainMenu.AddGold(5);
		Assert.Equal(5, DataBinding.GetInt("gold"));
	}

	[Fact]
	public void OfferWallCountsAreKeptAndAHigherLocalConsumedCountIsSentBack() {
		ToMenu();
		Has(Run("send MainMenu DMTotalPoint 50", "send MainMenu DMTotalPoint many"), "FormatException");
		Assert.Equal(50, PlayerPrefs.GetInt("dmtotal"));
		Run("send MainMenu DMConsumedPoint 10");
		Assert.Equal(10, PlayerPrefs.GetInt("dmconsumed"));
		Has(Run("send MainMenu DMConsumedPoint 4"), "DMOffer: consumed 6 points");
		Assert.Equal(10, PlayerPrefs.GetInt("dmconsumed"));
		Assert.Equal(340, MainMenu.GetCurGold());
	}

	// Exactly one star image shows for the level.
	static void Image(string shown, int level, int image) {
		// Integer division gives the stage: level 15 gives 29 / 15 = 1, and level 16 gives 30 / 15
		// = 2. Assert.Single fails when no star line or more than one star line matches.
		Assert.Equal($"Stage{(level + 14) / 15}/Level{level}/Actived/rate/r{image}", Assert.Single(shown.Split('\n'), line => line.Contains($"/Level{level}/Actived/rate/r")));
	}

	[Fact]
	public void LevelButtonsShowTheirNumberStarsAndLock() {
		// Ratings 1 to 3 show images r1 to r3, while rating 7 on level 16 shows r0. Counts are
		// numbered within a stage, so level 16 reads "01". Level 17 has no rating, so it stays
		// locked and its clicks are refused until ButtonUnlock.
		ToMenu();
		PlayerPrefs.SetInt("LevelRate2", 1);
		PlayerPrefs.SetInt("LevelRate3", 2);
		PlayerPrefs.SetInt("LevelRate15", 3);
		PlayerPrefs.SetInt("LevelRate16", 7);
		Run("click MainMenu EnterChoose", "wait 0.7");
		string levels = Show();
		Has(levels, "Stage1/Level15/Actived/LButton, collider on, scale (2, 2, 1)", "Stage1/Level15/Actived/LCount, label \"15\", pos (0, 30, -1), scale (75, 75, 1)",
			"Stage2/Level16/Actived/LCount, label \"01\"", "Stage1/Level4/Locked/Lockedm\n", "Stage2/Level17/Locked/Lockedm, alpha 0.5");
		Lacks(levels, "Level15/Locked");
		foreach (var (level, image) in new[] { (1, 0), (2, 1), (3, 2), (15, 3), (16, 0) }) {
			Image(levels, level, image);
		}
		Has(Run("click Level17/Actived/LButton LoadLevel"), "click refused");
		Run("send Level17 ButtonUnlock");
		Has(Show("Level17"), "Stage2/Level17/Actived/LCount, label \"02\"");
		Lacks(Show("Level17"), "Locked");
		Image(Show("Level17"), 17, 0);
	}

	[Fact]
	public void StageLocksShowTheirNeedUntilOpenAndDotsMarkThePage() {
		// Stage 3 needs 80 stars; with 3 + 1 = 4 stars its slider reads 4 / 80 = 0.05. Dot markers
		// sit at page * 60 - 90, so pages 0 to 3 give -90, -30, 30 and 90.
		ToMenu();
		PlayerPrefs.SetInt("UnlockS2", 1);
		PlayerPrefs.SetInt("LevelRate1", 3);
		PlayerPrefs.SetInt("LevelRate2", 1);
		Run("click MainMenu EnterChoose", "wait 0.7");
		string stages = Show();
		Lacks(stages, "Stage2/SceneLock");
		Has(stages, "Stage2/Level17/Locked/Lockedm\n", "Stage3/SceneLock/Stars, label \"80\"", "Stage3/SceneLock/Slider, slider 0.05", "Stage3/Level32/Locked/Lockedm, alpha 0.5");
		for (int page = 0; page < 4; page++) {
			Run("send LevelDots SetCount " + page);
			Has(Show("Marker"), $"Marker, pos ({page * 60 - 90}, 0, 0)");
		}
		Assert.Equal("Level2", SceneAfter("Level2/Actived/LButton LoadLevel"));
	}

	[Fact]
	public void LevelMenuPausesCountsDownToResumeAndShowsDeath() {
		// Main does not move while paused or during the 3, 2, 1 countdown; it moves again only
		// once the countdown is gone and the status bars are back.
		ToLevel1();
		Has(Show("goldL1"), "goldL1, label \"300\"");
		Run("click LevelMenu PauseGame");
		Has(Show(), "LevelMenu/Pause1, tween in", "LevelMenu/Pause2, tween in", "LevelMenu/MenuSound, music playing", "LevelMenu/StatusLeft, tween out",
			"LevelMenu/StatusRight, tween out", "LevelMenu/BottomStatus, tween out", "LevelMenu/PauseBack", "main/Item, pos (0, -2000, 0)");
		Assert.Equal(0, Fly("1"));
		Run("click LevelMenu ResumeGame", "wait 0.5");
		Has(Show(), "LevelMenu/Pause1, tween out", "LevelMenu/Pause2, tween out", "main/Item\n", "LevelMenu/Countdown, label \"3\"");
		Lacks(Show(), "PauseBack");
		Run("wait 1");
		Has(Show(), "LevelMenu/Countdown, label \"2\"");
		Run("wait 1");
		Has(Show(), "LevelMenu/Countdown, label \"1\"");
		Assert.Equal(0, Fly("0.9"));
		Run("wait 0.1");
		Lacks(Show(), "Countdown");
		Has(Show(), "LevelMenu/StatusLeft, tween in", "LevelMenu/StatusRight, tween in", "LevelMenu/BottomStatus, tween in");
		Assert.True(Fly("1") > 0);
		Assert.Equal("Level1", SceneAfter("LevelMenu ResetGame"));
		Run("send LevelMenu Die");
		Has(Show(), "LevelMenu/Die1, tween in", "LevelMenu/Die2, tween in", "LevelMenu/MenuSound, music playing");
	}

	[Fact]
	public void HintsOpenOnceEachAsMainPassesAndATapClosesThemOnlyAfterTheirLockOut() {
		// Each inner loop waits in 0.1 s steps until a hint suspends the game, for at most 400
		// steps (40 s). Then main must sit within 5 units past that hint's z. A tap at 1.3 s is
		// ignored and one at 1.6 s closes the hint, so the lock-out ends between those times.
		ToLevel1();
		Lacks(Show("HintControl"), "HintControl/Hint");
		float[] at = { 150, 380, 980, 1600 };
		for (int hint = 1; hint <= 4; hint++) {
			for (int frame = 0; frame < 400 && !PublicData.isGameSus; frame++) {
				Run("wait 0.1");
			}
			Assert.InRange(GameObject.Find("main").transform.localPosition.z, at[hint - 1], at[hint - 1] + 5);
			Assert.Equal("HintControl/Hint" + hint, Assert.Single(Show().Split('\n'), line => line.StartsWith("HintControl/Hint")));
			Assert.Equal(0, Fly("1.3"));
			Run("tap");
			Has(Show(), "HintControl/Hint" + hint);
			Run("wait 0.3", "tap");
			Lacks(Show(), "HintControl/Hint");
		}
		Assert.True(Fly("0.5") > 20);
		Lacks(Show(), "HintControl/Hint");
	}

	[Fact]
	public void MainFliesAtTheSavedSpeedStopsWhenPausedAndBoostsForFiveSeconds() {
		// Launch rather than Relaunch, because ToLevel1 goes through the menu itself. A boost
		// covers 588 in 4.9 s, 120 per second, twice the saved 60, and speed is back to 60 once
		// the 5 s have passed.
		ToMenu();
		PlayerPrefs.SetInt("curSpeed", 60);
		Launch();
		ToLevel1();
		SceneAfter("LevelMenu NextLevel");
		Assert.InRange(Fly("1"), 59.9f, 60.1f);
		Run("send main SpeedUp");
		Assert.InRange(Fly("4.9"), 587.9f, 588.1f);
		Run("wait 0.2");
		Assert.InRange(Fly("1"), 59.9f, 60.1f);
		Run("send main Pause");
		Assert.Equal(0, Fly("1"));
		Run("send main Resume");
		Assert.InRange(Fly("1"), 59.9f, 60.1f);
	}

	[Fact]
	public void RocketBoostsOnceAUseAndHidesWhenNoneAreLeft() {
		// With the default speed of 48, a rocket use gives 96 per second. During a use the count
		// fades out and further clicks are refused. When no uses remain, the button loses its
		// collider. curHat 6 starts a level with two uses.
		ToLevel1();
		Has(Show("Rocket"), "Rocket/Count, label \"x1\"\n");
		Run("click Rocket OnClick");
		Has(Show("Rocket"), "Rocket/Count, label \"x1\", alpha 0");
		Assert.InRange(Fly("1"), 95.9f, 96.1f);
		Has(Run("click Rocket OnClick"), "click refused");
		Run("wait 4.2");
		Has(Show("Rocket"), "Rocket, collider off", "Rocket/Icon, alpha 0");
		Has(Run("click Rocket OnClick"), "click refused");
		Run("send Rocket AddCount");
		Has(Show("Rocket"), "Rocket, collider on", "Rocket/Icon\n", "Rocket/Count, label \"x1\"\n");
		PlayerPrefs.SetInt("curHat", 6);
		SceneAfter("LevelMenu ResetGame");
		Has(Show("Rocket"), "Rocket/Count, label \"x2\"");
	}

	[Fact]
	public void PickupHomesOnTheRocketAndGivesItAUse() {
		// In 0.3 s the pickup closes 0.68 to 0.7 units toward the rocket. After another second it
		// is gone and the rocket count reads x2.
		ToLevel1();
		Transform hun = GameObject.Find("Hun").transform;
		float distance = hun.position.magnitude;
		Run("send Hun SetTar Rocket", "wait 0.3");
		Assert.InRange(distance - hun.position.magnitude, 0.68f, 0.7f);
		Run("wait 1");
		Has(Show("Rocket"), "Rocket/Count, label \"x2\"");
		Lacks(Show(), "Hun");
	}
}
