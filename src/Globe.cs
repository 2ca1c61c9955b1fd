/*
 * Static slot for the scene name that the Loading scene opens next.
 */
using UnityEngine;

public class Globe {
    public static string loadName;

}
