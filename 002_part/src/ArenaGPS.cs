/*
 * Reports an arena run's kills, headshots and arena points, carried in a Vector3 as x, y and z, to
 * Google Play Games, and can share a screenshot of them. OpenLoaderBoards stores the rounded-up
 * values and then either submits them at once or starts a connection, whose player_connected event
 * submits them later. SubmiteScore sends only the stats that beat the best stored in PlayerPrefs
 * and counts the pending submissions in scoreCheck. OnScoreSubmited counts these down, so the
 * leaderboard UI opens after the last result returns.
 */
using UnityEngine; 
using System.Collections;

public class ArenaGPS : MonoBehaviour {
	
	/// <summary>
	/// Achievement IDs. SubmiteScore increments the three kill achievements by the run's kills and
	/// the three headshot achievements by the run's headshots.
	/// </summary>
	const string achievement_100_kils = "YOUR_ACHIEVEMENT_ID_100_KILLS";
	const string achievement_500_kills = "YOUR_ACHIEVEMENT_ID_500_KILLS";
	const string achievement_1_000_kills = "YOUR_ACHIEVEMENT_ID_1000_KILLS";
	const string achievement_10_headshots = "YOUR_ACHIEVEMENT_ID_10_HEADSHOTS";
	const string achievement_50_headshots = "YOUR_ACHIEVEMENT_ID_50_HEADSHOTS";
	const string achievement_100_headshots = "YOUR_ACHIEVEMENT_ID_100_HEADSHOTS";
	
	/// <summary>
	/// Leaderboard IDs. OnScoreSubmited compares result.leaderboardId against these to count down
	/// scoreCheck.
	/// </summary>
	const string LEADERBOARD_arena = "leaderboard_arena_points";
	const string LEADERBOARD_kills = "leaderboard_arena_kills";
	const string LEADERBOARD_headshots = "leaderboard_arena_headshots";
	
	/// <summary>
	/// Set by the first player_connected event and cleared on disconnect, so repeated connected
	/// events do not submit the same scores again.
	/// </summary>
	bool connect;
	/// <summary>
	/// Number of leaderboard submissions still waiting for a result. SubmiteScore raises it and
	/// OnScoreSubmited lowers it, and zero means the leaderboard UI can be shown.
	/// </summary>
	int scoreCheck;
	
	/// <summary>
	/// Stats from the latest run, rounded up from the Vector3 by OpenLoaderBoards and kept so
	/// SubmiteScore can run later from the connection callback.
	/// </summary>
	int arena_kills;
	int arena_headshots;
	int arena_points;

	Transform share_window;
	GUIText kills;
	GUIText headshots;
	GUIText a_points;
	
