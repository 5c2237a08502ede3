/*
 * Serializable enum with three HDR bloom settings: Auto, On and Off.
 */
using UnityEngine;

[System.Serializable]
public enum HDRBloomMode {
	Auto = 0,
	On = 1,
	Off = 2,
}
