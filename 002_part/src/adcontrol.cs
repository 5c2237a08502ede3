/*
 * Keeps one object alive across scene loads that sets the AdMob banner and interstitial unit IDs
 * and tracks, through the loaded and opened events, whether an interstitial is ready. Each time
 * scene index 1 loads, it shows the interstitial if one is ready. Otherwise it starts and loads
 * one, so it can be shown on a later load.
 */
using UnityEngine;


public class adcontrol : MonoBehaviour {
	private const string MY_BANNERS_AD_UNIT_ID 	   	 = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	/// <summary>
	/// True between the interstitial's loaded event and its opened event.
	/// </summary>
	bool IsInterstisialsAdReady;
	
	void Awake(){
		DontDestroyOnLoad (this);

		SA_Singleton<AndroidAdMobController>.instance.Init (MY_BANNERS_AD_UNIT_ID);	
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener ("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener ("on_interstitial_ad_opened", OnInterstisialsOpen);
	}
	
	void Update () {
	
	}
	
	void OnLevelWasLoaded (int l) {
		if (l == 1 ){
			if (IsInterstisialsAdReady) {
				SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
			} else { 
				SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd ();
				SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();
			}
		}
	}
	
	private void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}
	
	private void OnInterstisialsOpen () {
		IsInterstisialsAdReady = false;
	}
}
