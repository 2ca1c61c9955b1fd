// Stand-in for 2D Toolkit's sprite animator: it counts the times its clip is played.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour {
	internal int plays;

	public void Play() {
		plays++;
	}
}
