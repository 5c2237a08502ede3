/*
 * Serializable enum selecting the Basic (0) or Complex (1) tweak mode.
 */
using UnityEngine;

[System.Serializable]
public enum TweakMode34 {
	Basic = 0,
	Complex = 1,
}
