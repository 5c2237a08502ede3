/*
 * Serializable enum with two depth-of-field quality settings, valued 1 and 2.
 */
using UnityEngine;

[System.Serializable]
public enum Dof34QualitySetting {
	OnlyBackground = 0x1,
	BackgroundAndForeground = 0x2
}
