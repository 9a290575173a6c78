/*
 * Web view orientation choice, portrait or landscape, with explicit integer values.
 */
using UnityEngine;

public enum UniWebViewOrientation {
    Portrait = 0,
    LandScape = 1
}
