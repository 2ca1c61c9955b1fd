// The player's side: each command line is a wait, a tap, a button click, a message from the game or
// a plug-in, or a look at the scene or the save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads one console line per Run call and turns it into engine frames, NGUI-style clicks,
/// SendMessage calls or printouts. Errors caused by bad input are printed, not thrown, so the read
/// loop keeps going.
/// </summary>
public static class Commands {
	public static void Run(string line) {
		Console.WriteLine("> " + line);
		// Empty entries are dropped, so extra spaces don't matter. A blank line gives an empty
		// array, which FirstOrDefault turns into the null case.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.FirstOrDefault()) {
				case null:
					break;
				case "wait":
					// Each pass runs a 0.1 s frame, and the count is round(S * 10). For example,
					// "wait 2.34" runs 23 frames, so 2.3 s of game time.
					for (int i = 0; i < Math.Round(double.Parse(w[1]) * 10); i++) {
						Engine.Frame(0.1f);
					}
					break;
				case "tap":
					// One 0.1 s frame with a touch that begins, which scripts read through Input.
					Engine.Frame(0.1f, true);
					break;
				case "click":
					// ElementAtOrDefault gives null when no argument is given, and Send then
					// passes no converted value.
					Click(w[1], w[2], w.ElementAtOrDefault(3));
					break;
				case "send":
					Send(Find(w[1]), w[2], w.ElementAtOrDefault(3));
					break;
				case "show":
					Show(w.Length > 1 ? Find(w[1]) : null);
					break;
				case "prefs":
					foreach (var p in PlayerPrefs.all.Where(p => w.Length < 2 || p.Key == w[1])) {
						Console.WriteLine(p.Key + " = " + p.Value);
					}
					break;
				default:
					Console.WriteLine("unknown command " + w[0]);
					break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine("usage: wait S | tap | click PATH MESSAGE [ARG] | send PATH MESSAGE [ARG] | show [PATH] | prefs [KEY]");
		} catch (ArgumentException e) {
			Console.WriteLine(e.Message);
		}
	}

	static GameObject Find(string path) {
		// GameObject.Find only sees objects that are active in the hierarchy, so hidden objects
		// can't be targeted.
		return GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);
	}

	// An NGUI button: refused while it is hidden, its collider is off or every UICamera is off; the
	// message goes to the first object from the button upwards that has a receiver.
	static void Click(string path, string message, string arg) {
		GameObject go = GameObject.Find(path);
		// With no Collider, the ?. gives null, and null == false is false, so an object without a
		// collider can still be clicked. At least one active, enabled UICamera must exist in the
		// scene.
		if (go == null || go.GetComponent<Collider>()?.enabled == false || !Engine.objects.Any(o => o.activeInHierarchy && o.GetComponent<UICamera>()?.enabled == true)) {
			Console.WriteLine("click refused: " + path + " can't be pressed now");
			return;
		}
		Transform t = go.transform;
		// Walks up the parents until one has a method with this name. If none has one, t ends as
		// null and the message goes to the button itself, where SendMessage logs that it has no
		// receiver.
		while (t != null && Receiver(t.gameObject, message) == null) {
			t = t.parent;
		}
		Send(t?.gameObject ?? go, message, arg);
	}

	static void Send(GameObject go, string message, string arg) {
		// The argument type comes from the first parameter of the first receiver found. With no
		// receiver or no parameters, type is null and the raw string is passed.
		Type type = Receiver(go, message)?.GetParameters().FirstOrDefault()?.ParameterType;
		object value = arg;
		// Transform and Collider arguments are paths of active objects. Find throws
		// ArgumentException for an unknown path.
		if (arg != null && type == typeof(Transform)) {
			value = Find(arg).transform;
		} else if (arg != null && type == typeof(Collider)) {
			value = Find(arg).GetComponent<Collider>();
		} else if (arg != null && type != null) {
			// The invariant culture makes "0.5" read as one half whatever the machine's culture
			// is. For example, "3" for an int parameter becomes 3.
			value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}
		go.SendMessage(message, value);
	}

	static MethodInfo Receiver(GameObject go, string message) {
		// Finds the first MonoBehaviour that has a method of this name, public or not.
		// Engine.Message later calls every receiver on the object, not only this one.
		return go.components.OfType<MonoBehaviour>().Select(mb => Engine.Receiver(mb, message)).FirstOrDefault(m => m != null);
	}

	static void Show(GameObject top) {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time x" + Time.timeScale);
		// Family lists the object first and then its children depth first. The filter also drops
		// everything under an inactive parent, since activeInHierarchy checks up the chain.
		foreach (GameObject go in (top?.Family() ?? Engine.objects).Where(o => o.activeInHierarchy)) {
			Console.WriteLine(string.Join(", ", Describe(go).Prepend(Path(go.transform))));
		}
	}

	static string Path(Transform t) {
		// Builds root/child/name, the same path form that GameObject.Find and click accept.
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}

	// What a player would see of an object.
	static IEnumerable<string> Describe(GameObject go) {
		// Each component matches at most one case. The UIWidget check sits outside the switch, so
		// a UILabel also reports its colour and alpha.
		foreach (Component c in go.components) {
			switch (c) {
				case UILabel label:
					yield return "label \"" + label.text + "\"";
					break;
				case UISlider slider:
					yield return "slider " + slider.sliderValue;
					break;
				case Collider collider:
					yield return "collider " + (collider.enabled ? "on" : "off");
					break;
				case Camera camera:
					yield return "camera " + (camera.enabled ? "on" : "off");
					break;
				case UICamera camera:
					yield return "UI camera " + (camera.enabled ? "on" : "off");
					break;
				case AudioSource music:
					yield return "music " + (music.isPlaying ? "playing" : "stopped") + (music.mute ? ", muted" : "");
					break;
				// A tween that was never played has a null playedForward and prints nothing.
				case UITweener tween when tween.playedForward != null:
					yield return "tween " + (tween.playedForward == true ? "in" : "out");
					break;
				case tk2dSpriteAnimator animator:
					yield return "played " + animator.plays;
					break;
			}
			if (c is UIWidget widget) {
				Color colour = widget.color;
				// Only a colour that isn't white is printed. For example, the locked endless
				// label's grey prints "colour (0.5, 0.5, 0.5)".
				if (colour.r != 1 || colour.g != 1 || colour.b != 1) {
					yield return $"colour ({colour.r}, {colour.g}, {colour.b})";
				}
				if (colour.a != 1) {
					yield return "alpha " + colour.a;
				}
			}
		}
		if (go.transform.localPosition.magnitude != 0) {
			yield return "pos " + go.transform.localPosition;
		}
		// The scale is printed whenever it differs from (1, 1, 1). For example, UnlockInfo starts
		// at zero and prints "scale (0, 0, 0)".
		if ((go.transform.localScale - new Vector3(1, 1, 1)).magnitude != 0) {
			yield return "scale " + go.transform.localScale;
		}
	}
}
