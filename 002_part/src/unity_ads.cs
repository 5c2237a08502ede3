/*
 * Persists across scenes and offers a rewarded Unity Ads video through a banner GUITexture on
 * scene index 1. When that scene loads with an ad ready and no reward given yet, the banner is
 * shown and AdUp slides it in. Update opens the ad when a touch begins on the banner, and a
 * finished view grants 1 gold once while this object lives.
 */
using UnityEngine;
using System.Collections;

public class unity_ads : MonoBehaviour {
	GUITexture baner;
	void Awake () {
		DontDestroyOnLoad (this);
		baner = transform.Find ("unity_ads").guiTexture;
		
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}
	bool adshowed;
	void OnLevelWasLoaded(int lev) {
		if (lev == 1) {
			if (UnityEngine.Advertisements.Advertisement.isReady () && !adshowed) {
				baner.gameObject.SetActive(true);
				StartCoroutine ("AdUp");
			}
		} else {
			// Leaving scene 1 resets the banner to x 0.3 and hides it, ready for the next
			// slide-in.
			baner.transform.position = new Vector3 (0.3f, baner.transform.position.y, baner.transform.position.z);
			baner.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// After 2 seconds it plays the attached audio, then moves the banner's x from 0.3 to 0.5 in 21
	/// steps as p goes from 0 to 20, waiting about 0.01 seconds per step.
	/// </summary>
	IEnumerator AdUp () {
		yield return new WaitForSeconds (2); 

		audio.Play ();

		float p = 0;
		while (p < 21) {
			baner.transform.position = new Vector3 (0.3f+p/100, baner.transform.position.y, baner.transform.position.z);

			yield return new WaitForSeconds (0.01f); 	

			p++;
		}
	}

	void Update () {
		if (UnityEngine.Advertisements.Advertisement.isReady () && Application.loadedLevel == 1) {
			foreach (Touch touch in Input.touches) {
				if (baner.HitTest (touch.position) && touch.phase == TouchPhase.Began) {			
					var options = new UnityEngine.Advertisements.ShowOptions ();
					options.pause = true; 
					// The adshowed check stops a second finished view from paying again, and
					// skipped or failed views grant nothing.
					options.resultCallback = result => {
						if(!adshowed && result == UnityEngine.Advertisements.ShowResult.Finished) {
							adshowed = true;
							AndroidMessage.Create ("You have earned 1 G", string.Empty);
							PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+1);
							baner.gameObject.SetActive(false);
						}
					};				
					UnityEngine.Advertisements.Advertisement.Show (null, options);
				}
			}
		}
	}
}
