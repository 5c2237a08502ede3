/*
 * On Awake, loads the "tutorial" scene when the PlayerPrefs key "Tuorial" is absent, and
 * "MainMenuMap" otherwise.
 */
using UnityEngine;

[System.Serializable]
public class load_menu : MonoBehaviour {

  public load_menu() {
  }

  public virtual void Awake() {
    if (!PlayerPrefs.HasKey("Tuorial")) {
      Application.LoadLevel("tutorial");
    }
    else {
      Application.LoadLevel("MainMenuMap");
    }
  }

  public virtual void Update() {
  }

  static public void Main() {
  }
}
