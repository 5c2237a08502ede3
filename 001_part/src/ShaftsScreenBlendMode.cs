/*
 * Serializable enum choosing between two shaft blend modes, Screen or Add.
 */
using UnityEngine;

[System.Serializable]
public enum ShaftsScreenBlendMode {
	Screen= 0,
	Add = 1,
}
