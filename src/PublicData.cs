/*
 * Holds static game-wide flags, counters and an int list that any script can read or change.
 */
using UnityEngine;

public class PublicData {
    public static bool isGameSus = false;
    public static bool isStart = false;
    public static bool isIni = false;
    public static bool isRestoreClick = false;
    public static int curBlood = 2;
    public static int curSpeed = 48;
    public static BetterList<int> tarToyList = new BetterList<int>();
}
