/*
 * Serializable enum of three lens flare styles; Combined has the value 2.
 */
using UnityEngine;

[System.Serializable]
public enum LensflareStyle34 {
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
