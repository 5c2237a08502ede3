/*
 * Serializable enum choosing between two bloom blend modes, Screen or Add.
 */
using UnityEngine;

[System.Serializable]
public enum BloomScreenBlendMode  {
	Screen = 0,
	Add = 1,
}
