/*
 * Marks one mission on a map. Close, Open and InProgress set its material and a string state, and
 * OpenState fills a shared mission window from that state. While the window is open, Update reads
 * touches on its close and play buttons and reports the choice to the main camera by messages:
 * prize, another-mission flag and level index. Arena markers show as playable and load the last
 * scene in the build.
 */
using UnityEngine;

[System.Serializable]
public class mission_map : MonoBehaviour
{
	/// <summary>
	/// Reward sent to the camera as LevelPrize when play is pressed.
	/// </summary>
	public int revard;
	public bool another_mission;
	public Material[] mission_textures;
	public Texture mission_screen;
	public bool arena;
	public int level;
	public Texture close_button_level;
	public Texture play_button_level;
	private GUITexture mission_window;
	/// <summary>
	/// Holds "Close", "Open" or "InProgress"; OpenState forces it to "Open" for arena markers.
	/// </summary>
	private string state;
	private GUITexture close_screen;
	private GUITexture play_button;
	private GUITexture level_screen;
	private GUITexture close_button;
	/// <summary>
	/// Set while this marker holds the window; OpenState does nothing while it is set, and Update
	/// reads touches only then.
	/// </summary>
	private bool open;
	private GameObject cam_obj;
	public bool dialog;
	public Texture dialog_texture;
	public int who_dialog;
	public mission_map()
	{
		revard = 100;
		state = "Close";
	}

	public virtual void Awake()
	{
		cam_obj = GameObject.FindGameObjectWithTag("MainCamera");
		if (arena)
		{
			// Arena markers use the last scene index, e.g. a levelCount of 12 gives level 11.
			level = Application.levelCount - 1;
		}
	}

	public virtual void CloseWindow()
	{
		mission_window.gameObject.SetActive(false);
		open = false;
	}

	public virtual void Update()
	{
		if (open)
		{
			foreach (Touch touch in Input.touches)
			{
				// Closing sends CSB to the camera and hides the window without loading a level.
				if (close_button.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{
					cam_obj.SendMessage("CSB", SendMessageOptions.DontRequireReceiver);
					mission_window.gameObject.SetActive(false);
					open = false;
				}
				// In "Open" state the camera is told AnotherMission true, while "InProgress"
				// passes the another_mission field; a "Close" marker's play button has no handler.
				if (state == "Open" && (play_button.HitTest(touch.position) && touch.phase == TouchPhase.Began))
				{
					mission_window.gameObject.SetActive(false);
					print("OPEN TOUCH REGISTER !!!!!!!!!!!!!!!!!!!!!!!!!!!");
					open = false;
					cam_obj.SendMessage("LevelPrize", revard, SendMessageOptions.DontRequireReceiver);
					cam_obj.SendMessage("AnotherMission", true, SendMessageOptions.DontRequireReceiver);
					cam_obj.SendMessage("LevelLoading", level, SendMessageOptions.DontRequireReceiver);
				}
				if (state == "InProgress" && (play_button.HitTest(touch.position) && touch.phase == TouchPhase.Began))
				{
					print("OPEN TOUCH REGISTER !!!!!!!!!!!!!!!!!!!!!!!!!!!");
					mission_window.gameObject.SetActive(false);
					open = false;
					cam_obj.SendMessage("LevelPrize", revard, SendMessageOptions.DontRequireReceiver);
					cam_obj.SendMessage("AnotherMission", another_mission, SendMessageOptions.DontRequireReceiver);
					cam_obj.SendMessage("LevelLoading", level, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// Takes the shared window, finds its named children and skins them for this marker's state.
	/// NewSize passes this marker's position with w set to 1.
	/// </summary>
	public virtual void OpenState(GUITexture mw)
	{
		if (!open)
		{
			mission_window = mw;
			mission_window.gameObject.SetActive(true);
			close_screen = mission_window.transform.Find("screen_closed").guiTexture;
			play_button = mission_window.transform.Find("play_button").guiTexture;
			level_screen = mission_window.transform.Find("screen").guiTexture;
			close_button = mission_window.transform.Find("close_button").guiTexture;
			print("My State Is " + state);
			mission_window.transform.SendMessage("NewSize", new Vector4(transform.position.x, transform.position.y, transform.position.z, 1f), SendMessageOptions.DontRequireReceiver);
			if (!arena)
			{
				// A closed marker shows the closed overlay and uses close_button_level as its play
				// button texture.
				if (state == "Close")
				{
					close_screen.gameObject.SetActive(true);
					level_screen.texture = mission_screen;
					play_button.texture = close_button_level;
				}
				if (state == "Open")
				{
					close_screen.gameObject.SetActive(false);
					level_screen.texture = mission_screen;
					play_button.texture = play_button_level;
				}
				if (state == "InProgress")
				{
					// Dialog data goes to the camera, speaker index first and then texture, before
					// the window is skinned.
					if (dialog)
					{
						print("SEND DIALOG TO CAMERA");
						cam_obj.SendMessage("WhoDialog", who_dialog, SendMessageOptions.DontRequireReceiver);
						cam_obj.SendMessage("Dialog", dialog_texture, SendMessageOptions.DontRequireReceiver);
					}
					close_screen.gameObject.SetActive(false);
					level_screen.texture = mission_screen;
					play_button.texture = play_button_level;
				}
			}
			else
			{
				if (dialog)
				{
					print("SEND DIALOG TO CAMERA");
					cam_obj.SendMessage("WhoDialog", who_dialog, SendMessageOptions.DontRequireReceiver);
					cam_obj.SendMessage("Dialog", dialog_texture, SendMessageOptions.DontRequireReceiver);
				}
				close_screen.gameObject.SetActive(false);
				level_screen.texture = mission_screen;
				play_button.texture = play_button_level;
				// Setting "Open" here makes a later play touch take the Open path in Update.
				state = "Open";
			}
			open = true;
		}
	}

	public virtual void Close()
	{
		// mission_textures needs at least three entries: index 0 for Close, 1 for Open, 2 for
		// InProgress.
		renderer.material = mission_textures[0];
		state = "Close";
	}

	public virtual void Open()
	{
		renderer.material = mission_textures[1];
		state = "Open";
	}

	public virtual void InProgress()
	{
		renderer.material = mission_textures[2];
		state = "InProgress";
	}

	public virtual void Main()
	{
	}
}
