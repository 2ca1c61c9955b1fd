// Stand-in for Unity's blur image effect: nothing is rendered here, so it does nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
