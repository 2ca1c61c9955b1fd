// Stand-in for the Android share plug-in: Rate logs that the store's rating page opens.
using UnityEngine;

public class ShareAndroid {
	public static void Rate() {
		Debug.Log("ShareAndroid: rating page opened");
	}
}
