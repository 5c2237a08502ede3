/*
 * Drives a touch menu with two screens: a splash with a pulsing enter button, and a level picker
 * with arrows and a play button. menu_state, "first" or "levels", decides which touches and Escape
 * presses are handled each frame. Awake finds the GUITextures under the objects tagged menu_splash
 * and menu_levels, hides the picker and starts the pulse. Fade covers the screen while it swaps
 * splash for picker. LoadingFade covers the screen, shows the loading image and loads the chosen
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainmenu : MonoBehaviour {
  private Transform start;
  private GUITexture enter;
  private GUITexture fade_effect;
  private GUITexture loading_screen;
  private Transform levels;
  private GUITexture levelt;
  private GUITexture next;
  private GUITexture back;
  private GUITexture play;
  private GUITexture exit;
  /// <summary>
  /// A scene build index kept from 2 to 7; its preview is levelTextures[level - 2], so that array
  /// needs at least six entries.
  /// </summary>
  private int level;
  public Texture[] levelTextures;
  public string menu_state;
  public AudioClip enter_sound;
  public AudioClip button_audio;

  public mainmenu() {
    this.level = 2;
    this.menu_state = "first";
  }

  public virtual void Awake() {
    this.start = GameObject.FindGameObjectWithTag("menu_splash").transform;
    this.enter = this.start.Find("enter").guiTexture;
    this.fade_effect = this.start.Find("splash_screen").guiTexture;
    this.loading_screen = this.start.Find("loading").guiTexture;
    this.fade_effect.gameObject.SetActive(false);
    // Unparenting keeps these overlays usable after Fade deactivates the splash root, since
    // deactivating a parent also hides its children.
    this.fade_effect.transform.parent = null;
    this.loading_screen.gameObject.SetActive(false);
    this.loading_screen.transform.parent = null;
    this.levels = GameObject.FindGameObjectWithTag("menu_levels").transform;
    this.levelt = this.levels.Find("level1").guiTexture;
    this.next = this.levels.Find("arrow_right").guiTexture;
    this.back = this.levels.Find("arrow_left").guiTexture;
    this.play = this.levels.Find("play").guiTexture;
    this.levels.gameObject.SetActive(false);
    this.StartCoroutine("EnterFade");
  }

  public virtual void Update() {
    foreach (Touch finger in Input.touches) {
      if (this.menu_state == "first" && this.enter.HitTest(finger.position)) {
        if (finger.phase == TouchPhase.Began) {
          this.audio.PlayOneShot(this.enter_sound);
          // The state changes at once, so further taps on enter during the fade do not start Fade
          // again.
          this.menu_state = "levels";
          this.StartCoroutine("Fade");
        }
      }
      if (this.menu_state == "levels") {
        if (this.next.HitTest(finger.position) && finger.phase == TouchPhase.Began) {
          this.audio.PlayOneShot(this.button_audio);
          this.level += 1;
          // From 7, next gives 8, which wraps to 2 and shows texture 0.
          if (this.level > 7) {
            this.level = 2;
          }
          this.levelt.texture = this.levelTextures[this.level - 2];
        }
        if (this.back.HitTest(finger.position) && finger.phase == TouchPhase.Began) {
          this.audio.PlayOneShot(this.button_audio);
          this.level -= 1;
          // From 2, back gives 1, which wraps to 7 and shows texture 5.
          if (this.level < 2) {
            this.level = 7;
          }
          this.levelt.texture = this.levelTextures[this.level - 2];
        }
        if (this.play.HitTest(finger.position) && finger.phase == TouchPhase.Began) {
          this.audio.PlayOneShot(this.button_audio);
          this.StartCoroutine("LoadingFade");
        }
      }
    }
    // The else-if keeps the frame that returns to the splash from also quitting; the splash comes
    // back with no fade.
    if (this.menu_state == "levels" && Input.GetKey(KeyCode.Escape)) {
      this.menu_state = "first";
      this.start.gameObject.SetActive(true);
      this.levels.gameObject.SetActive(false);
    }
    else if (this.menu_state == "first" && Input.GetKey(KeyCode.Escape)) {
      Application.Quit();
    }
  }

  /// <summary>
  /// Loops until the object is disabled. Each cycle lowers alpha by 1.0 over 100 steps and then
  /// raises it back. Color is a struct, so it is copied, changed and assigned back.
  /// </summary>
  public virtual IEnumerator EnterFade() {
    for (; ; ) {
      // render_enter_anim
      for (int s = 0; s < 100; s++) {
        Color enter_color = this.enter.color;
        enter_color.a = this.enter.color.a - 0.01f;
        this.enter.color = enter_color;
        yield return new WaitForSeconds(0.005f);
      }
      for (int t = 0; t < 100; t++) {
        Color enter_color = this.enter.color;
        enter_color.a = this.enter.color.a + 0.01f;
        this.enter.color = enter_color;
        yield return new WaitForSeconds(0.005f);
      }
    }
  }

  /// <summary>
  /// Raises the overlay's alpha by 1.0 over 100 steps, each waiting at least a frame, before the
  /// loading image appears.
  /// </summary>
  public virtual IEnumerator LoadingFade() {
    this.fade_effect.gameObject.SetActive(true);
    for (int t = 0; t < 100; t++) {
      Color fade_color = this.fade_effect.color;
      fade_color.a = this.fade_effect.color.a + 0.01f;
      this.fade_effect.color = fade_color;
      yield return new WaitForSeconds(0.005f);
    }
    this.loading_screen.gameObject.SetActive(true);
    yield return new WaitForSeconds(0.1f);
    this.fade_effect.gameObject.SetActive(false);
    // The int overload loads by build index, which is the value the arrows chose.
    Application.LoadLevel(this.level);
  }

  public virtual IEnumerator Fade() {
    this.fade_effect.gameObject.SetActive(true);
    for (int t = 0; t < 100; t++) {
      Color fade_color = this.fade_effect.color;
      fade_color.a = this.fade_effect.color.a + 0.01f;
      this.fade_effect.color = fade_color;
      yield return new WaitForSeconds(0.005f);
    }
    // The screens swap while the overlay fully covers them, so the change is hidden before the
    // fade back out.
    this.start.gameObject.SetActive(false);
    this.levels.gameObject.SetActive(true);
    for (int t = 0; t < 100; t++) {
      Color fade_color = this.fade_effect.color;
      fade_color.a = this.fade_effect.color.a - 0.01f;
      this.fade_effect.color = fade_color;
      yield return new WaitForSeconds(0.005f);
    }
    this.fade_effect.gameObject.SetActive(false);
  }

  static public void Main() {
  }
}
