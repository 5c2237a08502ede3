/*
 * Measures frame rate on first launch and decides whether to warn or go to the main menu. Update
 * accumulates per-frame fps, Result averages samples for about five seconds, then shows a
 * not-supported screen with quit and continue buttons or fades into the menu. Both outcomes save
 * the "support" key, so later launches skip the test.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fpstest : MonoBehaviour {

	// The update frequency of the fps
	public float updateInterval = 0.5f;
	
	// Accumulated frames for the interval
	private float accum = 0.0f; 
	private float frames = 0.0f; 
	private float timeleft; // Left time for current interval
	
	public float[] center;
	
	float center_float =0;
	
	public Texture not_support_texture;
	
	GUITexture quit_button;
	
	
	bool not_support;
	
	GUITexture yes; 
	
	int enable_test = 1;
	
	GUITexture fade_texture;

	
	public void Awake () {
	
		fade_texture = transform.Find("fade").guiTexture;
		
		if (PlayerPrefs.HasKey("support")) enable_test = PlayerPrefs.GetInt("support"); 
		else {
			enable_test = 0;
		}
		
		if (enable_test == 0){
		quit_button = transform.Find("quit").guiTexture;
		 yes = transform.Find("yes").guiTexture;
		
		timeleft = updateInterval; 
		
		
		    StartCoroutine("Result");
		}
		else {Color fade_color = fade_texture.color; fade_color.a = 1; fade_texture.color = fade_color; Application.LoadLevel("mainmenu_beta");}
	}
	
	public void Update() {
		
		
		if (enable_test == 0){
		if (not_support){
			foreach (Touch touch_ in Input.touches){
				if (quit_button.HitTest(touch_.position)) Application.Quit();
				if (yes.HitTest(touch_.position)) Application.LoadLevel("mainmenu_beta");
			}
		}
		
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime is the current frame's fps; accum/frames gives the mean since the
		// last reset every updateInterval.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		if( timeleft <= 0.0 ) {
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
		}
	}
	
	public IEnumerator Result(){
		
		int t = 0;
		int counted = 0;
		while (t < 50){
			// Right after a reset frames is 0, giving NaN, so that sample is skipped; center needs
			// at least 50 entries.
			if (!float.IsNaN(accum / frames) && (accum / frames) != 0){
				center[t] = (accum / frames);
				center_float += center[t];
				counted++;
			}
			yield return new WaitForSeconds(0.1f);
			t++;
			
		}
		print("Center Float Is " + (center_float / counted));
		// For example, samples averaging 25 fps fall under 28 and show the warning.
		if ((center_float / counted) < 28) {guiTexture.texture = not_support_texture;
		quit_button.gameObject.SetActive(true); 
		yes.gameObject.SetActive(true);
		not_support = true; 
		PlayerPrefs.SetInt("support", 1);
		}
		else {
		StartCoroutine("FadeLoad");PlayerPrefs.SetInt("support", 1);
		}
		
	}
	
	public IEnumerator FadeLoad(){
		
		
		fade_texture.gameObject.SetActive(true);
		
		
		int i = 0;
		// Alpha rises 0.01 per step over 100 steps, starting from its current value.
		while (i < 100){
			
			Color fade_color = fade_texture.color;
			fade_color.a += 0.01f;
			fade_texture.color = fade_color;
			
			yield return new WaitForSeconds(0.005f);
			i++;
		}
		
		Application.LoadLevel("mainmenu_beta");
		
	}
	
}
