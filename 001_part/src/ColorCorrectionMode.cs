/*
 * Serializable enum selecting the Simple (0) or Advanced (1) color correction mode.
 */
using UnityEngine;

[System.Serializable]
public enum ColorCorrectionMode {
	Simple = 0,
	Advanced = 1,
}
