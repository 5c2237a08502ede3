/*
 * Runs a persistent Unity controller that keeps score for a level, runs the touch-driven pause,
 * help, win, lose and arena-result windows, and loads scenes. Awake caches the child windows once
 * and survives scene loads; OnLevelWasLoaded (or Awake when isTest is set) resets the counters,
 * finds the player, instantiater and kill counter, and starts equpe_weapons. Enemy scripts report
 * kills through IamHere and IamHereHeadshoot, and the player reaches Win or dead, which freeze the
 * scene with Set_Pause and open a window. Update then reads touches and moves through the
 * menu_state string values, changing PlayerPrefs settings, perk counts and gold and starting
 * LoadMenu or LoadLevelLoaded.
 */
using System;
using UnityEngine;
using System.Collections;
 
[Serializable]
public class gamemanager : MonoBehaviour
{
	/// <summary>
	/// When true, Awake runs the gameplay setup on the scene it starts in instead of waiting for
	/// OnLevelWasLoaded.
	/// </summary>
	public bool isTest;
	/// <summary>
	/// Counts every kill, headshots included, for the current level; reset by the level setup.
	/// </summary>
	public int kills;
	public int headshots;
	public int money;
	public int gold;
	/// <summary>
	/// Mission reward set through LevelPrize and added into the win total.
	/// </summary>
	public int cur_prize;
	public int total_in_level;
	public bool need_help;
	private Transform help;
	private GUITexture help_window;
	private GUITexture help_next_button;
	public Texture[] help_textures;
	public string mission_tupe;
	/// <summary>
	/// Kills reported during the short wait inside IamHere and IamHereHeadshoot; reaching 2 shows
	/// the double-kill popup, more than 2 shows the multikill popup.
	/// </summary>
	private int temp_kills;
	/// <summary>
	/// Cleared while a double or multikill popup is being spawned so that other pending kill
	/// coroutines skip their own popup.
	/// </summary>
	private bool yes_more_kils;
	public GameObject headshotobject;
	public GameObject doublekillbject;
	public GameObject multikillbject;
	private GameObject headshottempobject;
	public GameObject player;
	private GameObject instantiater;
	private float distToPlayer;
	public GameObject[] weapons;
	/// <summary>
	/// Equipped weapons in slots 0 to 2, sent to the player by equpe_weapons; a null slot is not
	/// sent.
	/// </summary>
	public GameObject[] weapons_in_use;
	public GameObject[] weapons_pickup;
	public int weapon_cur;
	public bool weapon_yes;
	public GameObject[] weapon_equpe;
	public GameObject money_pref;
	public AudioClip weapon_pickup_sound;
	public AudioClip money_pickup_sound;
	/// <summary>
	/// Current window: "game", "help", "pause", "win", "lose", "arena_result", "buy_difebrillator",
	/// "wait_connect" or "bay_gold". Update uses it to pick which buttons react.
	/// </summary>
	public string menu_state;
	private GUITexture pause_button;
	private GUITexture black_splash;
	private Transform win_window;
	private GUIText kills_text;
	private GUIText headshots_text;
	private GUIText collect_text;
	private GUIText prize_text;
	private GUIText total_text;
	private GUITexture win_replay_button;
	private GUITexture win_continue_button;
	private Transform lose_window;
	private GUIText collectlose_text;
	private GUITexture lose_replay_button;
	private GUITexture lose_continue_button;
	private GUITexture lose_reanimation_button;
	private Transform buy_defibrilator_window;
	private GUITexture buy_defibrilato_button;
	private GUITexture notbuy_defibrilato_button;
	public int reanimators;
	private Transform no_gold_window;
	private GUITexture no_gold_window_bay;
	private GUITexture no_gold_window_close;
	private Transform wait_connect_window;
	private GUITexture wait_connect_close;
	private Transform pause_window;
	private GUITexture min_sec_button;
	private GUITexture max_sec_button;
	private GUIText sec_num;
	/// <summary>
	/// Shot sensitivity, kept between 0.1 and 1 and stored under "sec"; shown as
	/// RoundToInt(value*10), so 0.5 is displayed as "5".
	/// </summary>
	private float secvensity;
	private GUITexture tupe_control_ray;
	public Texture tupe_control_ray_on;
	public Texture tupe_control_ray_off;
	private GUITexture tupe_control_button;
	public Texture tupe_control_button_on;
	public Texture tupe_control_button_off;
	private GUITexture autoain_check;
	public Texture autoaim_on_texture;
	public Texture autoaim_off_texture;
	/// <summary>
	/// Guard used inside one autoaim tap so the second branch does not flip the setting straight
	/// back.
	/// </summary>
	private bool autoaim_pressed;
	private GUITexture pause_replay_button;
	private GUITexture pause_continue_button;
	private GUITexture pause_mainmenu_button;
	private Transform arena_result_window;
	private GUITexture arena_result_share_button;
	private GUITexture arena_result_gps_button;
	private GUITexture arena_result_continue_button;
	private GUIText arena_result_kills_text;
	private GUIText arena_result_headshots_text;
	private GUIText arena_result_money_text;
	private GUIText arena_result_total_text;
	public AudioClip points_sound;
	public AudioClip share_sound;
	private GameObject kills_manager;
	private GUITexture loading_splash;
	/// <summary>
	/// Perk counts sent to the player at level start outside the arena; UsePerk lowers them along
	/// with their stored PlayerPrefs counts.
	/// </summary>
	public int perks_kill_all;
	public int perks_max_demage;
	public int perks_end_level;
	public int percs_god_mode;
	public int perks_inf_bulets;
	public int sheelds;
	public AudioClip pause_audio;
	public AudioClip button_audio;
	/// <summary>
	/// "MainMenu" or "GameLevel"; touch handling in Update runs only in "GameLevel".
	/// </summary>
	private string game_state;
	private bool another_mission;
	/// <summary>
	/// When false, a win leaves the stored "Mission" and "DialogIndex" progress unchanged.
	/// </summary>
	private bool anableDialog;
	public GameObject analitics;
	
