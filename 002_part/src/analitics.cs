/*
 * Persists across scenes, starts Google Analytics tracking with a device-model event, and sends
 * events whose category comes from an earlier SetCategory message. Other objects send SetCategory
 * and then SendEventMy, and each scene load does the same with LevelLoaded and the scene name.
 */
using UnityEngine; 

public class analitics : MonoBehaviour {
	
	string category;
	
	
	void Awake () {
		DontDestroyOnLoad(this);
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking ();
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Device ", "Is ", SystemInfo.deviceModel);	
	}

	void OnLevelWasLoaded (int l)  {
		gameObject.SendMessage ("SetCategory", "LevelLoaded", SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage ("SendEventMy", Application.loadedLevelName, SendMessageOptions.DontRequireReceiver);
	}
	
	void SetCategory (string c) {
		category = c;
	}
	void SendEventMy (string message) {	
		print ("111111111111111111111Analitics SendEvent "+category+" "+message);
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent (category, "Action", message);	
	}
	
	void ScreenCapture () {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView ("Screen");
	}
	
}
