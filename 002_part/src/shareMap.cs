/*
 * Shares a full-screen screenshot while showing the share_screen GUITexture, found under the
 * object tagged GUI.
 */
using UnityEngine;
using System.Collections;

public class shareMap : MonoBehaviour {
	Transform gui_all;
	GUITexture share_screen;
	void Awake () {
		gui_all = GameObject.FindGameObjectWithTag ("GUI").transform;
		share_screen = gui_all.Find ("share_screen").guiTexture;
	}

	IEnumerator ShareScreen () {		
		share_screen.gameObject.SetActive (true);

		// The image is shown, then the code waits a second and to the end of a frame so it is
		// rendered before ReadPixels copies the whole screen into an RGB24 texture. The texture is
		// destroyed once the share intent receives it.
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
		share_screen.gameObject.SetActive (false);
	}

	void Update () {
	
	}
}