	public gamemanager()
	{
		// Serialized public fields given defaults here can be replaced by values saved on the
		// component in the editor.
		need_help = true;
		mission_tupe = "kills";
		yes_more_kils = true;
		menu_state = "game";
		secvensity = 0.5f;
		autoaim_pressed = true;
		game_state = "MainMenu";
		anableDialog = true;
	}
	
	public virtual void Awake()
	{
		// The object survives scene loads, so Awake and this lookup run only once for it, and
		// every later scene is handled in OnLevelWasLoaded.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		pause_button = transform.Find("pause_button").guiTexture;
		black_splash = transform.Find("black_splash").guiTexture;
		// Each window is a child transform; its buttons and texts are found by child name and
		// cached as GUITexture or GUIText for hit tests and text updates.
		win_window = this.transform.Find("window_win");
		kills_text = win_window.Find("kills").guiText;
		headshots_text = win_window.Find("headshots").guiText;
		collect_text = win_window.Find("money collect").guiText;
		prize_text = win_window.Find("reward for mission").guiText;
		total_text = win_window.Find("total").guiText;
		win_replay_button = win_window.Find("replay").guiTexture;
		win_continue_button = win_window.Find("continue").guiTexture;
		lose_window = this.transform.Find("window_lose");
		collectlose_text = lose_window.Find("money collect").guiText;
		lose_replay_button = lose_window.Find("replay").guiTexture;
		lose_continue_button = lose_window.Find("continue").guiTexture;
		lose_reanimation_button = lose_window.Find("reanimate").guiTexture;
		buy_defibrilator_window = this.transform.Find("window_buy_defibrillator");
		buy_defibrilato_button = buy_defibrilator_window.Find("buy").guiTexture;
		notbuy_defibrilato_button = buy_defibrilator_window.Find("no_thanks").guiTexture;
		no_gold_window = this.transform.Find("window_nogold");
		no_gold_window_bay = no_gold_window.Find("offer").guiTexture;
		no_gold_window_close = no_gold_window.Find("close_button").guiTexture;
		wait_connect_window = this.transform.Find("window_wait_connect");
		wait_connect_close = wait_connect_window.Find("close_button").guiTexture;
		pause_window = this.transform.Find("window_pause");
		min_sec_button = pause_window.Find("min").guiTexture;
		max_sec_button = pause_window.Find("max").guiTexture;
		sec_num = pause_window.Find("secvensety").guiText;
		tupe_control_ray = pause_window.Find("auto_shot").guiTexture;
		tupe_control_button = pause_window.Find("manual_shot").guiTexture;
		autoain_check = pause_window.Find("autoaim").guiTexture;
		pause_replay_button = pause_window.Find("replay").guiTexture;
		pause_continue_button = pause_window.Find("continue").guiTexture;
		pause_mainmenu_button = pause_window.Find("mainmenu").guiTexture;
		help = this.transform.Find("window_help");
		help_window = help.Find("window").guiTexture;
		help_next_button = help.Find("next_help_button").guiTexture;
		arena_result_window = this.transform.Find("window_win_arena");
		arena_result_share_button = arena_result_window.Find("share").guiTexture;
		arena_result_gps_button = arena_result_window.Find("GPS_button").guiTexture;
		arena_result_continue_button = arena_result_window.Find("continue").guiTexture;
		arena_result_kills_text = arena_result_window.Find("kills").guiText;
		arena_result_headshots_text = arena_result_window.Find("headshots").guiText;
		arena_result_money_text = arena_result_window.Find("money").guiText;
		arena_result_total_text = arena_result_window.Find("arena_total").guiText;
		loading_splash = this.transform.Find("loading").guiTexture;
		// The loading splash stays hidden until LoadMenu or LoadLevelLoaded shows it;
		// OnLevelWasLoaded hides it again.
		loading_splash.gameObject.SetActive(false);
		if (Application.loadedLevel == 0)
		{
			game_state = "MainMenu";
			pause_button.gameObject.SetActive(false);
		}
		// Seeds automatic shooting as the stored control type the first time, so later reads of
		// "tupe_control" find a value.
		if (!PlayerPrefs.HasKey("tupe_control"))
		{
			PlayerPrefs.SetString("tupe_control", "auto");
		}
		analitics = GameObject.FindGameObjectWithTag("analitics");
		// Repeats the level>1 branch of OnLevelWasLoaded for the scene that is open at startup.
		if (isTest)
		{
			if (PlayerPrefs.HasKey("tupe_control"))
			{
				// The two stored control types light one button and dim the other; any other
				// stored string leaves both textures as they are.
				if (PlayerPrefs.GetString("tupe_control") == "auto")
				{
					tupe_control_ray.texture = tupe_control_ray_on;
					tupe_control_button.texture = tupe_control_button_off;
				}
				if (PlayerPrefs.GetString("tupe_control") == "manual")
				{
					tupe_control_ray.texture = tupe_control_ray_off;
					tupe_control_button.texture = tupe_control_button_on;
				}
			}
			if (PlayerPrefs.HasKey("autoaim"))
			{
				if (PlayerPrefs.GetInt("autoaim") == 1)
				{
					autoain_check.texture = autoaim_on_texture;
				}
				if (PlayerPrefs.GetInt("autoaim") == 0)
				{
					autoain_check.texture = autoaim_off_texture;
				}
			}
			kills = 0;
			headshots = 0;
			money = 0;
			game_state = "GameLevel";
			pause_button.gameObject.SetActive(true);
			instantiater = GameObject.FindGameObjectWithTag("instantiater");
			player = GameObject.FindGameObjectWithTag("Player");
			// If the Player tag was found on the object named DeadCollider, the root of its
			// hierarchy is used as the player instead.
			if (player.name == "DeadCollider")
			{
				player = player.transform.root.gameObject;
			}
			kills_manager = GameObject.FindGameObjectWithTag("killsmanager");
			// Started by name so it can run after Awake returns; it waits 0.5 s before messaging
			// the player.
			StartCoroutine("equpe_weapons");
			// Opening help pauses the level through Set_Pause, which needs instantiater and
			// player, both found above.
			if (need_help)
			{
				menu_state = "help";
				Set_Pause();
				help.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Fades the black overlay by lowering alpha 0.05 every 0.05 s for 20 steps, a total drop of
	/// 1.0 over about one second, so a fully opaque overlay reaches alpha 0.
	/// </summary>
	public virtual IEnumerator BlackSplash()
	{
		black_splash.gameObject.SetActive(true);
		int step = 0;
		while (step < 20)
		{
			Color c = black_splash.color;
			c.a = black_splash.color.a - 0.05f;
			black_splash.color = c;
			yield return new WaitForSeconds(0.05f);
			step++;
		}
	}
	
	/// <summary>
	/// Resets per-scene state after each load: level 1 is treated as the main menu and every index
	/// above 1 as a gameplay level; index 0 is handled only by Awake.
	/// </summary>
	public virtual void OnLevelWasLoaded(int level)
	{
		loading_splash.gameObject.SetActive(false);
		if (level == 1)
		{
			StartCoroutine("BlackSplash");
			game_state = "MainMenu";
			pause_button.gameObject.SetActive(false);
			if (anableDialog)
			{
				anableDialog = false;
			}
		}
		// Gameplay setup: refreshes the pause window's control and autoaim textures from
		// PlayerPrefs, zeroes the counters, finds the scene's objects by tag, equips weapons and
		// opens help if need_help is set.
		if (level > 1)
		{
			if (PlayerPrefs.HasKey("tupe_control"))
			{
				if (PlayerPrefs.GetString("tupe_control") == "auto")
				{
					tupe_control_ray.texture = tupe_control_ray_on;
					tupe_control_button.texture = tupe_control_button_off;
				}
				if (PlayerPrefs.GetString("tupe_control") == "manual")
				{
					tupe_control_ray.texture = tupe_control_ray_off;
					tupe_control_button.texture = tupe_control_button_on;
				}
			}
			if (PlayerPrefs.HasKey("autoaim"))
			{
				if (PlayerPrefs.GetInt("autoaim") == 1)
				{
					autoain_check.texture = autoaim_on_texture;
				}
				if (PlayerPrefs.GetInt("autoaim") == 0)
				{
					autoain_check.texture = autoaim_off_texture;
				}
			}
			kills = 0;
			headshots = 0;
			money = 0;
			game_state = "GameLevel";
			pause_button.gameObject.SetActive(true);
			instantiater = GameObject.FindGameObjectWithTag("instantiater");
			player = GameObject.FindGameObjectWithTag("Player");
			// Same DeadCollider redirect as in Awake: the player's root object receives all player
			// messages.
			if (player.name == "DeadCollider")
			{
				player = player.transform.root.gameObject;
			}
			kills_manager = GameObject.FindGameObjectWithTag("killsmanager");
			StartCoroutine("equpe_weapons");
			if (need_help)
			{
				menu_state = "help";
				Set_Pause();
				help.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Chooses the help picture by mission kind, using help_textures indexes 0 to 5; an unknown
	/// string leaves the current picture unchanged.
	/// </summary>
	public virtual void MissionTupe(string s)
	{
		if (s == "kills")
		{
			help_window.guiTexture.texture = help_textures[0];
		}
		if (s == "collect")
		{
			help_window.guiTexture.texture = help_textures[1];
		}
		if (s == "going")
		{
			help_window.guiTexture.texture = help_textures[2];
		}
		if (s == "waiting")
		{
			help_window.guiTexture.texture = help_textures[3];
		}
		if (s == "cach")
		{
			help_window.guiTexture.texture = help_textures[4];
		}
		if (s == "repair")
		{
			help_window.guiTexture.texture = help_textures[5];
		}
	}
	
	/// <summary>
	/// Sends the equipped weapons, perks and stored sensitivity to the player half a second after
	/// level setup, using messages the player may ignore.
	/// </summary>
	public virtual IEnumerator equpe_weapons()
	{
		yield return new WaitForSeconds(0.5f);
		print("equpe_weapons");
		if (weapon_equpe[0] != null)
		{
			player.SendMessage("Weapon_Equpe1", weapon_equpe[0], SendMessageOptions.DontRequireReceiver);
		}
		if (weapon_equpe[1] != null)
		{
			player.SendMessage("Weapon_Equpe2", weapon_equpe[1], SendMessageOptions.DontRequireReceiver);
		}
		if (weapon_equpe[2] != null)
		{
			player.SendMessage("Weapon_Equpe3", weapon_equpe[2], SendMessageOptions.DontRequireReceiver);
		}
		// Sent even when slot 2 is empty, with that slot's value as the argument.
		player.SendMessage("Init_Weapon", weapon_equpe[2], SendMessageOptions.DontRequireReceiver);
		// Perks go out only in scenes not named "arena"; kill_all, max_demage, end_level and
		// shields need a count above zero, god mode and infinite bullets any nonzero count.
		if (Application.loadedLevelName != "arena")
		{
			if (perks_kill_all > 0)
			{
				player.SendMessage("perks_kill_all", perks_kill_all, SendMessageOptions.DontRequireReceiver);
			}
			if (perks_max_demage > 0)
			{
				player.SendMessage("perks_max_demage", perks_max_demage, SendMessageOptions.DontRequireReceiver);
			}
			if (perks_end_level > 0)
			{
				player.SendMessage("perks_end_level", perks_end_level, SendMessageOptions.DontRequireReceiver);
			}
			if (percs_god_mode != 0)
			{
				player.SendMessage("percs_god_mode", percs_god_mode, SendMessageOptions.DontRequireReceiver);
			}
			if (perks_inf_bulets != 0)
			{
				player.SendMessage("perks_inf_bulets", perks_inf_bulets, SendMessageOptions.DontRequireReceiver);
			}
			if (sheelds > 0)
			{
				player.SendMessage("have_sheelds", true, SendMessageOptions.DontRequireReceiver);
			}
			player.SendMessage("Init_percs", SendMessageOptions.DontRequireReceiver);
		}
		// The first read of a missing "sec" stores the default 0.5, so the pause window and the
		// player start from the same stored value.
		if (PlayerPrefs.HasKey("sec"))
		{
			secvensity = PlayerPrefs.GetFloat("sec");
		}
		else
		{
			secvensity = 0.5f;
			PlayerPrefs.SetFloat("sec", secvensity);
		}
		sec_num.text = Mathf.RoundToInt(secvensity * 10).ToString();
		player.SendMessage("newsec", secvensity, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Spends one perk: the in-memory count always drops by one, and the stored count under its
	/// matching "percN" key drops only while it is above zero, so it never goes negative.
	/// </summary>
	public virtual void UsePerk(string perk)
	{
		if (perk == "kill_all")
		{
			perks_kill_all--;
			if (PlayerPrefs.GetInt("perc2") > 0)
			{
				PlayerPrefs.SetInt("perc2", PlayerPrefs.GetInt("perc2") - 1);
			}
		}
		if (perk == "max_demage")
		{
			perks_max_demage--;
			if (PlayerPrefs.GetInt("perc4") > 0)
			{
				PlayerPrefs.SetInt("perc4", PlayerPrefs.GetInt("perc4") - 1);
			}
		}
		if (perk == "end_level")
		{
			perks_end_level--;
			if (PlayerPrefs.GetInt("perc6") > 0)
			{
				PlayerPrefs.SetInt("perc6", PlayerPrefs.GetInt("perc6") - 1);
			}
		}
		if (perk == "god_mode")
		{
			percs_god_mode--;
			if (PlayerPrefs.GetInt("perc5") > 0)
			{
				PlayerPrefs.SetInt("perc5", PlayerPrefs.GetInt("perc5") - 1);
			}
		}
		if (perk == "inf_bullets")
		{
			perks_inf_bulets--;
			if (PlayerPrefs.GetInt("perc3") > 0)
			{
				PlayerPrefs.SetInt("perc3", PlayerPrefs.GetInt("perc3") - 1);
			}
		}
		if (perk == "sheeld")
		{
			sheelds--;
			if (PlayerPrefs.GetInt("perc0") > 0)
			{
				PlayerPrefs.SetInt("perc0", PlayerPrefs.GetInt("perc0") - 1);
			}
		}
	}
	
	/// <summary>
	/// Called for a headshot kill at pos: may drop loot, shows the headshot popup, counts a
	/// headshot and a kill, and after a 0.01 s wait shows a double or multikill popup if other
	/// kills arrived in the meantime.
	/// </summary>
	public virtual IEnumerator IamHereHeadshoot(Vector3 pos)
	{
		// The weapon pickup drops only when this headshot arrives with exactly 25 kills already
		// counted, that is as the 26th kill, and only if weapon_yes is set.
		if (weapon_yes && kills == 25)
		{
			Instantiate(weapons_pickup[weapon_cur], pos, Quaternion.identity);
		}
		// Random.Range with ints returns 0 to 9, so values 0 and 1 give a 20% money drop.
		if (UnityEngine.Random.Range(0, 10) < 2)
		{
			Instantiate(money_pref, pos, Quaternion.identity);
		}
		temp_kills++;
		headshottempobject = (GameObject)Instantiate(headshotobject, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
		// Popup scale is distance to the player divided by 30, sent as the w of the Vector4 with
		// the popup placed 8 units above the kill; at distance 60 the scale is 2.
		distToPlayer = Vector3.Distance(player.transform.position, pos) / 30;
		headshottempobject.SendMessage("NewSize", new Vector4(pos.x, pos.y + 8, pos.z, distToPlayer), SendMessageOptions.DontRequireReceiver);
		headshots++;
		kills++;
		if (kills_manager != null)
		{
			kills_manager.SendMessage("kill", SendMessageOptions.DontRequireReceiver);
		}
		// The wait lets other kill coroutines in the same short window raise temp_kills: two kills
		// give 2 and a double kill, three give more than 2 and a multikill.
		yield return new WaitForSeconds(0.01f);
		// The first coroutine to see the count shows the popup and zeroes temp_kills, so later
		// coroutines find 0 and show nothing.
		if (yes_more_kils && temp_kills == 2)
		{
			yes_more_kils = false;
			temp_kills = 0;
			headshottempobject = (GameObject)Instantiate(doublekillbject, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
			distToPlayer = Vector3.Distance(player.transform.position, pos) / 30;
			headshottempobject.SendMessage("NewSize", new Vector4(pos.x, pos.y + 8, pos.z, distToPlayer), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			yes_more_kils = true;
		}
		if (yes_more_kils && temp_kills > 2)
		{
			yes_more_kils = false;
			temp_kills = 0;
			headshottempobject = (GameObject)Instantiate(multikillbject, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
			distToPlayer = Vector3.Distance(player.transform.position, pos) / 30;
			headshottempobject.SendMessage("NewSize", new Vector4(pos.x, pos.y + 8, pos.z, distToPlayer), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			yes_more_kils = true;
		}
		// Cleared on every exit so the next kill starts a new streak from zero.
		temp_kills = 0;
	}
	
	/// <summary>
	/// Same as IamHereHeadshoot without the headshot popup, headshot count or weapon drop.
	/// </summary>
	public virtual IEnumerator IamHere(Vector3 pos)
	{
		if (UnityEngine.Random.Range(0, 10) < 2)
		{
			Instantiate(money_pref, pos, Quaternion.identity);
		}
		temp_kills++;
		kills++;
		if (kills_manager != null)
		{
			kills_manager.SendMessage("kill", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.01f);
		if (yes_more_kils && temp_kills == 2)
		{
			yes_more_kils = false;
			temp_kills = 0;
			headshottempobject = (GameObject)Instantiate(doublekillbject, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
			distToPlayer = Vector3.Distance(player.transform.position, pos) / 30;
			headshottempobject.SendMessage("NewSize", new Vector4(pos.x, pos.y + 8, pos.z, distToPlayer), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			yes_more_kils = true;
		}
		if (yes_more_kils && temp_kills > 2)
		{
			yes_more_kils = false;
			temp_kills = 0;
			headshottempobject = (GameObject)Instantiate(multikillbject, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
			distToPlayer = Vector3.Distance(player.transform.position, pos) / 30;
			headshottempobject.SendMessage("NewSize", new Vector4(pos.x, pos.y + 8, pos.z, distToPlayer), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			yes_more_kils = true;
		}
		temp_kills = 0;
	}
	
	/// <summary>
	/// Plays the pickup sound and adds m to the level's collected money, which counts toward the
	/// win total.
	/// </summary>
	public virtual void AddMoney(int m)
	{
		audio.PlayOneShot(money_pickup_sound);
		money += m;
	}
	
	public virtual void AddWeapon(string w)
	{
		audio.PlayOneShot(weapon_pickup_sound);
	}
	
	public virtual void LevelPrize(int p)
	{
		cur_prize = p;
	}
	
	/// <summary>
	/// Ends a non-arena level in victory after one second: logs analytics, advances stored
	/// progress, pauses the scene and reveals the score lines one per second.
	/// </summary>
	public virtual IEnumerator Win()
	{
		// Once the win window is up, menu_state is "win" and further calls do nothing.
		if (menu_state != "win")
		{
			yield return new WaitForSeconds(1f);
			if (Application.loadedLevelName == "tutorial")
			{
				if (analitics != null)
				{
					analitics.SendMessage("SetCategory", "Tutorial", SendMessageOptions.DontRequireReceiver);
					analitics.SendMessage("SendEventMy", "Tutorial complete", SendMessageOptions.DontRequireReceiver);
				}
				// Finishing the tutorial stores the "Tuorial" flag as 1, the same flag that
				// leaving the tutorial from the pause menu sets.
				PlayerPrefs.SetInt("Tuorial", 1);
			}
			if (analitics != null)
			{
				analitics.SendMessage("SetCategory", "LevelComplete", SendMessageOptions.DontRequireReceiver);
				analitics.SendMessage("SendEventMy", Application.loadedLevelName, SendMessageOptions.DontRequireReceiver);
			}
			if (!another_mission)
			{
				PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
				PlayerPrefs.SetInt("DialogIndex", PlayerPrefs.GetInt("DialogIndex") + 1);
			}
			Set_Pause();
			menu_state = "win";
			win_window.gameObject.SetActive(true);
			kills_text.text = "KILLS                                       " + kills.ToString();
			headshots_text.text = "HEADSHOTS                           " + headshots.ToString();
			collect_text.text = "COLLECTED MONEY              " + money.ToString();
			prize_text.text = "REWARD FOR MISSION         " + cur_prize.ToString();
			// Headshots are worth 10 each on top of collected money and the mission prize; 3
			// headshots, 40 money and a 100 prize make 170, which is added to the stored "baks".
			total_in_level = headshots * 10 + money + cur_prize;
			total_text.text = "TOTAL                                     " + total_in_level.ToString();
			PlayerPrefs.SetInt("baks", PlayerPrefs.GetInt("baks") + total_in_level);
			// Each score line gets the "Naezd" message in turn, with one second between lines.
			kills_text.gameObject.SendMessage("Naezd", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1f);
			headshots_text.gameObject.SendMessage("Naezd", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1f);
			collect_text.gameObject.SendMessage("Naezd", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1f);
			prize_text.gameObject.SendMessage("Naezd", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1f);
			total_text.gameObject.SendMessage("Naezd", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Handles player death: in the arena it shows an animated results window, elsewhere it logs
	/// the death and opens the lose window after 1.3 s; undead decides whether the reanimate button
	/// is shown.
	/// </summary>
	public virtual IEnumerator dead(bool undead)
	{
		if (Application.loadedLevelName == "arena")
		{
			menu_state = "arena_result";
			Set_Pause();
			yield return new WaitForSeconds(0.5f);
			arena_result_window.gameObject.SetActive(true);
			arena_result_kills_text.text = "KILLS                                       ";
			arena_result_headshots_text.text = "HEADSHOTS                           ";
			arena_result_money_text.text = "COLLECTED MONEY              ";
			arena_result_total_text.text = "ARENA TOTAL              ";
			audio.PlayOneShot(points_sound);
			// Counts the shown value up from 0 to N over N+1 steps of 0.6/N s each, so about 0.6 s
			// per line; with 3 kills it shows 0,1,2,3 with 0.2 s waits. The zero case is handled
			// apart, which avoids dividing by zero.
			if (kills > 0)
			{
				int i = 0;
				while (i < kills + 1)
				{
					arena_result_kills_text.text = "KILLS                                       " + i.ToString();
					yield return new WaitForSeconds(0.6f / kills);
					i++;
				}
			}
			else
			{
				arena_result_kills_text.text = "KILLS                                       0";
			}
			audio.PlayOneShot(points_sound);
			if (headshots > 0)
			{
				int i = 0;
				while (i < headshots + 1)
				{
					arena_result_headshots_text.text = "HEADSHOTS                           " + i.ToString();
					yield return new WaitForSeconds(0.6f / headshots);
					i++;
				}
			}
			else
			{
				arena_result_headshots_text.text = "HEADSHOTS                           0";
			}
			audio.PlayOneShot(points_sound);
			if (money > 0)
			{
				int i = 0;
				while (i < money + 1)
				{
					arena_result_money_text.text = "COLLECTED MONEY              " + i.ToString();
					yield return new WaitForSeconds(0.6f / money);
					i++;
				}
			}
			else
			{
				arena_result_money_text.text = "COLLECTED MONEY              0";
			}
			// The arena total ignores money: 10 per headshot plus 5 per kill, and headshots are
			// counted as kills too, so 4 headshots out of 10 kills give 40 + 50 = 90.
			total_in_level = headshots * 10 + kills * 5;
			audio.PlayOneShot(points_sound);
			if (total_in_level > 0)
			{
				int i = 0;
				while (i < total_in_level + 1)
				{
					arena_result_total_text.text = "ARENA TOTAL              " + i.ToString();
					yield return new WaitForSeconds(0.6f / total_in_level);
					i++;
				}
			}
			else
			{
				arena_result_total_text.text = "ARENA TOTAL              0";
			}
		}
		else
		{
			if (analitics != null)
			{
				analitics.SendMessage("SetCategory", "PlayerDie", SendMessageOptions.DontRequireReceiver);
				analitics.SendMessage("SendEventMy", Application.loadedLevelName, SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(1.3f);
			Set_Pause();
			menu_state = "lose";
			lose_window.gameObject.SetActive(true);
			// The reanimate button is visible only when undead is true.
			lose_reanimation_button.gameObject.SetActive(undead);
		}
	}
	
	/// <summary>
	/// When the app is sent to the background during play, opens the pause window as the pause
	/// button does, but without refreshing the sensitivity and control displays.
	/// </summary>
	public virtual void OnApplicationPause(bool state)
	{
		if (menu_state == "game")
		{
			if (state)
			{
				audio.PlayOneShot(pause_audio);
				pause_button.gameObject.SetActive(false);
				menu_state = "pause";
				pause_window.gameObject.SetActive(true);
				Set_Pause();
				print("APP PAUSE");
			}
		}
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonDown("Jump"))
		{
		}
		if (game_state == "MainMenu")
		{
		}
		// Every touch is checked against each menu_state block in order; these are plain ifs, so a
		// state set earlier in the loop is seen by later blocks for the same touch.
		if (game_state == "GameLevel")
		{
			int i = 0;
			Touch[] tt = Input.touches;
			int length = tt.Length;
			while (i < length)
			{
				// Closing help returns to play and resumes the scene through Set_Play.
				if (menu_state=="help"&& help_next_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
					audio.PlayOneShot(button_audio);
					menu_state="game";
					help.gameObject.SetActive(false);
					Set_Play();

				}
				if(menu_state == "game" && pause_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
					// Before the pause window opens, its sensitivity number and control and
					// autoaim textures are reloaded from PlayerPrefs so they match the stored
					// settings.
					if(PlayerPrefs.HasKey("sec")) {secvensity=PlayerPrefs.GetFloat("sec");}
					else {secvensity=0.5f;PlayerPrefs.SetFloat("sec",secvensity);}
					sec_num.text=Mathf.RoundToInt(secvensity*10).ToString();
					player.SendMessage("newsec",secvensity,SendMessageOptions.DontRequireReceiver);
					if(PlayerPrefs.HasKey("tupe_control"))
						{
							if(PlayerPrefs.GetString("tupe_control")=="auto")
							{
								tupe_control_ray.texture=tupe_control_ray_on;
								tupe_control_button.texture=tupe_control_button_off;
							}
							if(PlayerPrefs.GetString("tupe_control")=="manual")
							{
								tupe_control_ray.texture=tupe_control_ray_off;
								tupe_control_button.texture=tupe_control_button_on;
							}
					}
					
					if(PlayerPrefs.HasKey("autoaim"))
						{
							if(PlayerPrefs.GetInt("autoaim")==1)
							{
								autoain_check.texture=autoaim_on_texture;
							}
							if(PlayerPrefs.GetInt("autoaim")==0)
							{
								autoain_check.texture=autoaim_off_texture;
							}
						}
					audio.PlayOneShot(pause_audio);
					pause_button.gameObject.SetActive(false);
					menu_state="pause";
					pause_window.gameObject.SetActive(true);
					Set_Pause();
				}
				if(menu_state=="pause")
				{
						if(pause_replay_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							pause_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);
							// Replay reloads the current scene through LoadLevelLoaded; the
							// persistent object then runs level setup again in OnLevelWasLoaded.
							StartCoroutine("LoadLevelLoaded");

						}
						if(pause_continue_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							pause_button.gameObject.SetActive(true);
							Set_Play();
							pause_window.gameObject.SetActive(false);
							menu_state="game";
						}
						if(pause_mainmenu_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							pause_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);
							// Leaving the tutorial from the pause menu also stores the "Tuorial"
							// flag as 1.
							if(Application.loadedLevelName=="tutorial") PlayerPrefs.SetInt("Tuorial",1);
							StartCoroutine("LoadMenu");
						}
					// Each tap moves sensitivity by 0.1, clamped to 1 here and to 0.1 below; the
					// new value is stored under "sec" and sent to the player at once.
					if(max_sec_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							secvensity=secvensity+0.1f;
							if(secvensity<=1) {}
							else secvensity=1;
							sec_num.text=Mathf.RoundToInt(secvensity*10).ToString();
							PlayerPrefs.SetFloat("sec",secvensity);
							player.SendMessage("newsec",secvensity,SendMessageOptions.DontRequireReceiver);
						
						}
					if(min_sec_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							secvensity=secvensity-0.1f;
							if(secvensity>=0.1f) {}
							else secvensity=0.1f;
							sec_num.text=Mathf.RoundToInt(secvensity*10).ToString();
							PlayerPrefs.SetFloat("sec",secvensity);
							player.SendMessage("newsec",secvensity,SendMessageOptions.DontRequireReceiver);
						
						}
					if(autoain_check.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							// If the first branch turns autoaim off, its texture becomes the off
							// texture, and the cleared autoaim_pressed keeps the second branch
							// from turning it back on in the same tap.
							if(autoain_check.texture==autoaim_on_texture && autoaim_pressed==true)
							{
								autoaim_pressed=false;
								print("Autoaim Off");
								autoain_check.texture=autoaim_off_texture;
								PlayerPrefs.SetInt("autoaim",0);
								// BroadcastMessage reaches the player object and all its children.
								player.BroadcastMessage("aim",false,SendMessageOptions.DontRequireReceiver);
							} 
							if(autoain_check.texture==autoaim_off_texture && autoaim_pressed==true)
							{
								autoaim_pressed=false;
								print("Autoaim On");
								autoain_check.texture=autoaim_on_texture;
								PlayerPrefs.SetInt("autoaim",1);
								player.BroadcastMessage("aim",true,SendMessageOptions.DontRequireReceiver);
							} 
							autoaim_pressed=true;
						}

					// The two control buttons work like radio buttons: tapping one lights it, dims
					// the other, stores "auto" or "manual" and tells the player.
					if(tupe_control_ray.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							tupe_control_ray.texture=tupe_control_ray_on;
							tupe_control_button.texture=tupe_control_button_off;
							PlayerPrefs.SetString("tupe_control","auto");
							player.SendMessage("tupecontrol","auto",SendMessageOptions.DontRequireReceiver);
						}
					if(tupe_control_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(button_audio);
							tupe_control_ray.texture=tupe_control_ray_off;
							tupe_control_button.texture=tupe_control_button_on;
							PlayerPrefs.SetString("tupe_control","manual");
							player.SendMessage("tupecontrol","manual",SendMessageOptions.DontRequireReceiver);
						}
					
				}
				if(menu_state=="arena_result")
				{
						// Share and leaderboard requests are sent to this same object with kills,
						// headshots and the arena total packed into a Vector3.
						if(arena_result_share_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							audio.PlayOneShot(share_sound);
							gameObject.SendMessage("ShareResult",new Vector3(kills,headshots,total_in_level),SendMessageOptions.DontRequireReceiver);
							
						}
						if(arena_result_gps_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							gameObject.SendMessage("OpenLoaderBoards",new Vector3(kills,headshots,total_in_level),SendMessageOptions.DontRequireReceiver);
							
						}
						if(arena_result_continue_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							arena_result_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);

							StartCoroutine("LoadMenu");
						}
						
				}
				if(menu_state=="lose")
				{
						if(lose_replay_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							lose_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);
							StartCoroutine("LoadLevelLoaded");
							
						}
						if(lose_continue_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							lose_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);

							StartCoroutine("LoadMenu");
						}
						// Reanimation uses the stored "perc1" count: with at least one it revives
						// the player and spends one, otherwise it opens the offer to buy one.
						if(lose_reanimation_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							reanimators=PlayerPrefs.GetInt("perc1");
							audio.PlayOneShot(button_audio);
							if(reanimators > 0)
							 {
									player.SendMessage("UnDead",SendMessageOptions.DontRequireReceiver);
									PlayerPrefs.SetInt("perc1",PlayerPrefs.GetInt("perc1")-1);
									lose_window.gameObject.SetActive(false);
									menu_state="game";
									
	
							 }
							 else 
							 {
								menu_state="buy_difebrillator";
							 lose_window.gameObject.SetActive(false);
								buy_defibrilator_window.gameObject.SetActive(true);
								
							 }

							
						}
					

				}
				if(menu_state=="buy_difebrillator")
				{
					
					
		
						if(buy_defibrilato_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							gold=PlayerPrefs.GetInt("gold");
							// A defibrillator costs 5 stored gold and adds one to "perc1"; for
							// example 7 gold becomes 2 and the lose window reopens so the
							// reanimate button can be tapped again.
							if(gold>=5)	{PlayerPrefs.SetInt("gold",gold-5);PlayerPrefs.SetInt("perc1",PlayerPrefs.GetInt("perc1")+1);menu_state="lose";lose_window.gameObject.SetActive(true);buy_defibrilator_window.gameObject.SetActive(false);}
							// With less than 5 gold this broadcasts a billing start and waits in
							// "wait_connect".
							if(gold<5)	
								{
									gameObject.BroadcastMessage("initMyBilling",SendMessageOptions.DontRequireReceiver);
									buy_defibrilator_window.gameObject.SetActive(false);
									wait_connect_window.gameObject.SetActive(true);
									menu_state="wait_connect";
									
								}
							
						}
						if(notbuy_defibrilato_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							
							menu_state="lose";
							lose_window.gameObject.SetActive(true);
							buy_defibrilator_window.gameObject.SetActive(false);
							
						}
					
				}
				// While waiting, the close button goes back to the buy offer, and a stored
				// "price10" string other than "null" moves on to the gold purchase window.
				if(menu_state=="wait_connect")
				{
					// All current touches are scanned again here for the close button, inside the
					// loop over each touch.
					int a=0;
					Touch[] t=Input.touches;
					int l=t.Length;
					while(a<l)
					{
						if(wait_connect_close.HitTest(t[a].position) && t[a].phase == TouchPhase.Began)
							{
								wait_connect_window.gameObject.SetActive(false);
								buy_defibrilator_window.gameObject.SetActive(true);
								menu_state="buy_difebrillator";
								
							}
						
						a++;
					}
						if(PlayerPrefs.GetString("price10")!="null")
							{
								wait_connect_window.gameObject.SetActive(false);
								no_gold_window.gameObject.SetActive(true);
								menu_state="bay_gold";
							}

				}
				if(menu_state=="bay_gold")
				{
						// The purchase request is broadcast only once "price10" holds something
						// other than "null".
						if(PlayerPrefs.GetString("price10")!="null" && no_gold_window_bay.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began)
							{
								gameObject.BroadcastMessage("bay","10g",SendMessageOptions.DontRequireReceiver);
							}
						if(no_gold_window_close.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began)
							{
								buy_defibrilator_window.gameObject.SetActive(true);
								no_gold_window.gameObject.SetActive(false);
								menu_state="buy_difebrillator";
							}
					

				}
				if(menu_state=="win")
				{
						if(win_replay_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							win_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);
							StartCoroutine("LoadLevelLoaded");
							
						}
						if(win_continue_button.HitTest(tt[i].position) && tt[i].phase == TouchPhase.Began){
							win_window.gameObject.SetActive(false);
							audio.PlayOneShot(button_audio);

							StartCoroutine("LoadMenu");
						}
				}
				i++;
			}

		}
	}
	
	/// <summary>
	/// Set from outside; when true, the next Win leaves the stored mission and dialog progress
	/// unchanged.
	/// </summary>
	public virtual void AnotherMission(bool an)
	{
		another_mission = an;
	}
	
	/// <summary>
	/// Resumes play by sending "Play" to every object tagged enemy_man, found again on each call,
	/// then to the instantiater and the player; both must already be found by level setup.
	/// </summary>
	public virtual void Set_Play()
	{
		GameObject[] us=null;
		us = GameObject.FindGameObjectsWithTag("enemy_man");
		int i=0;
		GameObject[] s=us;
		int size=s.Length;
		while(i<size){
			s[i].SendMessage("Play",SendMessageOptions.DontRequireReceiver);
			i++;
		}
		instantiater.SendMessage("Play",0,SendMessageOptions.DontRequireReceiver);
		player.SendMessage("Play",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Freezes play by sending "Pause" to the same receivers Set_Play uses, so newly spawned
	/// enemies are included.
	/// </summary>
	public virtual void Set_Pause()
	{
		GameObject[] pus=null;
		pus = GameObject.FindGameObjectsWithTag("enemy_man");
		int i=0;
		GameObject[] s=pus;
		int size=s.Length;
		while(i<size){
			s[i].SendMessage("Pause",SendMessageOptions.DontRequireReceiver);
			i++;
		}
		instantiater.SendMessage("Pause",0,SendMessageOptions.DontRequireReceiver);
		player.SendMessage("Pause",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Resets menu_state, shows the loading splash and waits 0.1 s so the splash can appear before
	/// the scene named "MainMenuMap" loads.
	/// </summary>
	public virtual IEnumerator LoadMenu()
	{
		menu_state="game";
		loading_splash.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("MainMenuMap");
	}
	
	/// <summary>
	/// Same as LoadMenu but reloads the current scene by index, which restarts the level.
	/// </summary>
	public virtual IEnumerator LoadLevelLoaded()
	{
		menu_state="game";
		loading_splash.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
