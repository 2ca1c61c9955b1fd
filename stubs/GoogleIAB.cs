// Stand-in for the Google Play billing plug-in: it owns and sells nothing, so every answer is unpaid.
using UnityEngine;

public class GoogleIAB {
	public static void init(string publicKey) {
		Debug.Log("GoogleIAB: billing started");
	}

	public static void queryInventory(string[] skus) {
		Debug.Log("GoogleIAB: inventory of " + string.Join(", ", skus) + ": none owned");
	}

	public static void purchaseProduct(string sku) {
		Debug.Log("GoogleIAB: purchase of " + sku + ": unpaid");
	}
}
