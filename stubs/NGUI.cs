// Stand-in for NGUI: the widgets, tweens and helpers the game's scripts call, each doing its plain work.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget { }

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

// Clicks get through only while a UICamera of the scene is on; the host checks that before a click.
public class UICamera : MonoBehaviour { }

// Tweens end where they are played to at once: at `to` played forward, at `from` played back.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	internal bool? playedForward;

	public void Play(bool forward) {
		playedForward = forward;
		Apply(forward);
	}

	protected abstract void Apply(bool forward);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Apply(bool forward) {
		transform.localPosition = forward ? to : from;
	}
}

public class TweenScale : UITweener {
	public Vector3 from, to;

	protected override void Apply(bool forward) {
		transform.localScale = forward ? to : from;
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}
}

public class BetterList<T> : List<T> { }
