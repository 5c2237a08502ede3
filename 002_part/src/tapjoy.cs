/*
 * Connects to Tapjoy at Start with logging enabled and credits earned tap points to gold in
 * PlayerPrefs. The handlers are hooked in Awake, which runs before the connect request in Start.
 * On a successful connect, the point balance is requested and conect is set, which GetTapJoy
 * checks before showing offers.
 */
using UnityEngine;
using System.Collections.Generic;

public class tapjoy : MonoBehaviour
{	
	bool conect;
	void Start()
	{
		// Attaches the current thread to the Java VM before the plugin makes JNI calls.
		AndroidJNI.AttachCurrentThread();
		Dictionary< string, object > connectFlags = new Dictionary<string, object>();
		
		connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
		TapjoyPlugin.RequestTapjoyConnect( "YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectFlags );
	}
	
	void Awake() {	  
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
	}

	void OnDisable() {
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
	}

	/// <summary>
	/// Key for the connect flags dictionary built in Start.
	/// </summary>
	static string ENABLE_LOGGING_ANDROID      = "enable_logging";

	void GetTapJoy () {
		if (conect){
			TapjoyPlugin.ShowOffers();
		} else {
			AndroidMessage.Create ("TapJoy Connect Failed", string.Empty);
		}
	}
	 
	public void HandleTapjoyConnectSuccess() {
		TapjoyPlugin.GetTapPoints();
		Debug.Log("C#: HandleTapjoyConnectSuccess"); 
		conect = true;
	}
	
	public void HandleTapjoyConnectFailed() {
		Debug.Log("C#: HandleTapjoyConnectFailed");
		conect = false;
	}
		
	/// <summary>
	/// Adds the reported points to gold, so 30 points on 100 gold saves 130, then shows the
	/// plugin's default earned-currency alert.
	/// </summary>
	public void HandleTapPointsEarned(int points) {
		Debug.Log("C#: CurrencyEarned: " + points);

		PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+points);
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
	}
	
	public void HandleShowOffersFailed() {
		Debug.Log("C#: HandleShowOffersFailed");
	}
	
	void Update () {
	
	}


}
