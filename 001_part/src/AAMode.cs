/*
 * Serializable enum listing seven anti-aliasing modes with fixed values 0 through 6.
 */
using UnityEngine;

[System.Serializable]
public enum AAMode {
	FXAA2 = 0,
	FXAA3Console = 1,
	FXAA1PresetA = 2,
	FXAA1PresetB = 3,
	NFAA = 4,
	SSAA = 5,
	DLAA = 6,
}
