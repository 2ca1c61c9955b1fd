// Stand-in for the Tapjoy ads plug-in: it logs the connect request.
using UnityEngine;

public class TapjoyPlugin {
	public static void RequestTapjoyConnect(string appID, string secretKey) {
		Debug.Log("TapjoyPlugin: connect requested");
	}
}
