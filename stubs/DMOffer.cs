// Stand-in for the offer-wall plug-in: it keeps and logs the points the game consumes.
using UnityEngine;

public class DMOffer {
	static int consumed = 0;

	public static void ConsumPointsWithNum(int points) {
		consumed += points;
		Debug.Log("DMOffer: consumed " + points + " points, " + consumed + " in all");
	}
}
