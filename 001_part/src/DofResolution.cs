/*
 * Serializable enum of three resolution levels whose values start at 2, not 0.
 */
using UnityEngine;

[System.Serializable]
public enum DofResolution {
	High = 0x2,
	Medium = 0x3,
	Low = 0x4
}
