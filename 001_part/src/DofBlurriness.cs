/*
 * Serializable enum of blurriness levels whose values are the powers of two 1, 2 and 4.
 */
using UnityEngine;


[System.Serializable]
public enum DofBlurriness {
	Low = 1,
	High = 2,
	VeryHigh = 4
}
