/*
 * Serializable enum whose values act as bit flags, since BackgroundAndForeground (0x3) equals
 * Background | Foreground.
 */
using UnityEngine;

[System.Serializable]
public enum BokehDestination {
	Background = 0x1,
	Foreground = 0x2,
	BackgroundAndForeground = 0x3
}
