/*
 * Serializable enum of three sun shaft resolutions, from Low (0) to High (2).
 */
using UnityEngine;

[System.Serializable]
public enum SunShaftsResolution {
	Low = 0,
	Normal = 1,
	High = 2,
}