	/// <summary>
	/// Listeners are added here and removed in OnDestroy, so the shared connection and manager do
	/// not call back into a destroyed object.
	/// </summary>
	void Start (){
		SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected); 
		SA_Singleton<GooglePlayConnection>.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		GooglePlayManager.ActionSoreSubmited += OnScoreSubmited;
	}
	
	void OnDestroy (){
		SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected); 
		SA_Singleton<GooglePlayConnection>.instance.removeEventListener ("player_disconnected", OnPlayerDisconnected);
		GooglePlayManager.ActionSoreSubmited -= OnScoreSubmited;
	}
	
	/// <summary>
	/// Expects a child named result_arena_share that holds kills, headshots and total children with
	/// GUIText. If any of them is missing, Find returns null and the guiText access throws.
	/// </summary>
	void Awake () {
		share_window = transform.Find ("result_arena_share");
		kills = share_window.Find ("kills").guiText;
		headshots = share_window.Find ("headshots").guiText;
		a_points = share_window.Find ("total").guiText;
	}
	
	/// <summary>
	/// Each label shows the larger of the stored best and this run's value. For example, a stored
	/// kills of 10 and a points.x of 7.2 give CeilToInt 8, so the label reads Kills 10.
	/// </summary>
	IEnumerator ShareResult (Vector3 points) {

		if (PlayerPrefs.GetInt ("Arena_Kills") > Mathf.CeilToInt (points.x)){
			kills.text = "Kills "+PlayerPrefs.GetInt ("Arena_Kills");
		} else {
			kills.text = "Kills "+points.x;
		}
		
		if (PlayerPrefs.GetInt ("Arena_Headshots") > Mathf.CeilToInt (points.y)){
			headshots.text = "Headshots "+PlayerPrefs.GetInt ("Arena_Headshots");
		} else {
			headshots.text = "Headshots "+points.y;
		}
		
		if (PlayerPrefs.GetInt ("Arena_Points") > Mathf.CeilToInt (points.z)){
			a_points.text = "Arena Points "+PlayerPrefs.GetInt ("Arena_Points");
		} else {
			a_points.text = "Arena Points "+points.z;
		}
		
		// The window is shown, then the code waits a second and to the end of a frame so the
		// window is drawn before ReadPixels copies the whole screen into an RGB24 texture. The
		// texture is destroyed after the share intent receives it, and the window is hidden again.
		share_window.gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		yield return new WaitForEndOfFrame ();
		int width =  Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels( new Rect(0,0, width, height ), 0, 0);
		tex.Apply();
		AndroidSocialGate.StartShareIntent("Share My Record", "https://play.google.com/store/apps/details?id=com.ixvitor.caniballs", tex, string.Empty);
		Destroy(tex);
		share_window.gameObject.SetActive (false);
	}
	
	void OpenLoaderBoards (Vector3 points){
		
		// CeilToInt rounds up, so 7.2 kills is stored as 8.
		arena_kills = Mathf.CeilToInt (points.x);
		arena_headshots = Mathf.CeilToInt (points.y);
		arena_points = Mathf.CeilToInt (points.z);	
		
		// When not connected, submission waits for the player_connected event handled by
		// OnPlayerConnected.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {		
			SubmiteScore ();	
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect (); 
		}	
	}

	
	void showLeaderBoards () {
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI ();
	}
	
	void OnPlayerConnected() {
		if(!connect) {
			connect = true;
			SubmiteScore ();
		} 
	}
	
	
	void OnPlayerDisconnected() {
		connect = false;
	}
	
	/// <summary>
	/// A result for any of the three leaderboards lowers the count by one, and results for other
	/// IDs leave it unchanged.
	/// </summary>
	void OnScoreSubmited(GP_GamesResult result) {
		if (result.leaderboardId ==  LEADERBOARD_arena) {
			scoreCheck --;
		}
		if (result.leaderboardId ==  LEADERBOARD_kills) {
			scoreCheck --;
		}
		if (result.leaderboardId ==  LEADERBOARD_headshots) {
			scoreCheck --;
		}
		if (scoreCheck == 0) {
			showLeaderBoards ();
		}
	}
	
	/// <summary>
	/// Example: a run of 12 kills, 3 headshots and 40 points against stored values of 10, 5 and 30
	/// raises scoreCheck by 2 and submits kills and points. The stored bests are overwritten before
	/// the results arrive. With scoreCheck starting at zero and no stat beating its best, nothing
	/// is submitted and the final check opens the leaderboard UI at once.
	/// </summary>
	void SubmiteScore () {
		if (arena_kills > PlayerPrefs.GetInt ("Arena_Kills")) {
			scoreCheck ++;
			PlayerPrefs.SetInt ("Arena_Kills", arena_kills);
			SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_kills, arena_kills);
		}
		if (arena_headshots > PlayerPrefs.GetInt ("Arena_Headshots")) {
			scoreCheck ++;
			PlayerPrefs.SetInt ("Arena_Headshots", arena_headshots);
			SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_headshots, arena_headshots);
		}
		if (arena_points > PlayerPrefs.GetInt ("Arena_Points")) {
			scoreCheck ++;
			PlayerPrefs.SetInt ("Arena_Points", arena_points);
			SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_arena, arena_points);
		}
		
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_100_kils, arena_kills);
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_500_kills, arena_kills);
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_1_000_kills, arena_kills);
		
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_10_headshots, arena_headshots);
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_50_headshots, arena_headshots);
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievement_100_headshots, arena_headshots);
		
		
		if (scoreCheck == 0) {
			showLeaderBoards ();
		}
	}

}
