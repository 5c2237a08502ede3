/*
 * Runs the world-map menu scene: a touch-driven map of episodes and missions, a fuel counter that
 * refills on a wall-clock timer, a daily coin bonus, and a shop for weapons, perks and currency
 * packs. Awake finds every GUI element by tag and child name, restores progress and timers from
 * PlayerPrefs, equips saved weapons on the manager's gamemanager, and picks which popup opens
 * first. Update then dispatches each frame on the string field state, and inside the shop on
 * shop_state; every handler reads Input.touches and hit-tests GUITextures. Most buttons share one
 * half-second debounce (can_shop_button, cleared and restored by CSB). Mission markers are the
 * Rigidbody children of the selected episode, and they are opened, closed or faded by messages and
 * coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu_map : MonoBehaviour {
	public AudioClip sound_enter;
	public AudioClip sound_loop;
	/// <summary>
	/// Episode roots on the map, in progression order; an episode's index is compared with
	/// cur_episode to decide whether it is complete, in progress or closed.
	/// </summary>
	public GameObject[] episodes;
	/// <summary>
	/// Rigidbody children of the episode selected now; it is replaced whenever another episode is
	/// picked, and the fade, open and close routines all act on whatever array this holds at the
	/// time.
	/// </summary>
	public Rigidbody[] missions;
	/// <summary>
	/// Progress indices read from the "Episode" and "Mission" keys, 0 when a key is absent;
	/// cur_mission splits the current episode's missions into opened, in progress and closed.
	/// </summary>
	public int cur_episode;
	public int cur_mission;
	private GameObject cur_episode_obj;
	private Ray ray;
	private RaycastHit rayhit;
	private Camera cam;
	private bool pick_object_control;
	public float scroll_speed = 1;
	private Vector3 deltaMove;
	private int id_touch_map;
	/// <summary>
	/// Fuel units, 0 to 10. Starting a level costs one unit, AddFuel restores one per elapsed
	/// timer, and the value indexes fuel_ind directly.
	/// </summary>
	public int fuel;
	/// <summary>
	/// Fuel gauge images indexed by fuel, so the array needs an entry for every value fuel can
	/// hold, 0 through 10.
	/// </summary>
	public Texture[] fuel_ind;
	private GameObject gui_all;
	private GUITexture fuel_gui;
	private GUITexture fuel_red;
	private GUITexture mission_window;
	public int baks;
	public int gold;
	private GUIText g_nums;
	private GUITexture g_pluse;
	private GUIText baks_nums;
	private GUITexture baks_pluse;
	private GUITexture loading_splash;
	private Transform no_fuel_window;
	private GUIText time_text;
	private GUITexture full_tank;
	private GUITexture close_fuel_window;
	private int cur_min = 0;
	private int cur_sec = 0;
	private int text_min;
	private int text_sec;
	private Transform no_money_window;
	private GUIText offer_text_money;
	private GUITexture shop_button;
	private GUITexture offer_button;
	private GUITexture close_nomoney_window;
	private GUITexture offer_ico_money;
	private Transform rate_window;
	private GUITexture yes_rate_button;
	private GUITexture no_rete_button;
	private GUITexture close_rete_button;
	private Transform exit_window;
	private GUITexture yes_exit_button;
	private GUITexture no_exit_button;
	private GUITexture close_exit_button;
	private Transform offer_window;
	private GUITexture offer_title;
	private GUITexture yes_offer_button;
	private GUITexture no_offer_button;
	private GUITexture close_offer_button;
	public Texture[] offer_textures;
	public int offer_episode;
	public int offer_mission;
	private bool conect;
	private Transform no_gold_window;
	private GUIText offer_gold_text;
	private GUITexture shop_gold_button;
	private GUITexture offer_gold_button;
	private GUITexture close_nogold_window;
	private GUITexture offer_ico_gold;
	private Transform weapon_slot_window;
	private GUITexture weapon_slot_1;
	private GUITexture weapon_slot_2;
	private GUITexture weapon_slot_3;
	private Transform window_weapon_bay;
	private GUITexture window_weapon_equpe;
	private GUITexture window_weapon_ok;
	private GUITexture window_weapon_screen;
	private GUITexture button_shop_weapons;
	private GUITexture button_shop_powerups;
	private GUITexture button_shop_money;
	private GUITexture button_shop_map;
	private Transform wait_connect_window;
	private GUITexture wait_connect_close;
	private bool shop_open;
	/// <summary>
	/// Top-level menu mode, one of "levels", "dialog", "help_dialog", "end_dialog", "exit_quest",
	/// "rate_quest", "offer_quest", "shop", "nomoney", "nogold" or "nofuel"; Update runs only the
	/// handler whose string matches.
	/// </summary>
	public string state = "levels";
	/// <summary>
	/// Mode to go back to when the no-money or no-gold window closes, so the window can return to
	/// the shop or to the no-fuel window.
	/// </summary>
	private string prev_state = "levels";
	/// <summary>
	/// Current local date and time, sampled at the top of each Update and compared against the
	/// need_ fields below.
	/// </summary>
	private int year;
	private int month;
	private int day;
	private int hour;
	private int minute;
	private int second;
	/// <summary>
	/// Moment the next fuel unit is due, kept as separate calendar fields and saved under the
	/// "Year" through "Second" keys.
	/// </summary>
	private int need_year;
	private int need_month;
	private int need_day;
	private int need_hour;
	private int need_minute;
	private int need_second;
	public GameObject bonus_money;
	/// <summary>
	/// Stays true until a daily bonus has been spawned this session, so the date check in Update
	/// keeps running every frame until then.
	/// </summary>
	private bool need_inst_bonus = true;
	/// <summary>
	/// Date from which the next daily coin bonus may be spawned.
	/// </summary>
	private int need_money_year;
	private int need_money_month;
	private int need_money_day;
	private GUITexture open_shop_button;
	/// <summary>
	/// Shared debounce flag: a handler clears it when it acts and CSB sets it back after 0.5 s, so
	/// one tap cannot fire more than one button across frames.
	/// </summary>
	private bool can_shop_button = true;
	private Transform gift_window;
	private GUITexture get_gift_button;
	private GUITexture natif_ico;
	public Texture natif_gift;
	public Texture natif_weapon;
	/// <summary>
	/// Weapon prefabs. The cost, currency, ownership and GUI arrays below use the same index, so
	/// they must be at least this long.
	/// </summary>
	public GameObject[] weapons;
	public GameObject[] weapons_guis;
	public int[] weapons_costs;
	public bool[] weapons_for_gold;
	/// <summary>
	/// Ownership per weapon index, 1 when bought, loaded from the "weapon" + index keys; index 0 is
	/// forced to 1 in Awake.
	/// </summary>
	public int[] have_weapons;
	private GameObject temp_weapon_gui;
	public GameObject weapon_gui_prefab;
	public GameObject temp_weapon_obj;
	/// <summary>
	/// Shop sub-mode: "percs", "weapons", "moneys", "gift", "wait_connect", "bay_weapon" or
	/// "chose_slot".
	/// </summary>
	private string shop_state = "percs";
	private float delta_pos;
	/// <summary>
	/// Left scroll limit of the weapon strip, negative and built up in OpenShop; the strip's x is
	/// held between this value and 0.
	/// </summary>
	private float max_pos_x;
	private Transform percs_root;
	public GameObject[] percs;
	public GameObject[] percs_guis;
	private GameObject temp_perc;
	public int[] percs_costs;
	public int[] have_percs;
	public GUIText[] percs_sum;
	private float max_pos_x_percs;
	public GameObject[] moneys;
	public GameObject[] moneys_gui;
	/// <summary>
	/// Display prices for the currency packs, filled at indices 1 to 10 by ShopConected and indexed
	/// by the same position as moneys_gui.
	/// </summary>
	public string[] prices;
	private Transform money_root;
	private float max_moneys_pos;
	private GameObject temp_money;
	private GameObject shop_window;
	private Transform weapons_privot;
	private GUIText cost_label;
	private GUITexture money_tupe_ico;
	public Texture gold_ico;
	public Texture backs_ico;
	private GUITexture bay_button;
	private GUITexture purcased_texture;
	/// <summary>
	/// Item under the carousel center: its price (0 when the weapon is owned), whether it costs
	/// gold, and whether it is owned; the buy button acts on these values.
	/// </summary>
	private int temp_cost;
	private bool temp_for_gold;
	private int have_weapon;
	public Texture bay_texture;
	public Texture take_texture;
	/// <summary>
	/// Finger id of the touch that dragged a shop strip; 99 means none. A finger that dragged
	/// cannot also press the buy button when it lifts.
	/// </summary>
	public int id_touch;
	private GameObject temp_weapon;
	private int temp_weapon_index;
	private GameObject manager;
	/// <summary>
	/// Set once the currency pack icons have been built, so OpenMoneyShop builds them no more than
	/// once.
	/// </summary>
	private bool connected;
	private Transform dialog_persone_gui;
	private GUITexture dialoge_persone;
	private GUITexture dialog_text;
	private GUITexture dialog_ok_button;
	private int dialog_index;
	public int[] dialog_episodes;
	public int[] dialog_missions;
	public int[] who_dialog;
	public Texture[] persons_textures;
	public Texture[] dialog;
	/// <summary>
	/// Current page of the first-run map help, 0 to 3, indexing map_help_textures.
	/// </summary>
	private int map_help_ind;
	public Texture[] map_help_textures;
	/// <summary>
	/// Stored Episode/Mission pairs that trigger the rate prompt, the offer prompt and the closing
	/// dialog on entering the map.
	/// </summary>
	public int rate_episode;
	public int rate_mission;
	public int end_episode;
	public int end_mission;
	public Texture end_dialog;
	/// <summary>
	/// Latch: after the first AnotherMission call, both LevelPrize and AnotherMission stop
	/// forwarding to the manager, until LevelLoading clears the latch when fuel is empty.
	/// </summary>
	public bool anotherMissionGet;
	public GameObject analitics;
	private GUITexture share_button;
	public AudioClip foto_sound;
	public AudioClip bay_weapon_sound;
	public AudioClip bay_money_sound;
	public AudioClip bay_perk_sound;
	/// <summary>
	/// Runs once when the scene loads. It wires up the GUI, restores the saved state, and chooses
	/// which popup to show first.
	/// </summary>
	public virtual void Awake (  )  {
		// Resets all ten price keys to the text "null". In the wait-connect, no-money and no-gold
		// handlers, "price10" still equal to "null" means the store prices have not arrived yet.
		PlayerPrefs.SetString( "price1", "null" );
		PlayerPrefs.SetString( "price2", "null" );
		PlayerPrefs.SetString( "price3", "null" );
		PlayerPrefs.SetString( "price4", "null" );
		PlayerPrefs.SetString( "price5", "null" );
		PlayerPrefs.SetString( "price6", "null" );
		PlayerPrefs.SetString( "price7", "null" );
		PlayerPrefs.SetString( "price8", "null" );
		PlayerPrefs.SetString( "price9", "null" );
		PlayerPrefs.SetString( "price10", "null" );
		manager = GameObject.FindGameObjectWithTag( "manager" );
		// Restores the fuel due time and the bonus date. A missing key reads as 0, so an all-zero
		// date counts as already past.
		need_year = PlayerPrefs.GetInt( "Year" );
		need_month = PlayerPrefs.GetInt( "Month" );
		need_day = PlayerPrefs.GetInt( "Day" );
		need_hour = PlayerPrefs.GetInt( "Hour" );
		need_minute = PlayerPrefs.GetInt( "Minute" );
		need_second = PlayerPrefs.GetInt( "Second" );
		fuel = PlayerPrefs.GetInt( "Fuel" );
		need_money_year = PlayerPrefs.GetInt( "Year_money" );
		need_money_month = PlayerPrefs.GetInt( "Month_money" );
		need_money_day = PlayerPrefs.GetInt( "Day_money" );
		// The mission popup window starts hidden; mission objects receive it in OpenState and
		// CloseWindow messages.
		mission_window = GameObject.FindGameObjectWithTag( "mission_window" ).guiTexture;
		mission_window.gameObject.SetActive( false );
		cam = GameObject.FindGameObjectWithTag( "MainCamera" ).GetComponent<Camera>() ;
		gui_all = GameObject.FindGameObjectWithTag( "GUI" );
		// All GUI lookups use fixed child names under the "GUI"-tagged object; if a name is
		// renamed in the scene, Find returns null and the access that follows it throws.
		fuel_gui = gui_all.transform.Find("fuel").guiTexture;
		fuel_red = gui_all.transform.Find("fuel_red").guiTexture;
		open_shop_button = gui_all.transform.Find("shop").guiTexture;
		loading_splash = gui_all.transform.Find("loading").guiTexture;
		natif_ico = gui_all.transform.Find("natif_ico").guiTexture;
		no_fuel_window = gui_all.transform.Find( "window_notfuel" );
		time_text = no_fuel_window.Find("time").guiText;
		full_tank = no_fuel_window.Find("full_tank").guiTexture;
		close_fuel_window = no_fuel_window.Find("close_button").guiTexture;
		no_money_window = gui_all.transform.Find( "window_nomoney" );
		offer_text_money = no_money_window.Find("deal").guiText;
		shop_button = no_money_window.Find("shop").guiTexture;
		offer_button = no_money_window.Find("offer").guiTexture;
		close_nomoney_window = no_money_window.Find("close_button").guiTexture;
		offer_ico_money = no_money_window.Find("offer_ico").guiTexture;
		no_gold_window = gui_all.transform.Find( "window_nogold" );
		offer_gold_text = no_gold_window.Find("deal").guiText;
		shop_gold_button = no_gold_window.Find("shop").guiTexture;
		offer_gold_button = no_gold_window.Find("offer").guiTexture;
		close_nogold_window = no_gold_window.Find("close_button").guiTexture;
		offer_ico_gold = no_gold_window.Find("offer_ico").guiTexture;
		shop_window = gui_all.transform.Find("window_shop").gameObject;
		weapons_privot = shop_window.transform.Find("weapons");
		cost_label = shop_window.transform.Find("cost").guiText;
		money_tupe_ico = shop_window.transform.Find("money_ico").guiTexture;
		bay_button = shop_window.transform.Find("bay_button").guiTexture;
		purcased_texture = shop_window.transform.Find("purchased").guiTexture;
		weapon_slot_window = shop_window.transform.Find("window_weapon_slot");
		weapon_slot_1 = weapon_slot_window.Find("slot_1").guiTexture;
		weapon_slot_2 = weapon_slot_window.Find("slot_2").guiTexture;
		weapon_slot_3 = weapon_slot_window.Find("slot_3").guiTexture;
		window_weapon_bay = shop_window.transform.Find("window_weapon_bay");
		window_weapon_equpe = window_weapon_bay.Find("equpe").guiTexture;
		window_weapon_ok = window_weapon_bay.Find("ok").guiTexture;
		window_weapon_screen = window_weapon_bay.Find("weapon_screen").guiTexture;
		button_shop_weapons = shop_window.transform.Find("weapons_button").guiTexture;
		button_shop_powerups = shop_window.transform.Find("powerups_button").guiTexture;
		button_shop_money = shop_window.transform.Find("money_button").guiTexture;
		button_shop_map = shop_window.transform.Find("map_button").guiTexture;
		wait_connect_window = shop_window.transform.Find("window_wait_connect");
		wait_connect_close = wait_connect_window.Find("close_button").guiTexture;
		gift_window = shop_window.transform.Find("window_gift");
		get_gift_button = gift_window.Find("getit_button").guiTexture;
		dialog_persone_gui = gui_all.transform.Find("dialog_main");
		dialog_text = dialog_persone_gui.Find("dialog_text").guiTexture;
		dialog_ok_button = dialog_persone_gui.Find("dialog_ok_button").guiTexture;
		dialoge_persone = dialog_persone_gui.Find("dialog_persone").guiTexture;
		rate_window = gui_all.transform.Find("window_rate_game");
		yes_rate_button = rate_window.transform.Find("yes_rate").guiTexture;
		no_rete_button = rate_window.transform.Find("no_rate").guiTexture;
		close_rete_button = rate_window.transform.Find("close_button").guiTexture;
		exit_window = gui_all.transform.Find("window_exit_game");
		yes_exit_button = exit_window.transform.Find("yes_exit").guiTexture;
		no_exit_button = exit_window.transform.Find("no_exit").guiTexture;
		close_exit_button = exit_window.transform.Find("close_button").guiTexture;
		offer_window = gui_all.transform.Find("window_get_free");
		offer_title = offer_window.transform.Find("title").guiTexture;
		yes_offer_button = offer_window.transform.Find("yes").guiTexture;
		no_offer_button = offer_window.transform.Find("no").guiTexture;
		close_offer_button = offer_window.transform.Find("close_button").guiTexture;
		percs_root = shop_window.transform.Find("percs");
		money_root = shop_window.transform.Find("money");
		g_nums = gui_all.transform.Find("G_nums").guiText;
		g_pluse = gui_all.transform.Find("G+").guiTexture;
		baks_nums = gui_all.transform.Find("$_nums").guiText;
		baks_pluse = gui_all.transform.Find("$+").guiTexture;
		share_button = gui_all.transform.Find("share").guiTexture;
		// With no saved progress, both indices start at 0, the first mission of the first episode.
		if (PlayerPrefs.HasKey( "Episode" ))
		{
			cur_episode = PlayerPrefs.GetInt( "Episode" );
		}
		else
		{
			cur_episode = 0;
		}
		if (PlayerPrefs.HasKey( "Mission" ))
		{
			cur_mission = PlayerPrefs.GetInt( "Mission" );
		}
		else
		{
			cur_mission = 0;
		}
		int a;
		// Loads perk counts from "perc0", "perc1" and so on, then copies indices 0 to 6 into the
		// gamemanager, so have_percs needs at least seven entries.
		for (a = 0; a < have_percs.Length; a++)
		{
			have_percs[a] = PlayerPrefs.GetInt( "perc" + a );
		}
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).sheelds = have_percs[0];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).reanimators = have_percs[1];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_kill_all = have_percs[2];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_inf_bulets = have_percs[3];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_max_demage = have_percs[4];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).percs_god_mode = have_percs[5];
		((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_end_level = have_percs[6];
		// Weapon 0 is always owned, both in memory and in storage, so the shop never charges for
		// it.
		PlayerPrefs.SetInt( "weapon" + 0, 1 );
		have_weapons[0] = 1;
		int b;
		int d;
		int g;
		int h;
		GameObject k;
		// Centers the camera's x and z on the current episode; y is left unchanged.
		for (b = 0; b < episodes.Length; b++)
		{
			if (b == cur_episode)
			{
				Vector3 camPos = cam.transform.position;
				camPos.x = episodes[b].transform.position.x;
				cam.transform.position = camPos;
				camPos = cam.transform.position;
				camPos.z = episodes[b].transform.position.z;
				cam.transform.position = camPos;
			}
		}
		// Keeps the camera inside the map bounds of x in [-25, 25] and z in [-10, 10]; an episode
		// at x = 30 places the camera at x = 25.
		if (!(cam.transform.position.x <= 25))
		{
			Vector3 clampPos = cam.transform.position;
			clampPos.x = 25;
			cam.transform.position = clampPos;
		}
		if (!(cam.transform.position.x >= -25))
		{
			Vector3 clampPos = cam.transform.position;
			clampPos.x = -25;
			cam.transform.position = clampPos;
		}
		if (!(cam.transform.position.z <= 10))
		{
			Vector3 clampPos = cam.transform.position;
			clampPos.z = 10;
			cam.transform.position = clampPos;
		}
		if (!(cam.transform.position.z >= -10))
		{
			Vector3 clampPos = cam.transform.position;
			clampPos.z = -10;
			cam.transform.position = clampPos;
		}
		// The current episode is always the one selected at startup. The count of its missions is
		// saved under "HaveMissions".
		cur_episode_obj = episodes[cur_episode];
		missions = cur_episode_obj.GetComponentsInChildren<Rigidbody>();
		PlayerPrefs.SetInt( "HaveMissions", missions.Length );
		// Only the entry equal to cur_episode_obj is classified. Its index, compared with
		// cur_episode, sends its missions the open, in-progress or closed messages.
		for (d = 0; d < episodes.Length; d++)
		{
			if (episodes[d] == cur_episode_obj)
			{
				if (d < cur_episode)
				{
					print( "IF e<cur_episode" );
					EpisodeComplete( episodes[d] );
				}
				if (d == cur_episode)
				{
					print( "IF e==cur_episode" );
					EpisodeInProgress( episodes[d] );
				}
				if (d > cur_episode)
				{
					print( "IF e>cur_episode" );
					EpisodeClosed( episodes[d] );
				}
			}
		}
		// Fades in the mission markers of the selected episode one by one.
		StartCoroutine( "PickEpisode" );
		// Restores the three equipped slots from the saved weapon indices. An unsaved slot key
		// reads as 0 and so matches weapon 0. After each slot is filled, it is compared with the
		// other two and set to null if it duplicates one of them.
		for (g = 0; g < weapons.Length; g++)
		{
			if (PlayerPrefs.GetInt( "Weapon_slot_1" ) == g)
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] = weapons[g];
			}
			if ((((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1]) || (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2]))
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] = null;
			}
			if (PlayerPrefs.GetInt( "Weapon_slot_2" ) == g)
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] = weapons[g];
			}
			if ((((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0]) || (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2]))
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] = null;
			}
			if (PlayerPrefs.GetInt( "Weapon_slot_3" ) == g)
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] = weapons[g];
			}
			if ((((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0]) || (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1]))
			{
				((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] = null;
			}
		}
		// The first visit shows the four-page map help; finishing it writes "MapHelp" so it is not
		// shown again.
		if (!PlayerPrefs.HasKey( "MapHelp" ))
		{
			dialog_persone_gui.gameObject.SetActive( true );
			dialog_text.texture = map_help_textures[map_help_ind];
			state = "help_dialog";
		}
		// The rate, offer and end checks run in this order. If several match the saved progress,
		// each shows its window, but the last match decides state and so which window takes input.
		if (rate_episode == PlayerPrefs.GetInt( "Episode" ))
		{
			if (rate_mission == PlayerPrefs.GetInt( "Mission" ))
			{
				rate_window.gameObject.SetActive( true );
				state = "rate_quest";
			}
		}
		if (offer_episode == PlayerPrefs.GetInt( "Episode" ))
		{
			if (offer_mission == PlayerPrefs.GetInt( "Mission" ))
			{
				// Random.Range with int bounds excludes the upper bound, so any index of
				// offer_textures may be picked.
				offer_title.texture = offer_textures[Random.Range( 0, offer_textures.Length )];
				offer_window.gameObject.SetActive( true );
				state = "offer_quest";
			}
		}
		if (end_episode == PlayerPrefs.GetInt( "Episode" ))
		{
			if (end_mission == PlayerPrefs.GetInt( "Mission" ))
			{
				dialog_persone_gui.gameObject.SetActive( true );
				dialog_text.texture = end_dialog;
				dialoge_persone.texture = persons_textures[0];
				state = "end_dialog";
			}
		}
		// Until the "gift" key exists, the map shows the gift badge; the shop's gift window writes
		// the key.
		if (!PlayerPrefs.HasKey( "gift" ))
		{
			print( "Has Gift" );
			natif_ico.gameObject.SetActive( true );
			natif_ico.texture = natif_gift;
		}
		// For each weapon with no ownership key, it spawns the prefab only to read its weapon
		// component. If the stored baks cover its price and it is not a gold item, the weapon
		// badge replaces the icon. The temporary instance is then destroyed.
		for (h = 0; h < weapons.Length; h++)
		{
			print( h );
			if (!PlayerPrefs.HasKey( "weapon" + h ))
			{
				print( "i am stuped" );
				k = (GameObject)Instantiate( weapons[h], transform.position, Quaternion.identity );
				if (!(PlayerPrefs.GetInt( "baks" ) < ((weapon)k.GetComponentInChildren( typeof(weapon) )).weapon_cost) && !((weapon)k.GetComponentInChildren( typeof(weapon) )).weapon_for_gold)
				{
					print( "no money" );
					natif_ico.gameObject.SetActive( true );
					natif_ico.texture = natif_weapon;
				}
				Destroy( k );
			}
		}
		analitics = GameObject.FindGameObjectWithTag( "analitics" );
		// Starts the music: the intro clip first, then the loop.
		StartCoroutine( "Aud" );
	}
	
	
	/// <summary>
	/// Sets the portrait shown beside dialog text; who indexes persons_textures.
	/// </summary>
	public virtual void WhoDialog ( int who  )  { 
		dialoge_persone.texture = persons_textures[who];
	}
	
	
	/// <summary>
	/// Opens the dialog panel with the given text image. A tap on its OK button returns to
	/// "levels".
	/// </summary>
	public virtual void Dialog ( Texture tex  )  { 
		state = "dialog";
		dialog_persone_gui.gameObject.SetActive( true );
		dialog_text.texture = tex;
	}
	
	
	/// <summary>
	/// Plays sound_enter once, waits its length, then switches the same AudioSource to sound_loop
	/// and loops it.
	/// </summary>
	public virtual IEnumerator Aud (  )  {
		audio.clip = sound_enter;
		audio.Play();
		yield return new WaitForSeconds (sound_enter.length);
		audio.clip = sound_loop;
		audio.Play();
		audio.loop = true;
	}
	
	
	public virtual void OnGUI (  )  { 
		;
	}
	
	
	/// <summary>
	/// Per-frame driver. It first updates the fuel and bonus timers and the currency labels, then
	/// runs the input handlers for the current state and shop_state. A handler may change state
	/// partway through, so later blocks in the same frame can see the new value.
	/// </summary>
	public virtual void Update (  )  {
		int a;
		int b;
		int d;
		// Back or Escape on the bare map opens the exit confirmation. In any other state the key
		// is ignored.
		if (Input.GetKey( KeyCode.Escape ) && state == "levels")
		{
			state = "exit_quest";
			exit_window.gameObject.SetActive( true );
		}
		year = System.DateTime.Now.Year;
		month = System.DateTime.Now.Month;
		day = System.DateTime.Now.Day;
		hour = System.DateTime.Now.Hour;
		minute = System.DateTime.Now.Minute;
		second = System.DateTime.Now.Second;
		// Below full fuel, it shows the minutes left and compares now with the due time, field by
		// field from year down to second. AddFuel runs once the due time has passed; as it moves
		// the due time forward, at most one unit is added per frame.
		if (fuel < 10)
		{
			// Minutes left modulo 60. If the due minute is 3 and it is now minute 58, (3 - 58 +
			// 60) % 60 = 5.
			text_min = (need_minute - minute + 60) % 60;
			time_text.text = text_min + " Min";
			if (need_year == year)
			{
				if (need_month == month)
				{
					if (need_day == day)
					{
						if (need_hour == hour)
						{
							if (need_minute == minute)
							{
								if (need_second <= second)
								{
									AddFuel (  ) ;
								}
							}
							else
							{
								if (need_minute < minute)
								{
									AddFuel (  ) ;
								}
							}
						}
						else
						{
							if (need_hour < hour)
							{
								AddFuel (  ) ;
							}
						}
					}
					else
					{
						if (need_day < day)
						{
							AddFuel (  ) ;
						}
					}
				}
				else
				{
					if (need_month < month)
					{
						AddFuel (  ) ;
					}
				}
			}
			else
			{
				if (need_year < year)
				{
					AddFuel (  ) ;
				}
			}
		}
		fuel_gui.texture = fuel_ind[fuel];
		// Same comparison at day granularity. InstBonusMoney only clears the flag once the mission
		// requirement holds, so before that the check repeats every frame.
		if (need_inst_bonus)
		{
			if (need_money_year == year)
			{
				if (need_money_month == month)
				{
					if (need_money_day == day)
					{
						InstBonusMoney (  ) ;
					}
					else
					{
						if (need_money_day < day)
						{
							InstBonusMoney (  ) ;
						}
					}
				}
				else
				{
					if (need_money_month < month)
					{
						InstBonusMoney (  ) ;
					}
				}
			}
			else
			{
				if (need_money_year < year)
				{
					InstBonusMoney (  ) ;
				}
			}
		}
		// Currency is read back from PlayerPrefs every frame, so amounts written by purchase code
		// anywhere show up on the next frame.
		baks = PlayerPrefs.GetInt( "baks" );
		gold = PlayerPrefs.GetInt( "gold" );
		g_nums.text = gold.ToString();
		baks_nums.text = baks.ToString();
		if (state == "dialog")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Touch-began inside the OK button, gated by the debounce, closes the dialog.
				if (dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
					dialog_persone_gui.gameObject.SetActive( false );
				}
			}
		}
		// The help pages advance one per tap. Each branch clears can_shop_button, so after index 0
		// moves to 1 the next branch in the same pass is blocked, and one tap cannot skip pages.
		// map_help_textures needs entries 0 to 3.
		if (state == "help_dialog")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (map_help_ind == 0 && dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					map_help_ind++;
					dialog_text.texture = map_help_textures[map_help_ind];
				}
				if (map_help_ind == 1 && dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					map_help_ind++;
					dialog_text.texture = map_help_textures[map_help_ind];
				}
				if (map_help_ind == 2 && dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					map_help_ind++;
					dialog_text.texture = map_help_textures[map_help_ind];
				}
				if (map_help_ind == 3 && dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					PlayerPrefs.SetInt( "MapHelp", 1 );
					dialog_persone_gui.gameObject.SetActive( false );
					state = "levels";
				}
			}
		}
		if (state == "end_dialog")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (dialog_ok_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					dialog_persone_gui.gameObject.SetActive( false );
					state = "levels";
				}
			}
		}
		if (state == "exit_quest")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Yes closes the window and quits the application. On platforms where Quit has no
				// effect, the map simply resumes.
				if (yes_exit_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					exit_window.gameObject.SetActive( false );
					state = "levels";
					can_shop_button = false;
					StartCoroutine( "CSB" );
					Application.Quit (  ) ;
				}
				if (no_exit_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					exit_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
				if (close_exit_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					exit_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
			}
		}
		if (state == "rate_quest")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Each rate choice logs an analytics event only when the analytics object was
				// found, then returns to the map; Yes also opens the store page.
				if (yes_rate_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Yes Rating", SendMessageOptions.DontRequireReceiver);
					}
					rate_window.gameObject.SetActive( false );
					state = "levels";
					can_shop_button = false;
					StartCoroutine( "CSB" );
					Application.OpenURL( "market://details?id=com.example.mapgame" );
				}
				if (no_rete_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button no Rating", SendMessageOptions.DontRequireReceiver);
					}
					rate_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
				if (close_rete_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Close Rating", SendMessageOptions.DontRequireReceiver);
					}
					rate_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
			}
		}
		if (state == "offer_quest")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Accepting the offer sends "GetTapJoy" to this object's components and returns to
				// the map.
				if (yes_offer_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Yes Offer", SendMessageOptions.DontRequireReceiver);
					}
					offer_window.gameObject.SetActive( false );
					state = "levels";
					can_shop_button = false;
					StartCoroutine( "CSB" );
					gameObject.SendMessage( "GetTapJoy", SendMessageOptions.DontRequireReceiver);
				}
				if (no_offer_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button No Offer", SendMessageOptions.DontRequireReceiver);
					}
					offer_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
				if (close_offer_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Close Offer", SendMessageOptions.DontRequireReceiver);
					}
					offer_window.gameObject.SetActive( false );
					can_shop_button = false;
					StartCoroutine( "CSB" );
					state = "levels";
				}
			}
		}
		// The gold and cash plus buttons work on the map and in the weapon and perk tabs. They
		// close any open mission window, open the shop in wait-connect mode and ask the billing
		// component to initialise.
		if (state == "levels" || (state == "shop" && ((shop_state == "weapons") || (shop_state == "percs"))))
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (g_pluse.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Pluse Gold", SendMessageOptions.DontRequireReceiver);
					}
					// rayhit keeps the last map tap, so the collider that opened the mission
					// window is the one told to close it.
					if (rayhit.collider != null)
					{
						rayhit.collider.gameObject.SendMessage( "CloseWindow", mission_window, SendMessageOptions.DontRequireReceiver);
					}
					can_shop_button = false;
					shop_window.gameObject.SetActive( true );
					shop_state = "wait_connect";
					StartCoroutine( "OpenShop" );
					weapons_privot.gameObject.SetActive( false );
					percs_root.gameObject.SetActive( false );
					wait_connect_window.gameObject.SetActive( true );
					gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
					StartCoroutine( "CSB" );
				}
				if (baks_pluse.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Pluse Bacs", SendMessageOptions.DontRequireReceiver);
					}
					if (rayhit.collider != null)
					{
						rayhit.collider.gameObject.SendMessage( "CloseWindow", mission_window, SendMessageOptions.DontRequireReceiver);
					}
					can_shop_button = false;
					shop_window.gameObject.SetActive( true );
					shop_state = "wait_connect";
					StartCoroutine( "OpenShop" );
					weapons_privot.gameObject.SetActive( false );
					percs_root.gameObject.SetActive( false );
					wait_connect_window.gameObject.SetActive( true );
					gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
					StartCoroutine( "CSB" );
				}
			}
		}
		if (state == "shop")
		{
			// Tab buttons are ignored while prices load. The perks and weapons tabs skip the
			// debounce because switching tabs starts no action.
			if (shop_state != "wait_connect")
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (button_shop_powerups.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
					{
						if (analitics != null)
						{
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Perks", SendMessageOptions.DontRequireReceiver);
						}
						purcased_texture.gameObject.SetActive( false );
						weapons_privot.gameObject.SetActive( false );
						percs_root.gameObject.SetActive( true );
						money_root.gameObject.SetActive( false );
						shop_state = "percs";
					}
					// The money tab needs store prices, so it goes back to wait-connect and
					// initialises billing again.
					if (button_shop_money.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						if (analitics != null)
						{
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Money", SendMessageOptions.DontRequireReceiver);
						}
						purcased_texture.gameObject.SetActive( false );
						can_shop_button = false;
						weapons_privot.gameObject.SetActive( false );
						percs_root.gameObject.SetActive( false );
						wait_connect_window.gameObject.SetActive( true );
						gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
						shop_state = "wait_connect";
						StartCoroutine( "CSB" );
					}
					if (button_shop_weapons.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
					{
						if (analitics != null)
						{
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Weaons", SendMessageOptions.DontRequireReceiver);
						}
						purcased_texture.gameObject.SetActive( false );
						weapons_privot.gameObject.SetActive( true );
						percs_root.gameObject.SetActive( false );
						money_root.gameObject.SetActive( false );
						shop_state = "weapons";
					}
					if (button_shop_map.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						if (analitics != null)
						{
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Map", SendMessageOptions.DontRequireReceiver);
						}
						natif_ico.gameObject.SetActive( false );
						purcased_texture.gameObject.SetActive( false );
						can_shop_button = false;
						shop_window.gameObject.SetActive( false );
						state = "levels";
						StartCoroutine( "CSB" );
					}
				}
			}
			// Claiming the gift grants one perk of index 1 (reanimator) in the manager, in memory
			// and in storage, and writes the "gift" key so the gift is not offered again.
			if (shop_state == "gift")
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (get_gift_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						print( "Get Gift Button" );
						can_shop_button = false;
						shop_state = "percs";
						gift_window.gameObject.SetActive( false );
						natif_ico.gameObject.SetActive( false );
						StartCoroutine( "CSB" );
						PlayerPrefs.SetInt( "gift", 0 );
						((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).reanimators = ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).reanimators + 1;
						have_percs[1] = have_percs[1] + 1;
						PlayerPrefs.SetInt( "perc1", PlayerPrefs.GetInt( "perc1" ) + 1 );
					}
				}
			}
			// Close returns to the weapons tab. Once "price10" holds something other than the
			// sentinel, ShopConected is started; this repeats each frame until the money shop
			// switches shop_state away.
			if (shop_state == "wait_connect")
			{
				print( "WaitConnect" );
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (wait_connect_close.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						print( "222222222222" );
						can_shop_button = false;
						wait_connect_window.gameObject.SetActive( false );
						weapons_privot.gameObject.SetActive( true );
						percs_root.gameObject.SetActive( false );
						money_root.gameObject.SetActive( false );
						shop_state = "weapons";
						StartCoroutine( "CSB" );
					}
				}
				if (PlayerPrefs.GetString( "price10" ) != "null")
				{
					StartCoroutine( "ShopConected" );
				}
			}
			// No fingers down clears the drag owner, so the next tap may press the buy button.
			if (Input.touchCount == 0)
			{
				id_touch = 99;
			}
			// Weapon carousel. Icons within 0.5 of the center are scaled by their distance: 3.5 +
			// (0.5 - |x|) * 3, so x = 0 gives 5.0 and x = 0.2 gives 4.4.
			if (shop_state == "weapons")
			{
				a = 0;
				for (; a < weapons_guis.Length; a++)
				{
					if (!(weapons_guis[a].transform.position.x <= -0.5f))
					{
						if (!(weapons_guis[a].transform.position.x >= 0.5f))
						{
							((GUICorrection)weapons_guis[a].GetComponent( typeof(GUICorrection) )).xs = 3.5f + ((0.5f - Mathf.Abs( weapons_guis[a].gameObject.transform.position.x ))*3);
							((GUICorrection)weapons_guis[a].GetComponent( typeof(GUICorrection) )).ys = 3.5f + ((0.5f - Mathf.Abs( weapons_guis[a].gameObject.transform.position.x ))*3);
						}
					}
					// The icon within 0.151 of the center is the selected one: its price, currency
					// and ownership feed the buy button and the weapon preview.
					if (!(weapons_guis[a].transform.position.x <= -0.151f))
					{
						if (!(weapons_guis[a].transform.position.x >= 0.151f))
						{
							cost_label.text = weapons_costs[a].ToString();
							temp_for_gold = weapons_for_gold[a];
							have_weapon = have_weapons[a];
							temp_weapon = weapons[a];
							temp_weapon_index = a;
							window_weapon_screen.texture = weapons_guis[a].guiTexture.texture;
							if (have_weapon == 0)
							{
								temp_cost = weapons_costs[a];
								purcased_texture.gameObject.SetActive( false );
							}
							if (have_weapon == 1)
							{
								temp_cost = 0;
								purcased_texture.gameObject.SetActive( true );
							}
							if (weapons_for_gold[a])
							{
								money_tupe_ico.texture = gold_ico;
							}
							if (!weapons_for_gold[a])
							{
								money_tupe_ico.texture = backs_ico;
							}
							// With no touch, the strip eases toward -a * 0.3 to center the
							// selected icon, since icons are spaced 0.3 apart; for a = 2 the
							// target is -0.6.
							if (Input.touchCount == 0)
							{
								delta_pos = Mathf.Lerp( weapons_privot.position.x, -a*0.3f, 1*Time.deltaTime );
								deltaMove = weapons_privot.position;
								deltaMove.x = delta_pos;
								weapons_privot.position = deltaMove;
							}
						}
					}
				}
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					// A drag moves the strip by deltaPosition.x * 0.2 * deltaTime (a Lerp from 0
					// with that factor). A 50-pixel move at 0.016 s shifts it by 0.16. The result
					// is held between max_pos_x and 0, and the finger is recorded as a drag.
					if (touch.phase == TouchPhase.Moved)
					{
						id_touch = touch.fingerId;
						Vector3 slidePos = weapons_privot.position;
						slidePos.x = weapons_privot.position.x + Mathf.Lerp( 0, touch.deltaPosition.x, 0.2f*Time.deltaTime );
						weapons_privot.position = slidePos;
						if (!(weapons_privot.position.x < 0))
						{
							slidePos = weapons_privot.position;
							slidePos.x = 0;
							weapons_privot.position = slidePos;
						}
						if (!(weapons_privot.position.x > max_pos_x))
						{
							slidePos = weapons_privot.position;
							slidePos.x = max_pos_x;
							weapons_privot.position = slidePos;
						}
					}
					// Buy triggers on lift or cancel, only for a finger that did not drag, and
					// only when the debounce allows it.
					if (bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Ended && touch.fingerId != id_touch && can_shop_button || bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Canceled && touch.fingerId != id_touch && can_shop_button)
					{
						can_shop_button = false;
						StartCoroutine( "CSB" );
						// For an unowned weapon, it charges baks or gold from storage, marks it
						// owned and shows the bought window. If there is not enough, it opens the
						// matching shortage window and remembers "shop" as the return state.
						if (have_weapon == 0)
						{
							if (!temp_for_gold)
							{
								if (baks >= temp_cost)
								{
									PlayerPrefs.SetInt( "baks", PlayerPrefs.GetInt( "baks" ) - temp_cost );
									audio.PlayOneShot( bay_weapon_sound );
									have_weapons[temp_weapon_index] = 1;
									PlayerPrefs.SetInt( "weapon" + temp_weapon_index, 1 );
									window_weapon_bay.gameObject.SetActive( true );
									shop_state = "bay_weapon";
									if (analitics != null)
									{
										analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
										analitics.SendMessage( "SendEventMy", "Button Shoop Bay Weapon " + temp_weapon.name + " Byed", SendMessageOptions.DontRequireReceiver);
									}
								}
								if (baks < temp_cost)
								{
									gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
									prev_state = "shop";
									no_money_window.gameObject.SetActive( true );
									state = "nomoney";
									if (analitics != null)
									{
										analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
										analitics.SendMessage( "SendEventMy", "Button Shoop Bay Weapon " + temp_weapon.name + " NO MONEY", SendMessageOptions.DontRequireReceiver);
									}
								}
							}
							if (temp_for_gold)
							{
								if (gold >= temp_cost)
								{
									PlayerPrefs.SetInt( "gold", PlayerPrefs.GetInt( "gold" ) - temp_cost );
									have_weapons[temp_weapon_index] = 1;
									PlayerPrefs.SetInt( "weapon" + temp_weapon_index, 1 );
									window_weapon_bay.gameObject.SetActive( true );
									if (analitics != null)
									{
										analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
										analitics.SendMessage( "SendEventMy", "Button Shoop Bay Weapon " + temp_weapon.name + " Byed", SendMessageOptions.DontRequireReceiver);
									}
									shop_state = "bay_weapon";
								}
								if (gold < temp_cost)
								{
									gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
									prev_state = "shop";
									no_gold_window.gameObject.SetActive( true );
									state = "nogold";
									if (analitics != null)
									{
										analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
										analitics.SendMessage( "SendEventMy", "Button Shoop Bay Weapon " + temp_weapon.name + " NO GOLD", SendMessageOptions.DontRequireReceiver);
									}
								}
							}
						}
						// have_weapon is the value read before the purchase above, so a weapon
						// bought with this tap goes to "bay_weapon" rather than slot choice; an
						// already-owned one opens the slot picker.
						if (have_weapon == 1)
						{
							weapon_slot_window.gameObject.SetActive( true );
							shop_state = "chose_slot";
						}
					}
				}
			}
			// Perk carousel, handled like weapons, except every perk is priced in gold and its
			// owned count is refreshed on the centered item.
			if (shop_state == "percs")
			{
				b = 0;
				for (; b < percs.Length; b++)
				{
					if (!(percs_guis[b].transform.position.x <= -0.5f))
					{
						if (!(percs_guis[b].transform.position.x >= 0.5f))
						{
							((GUICorrection)percs_guis[b].GetComponent( typeof(GUICorrection) )).xs = 3.5f + ((0.5f - Mathf.Abs( percs_guis[b].gameObject.transform.position.x ))*3);
							((GUICorrection)percs_guis[b].GetComponent( typeof(GUICorrection) )).ys = 3.5f + ((0.5f - Mathf.Abs( percs_guis[b].gameObject.transform.position.x ))*3);
						}
					}
					if (!(percs_guis[b].transform.position.x <= -0.151f))
					{
						if (!(percs_guis[b].transform.position.x >= 0.151f))
						{
							cost_label.text = percs_costs[b].ToString();
							temp_cost = percs_costs[b];
							temp_weapon = percs[b];
							temp_weapon_index = b;
							percs_sum[b].text = have_percs[b].ToString();
							money_tupe_ico.texture = gold_ico;
							if (Input.touchCount == 0)
							{
								delta_pos = Mathf.Lerp( percs_root.position.x, -b*0.3f, 1*Time.deltaTime );
								deltaMove = percs_root.position;
								deltaMove.x = delta_pos;
								percs_root.position = deltaMove;
							}
						}
					}
				}
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (touch.phase == TouchPhase.Moved)
					{
						id_touch = touch.fingerId;
						Vector3 slidePos = percs_root.position;
						slidePos.x = percs_root.position.x + Mathf.Lerp( 0, touch.deltaPosition.x, 0.2f*Time.deltaTime );
						percs_root.position = slidePos;
						if (!(percs_root.position.x < 0))
						{
							slidePos = percs_root.position;
							slidePos.x = 0;
							percs_root.position = slidePos;
						}
						if (!(percs_root.position.x > max_pos_x_percs))
						{
							slidePos = percs_root.position;
							slidePos.x = max_pos_x_percs;
							percs_root.position = slidePos;
						}
					}
					if (bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Ended && touch.fingerId != id_touch && can_shop_button || bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Canceled && touch.fingerId != id_touch && can_shop_button)
					{
						if (analitics != null)
						{
							print( temp_weapon.name );
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Bay Perk", SendMessageOptions.DontRequireReceiver);
						}
						can_shop_button = false;
						StartCoroutine( "CSB" );
						// A purchase adds one to the perk count, stores it, and pushes all seven
						// counts to the gamemanager again. Too little gold opens the no-gold
						// window.
						if (gold >= temp_cost)
						{
							PlayerPrefs.SetInt( "gold", PlayerPrefs.GetInt( "gold" ) - temp_cost );
							have_percs[temp_weapon_index] = have_percs[temp_weapon_index] + 1;
							PlayerPrefs.SetInt( "perc" + temp_weapon_index, have_percs[temp_weapon_index] );
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).sheelds = have_percs[0];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).reanimators = have_percs[1];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_kill_all = have_percs[2];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_inf_bulets = have_percs[3];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_max_demage = have_percs[4];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).percs_god_mode = have_percs[5];
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).perks_end_level = have_percs[6];
							shop_state = "percs";
						}
						if (gold < temp_cost)
						{
							gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
							prev_state = "shop";
							no_gold_window.gameObject.SetActive( true );
							state = "nogold";
						}
					}
				}
			}
			// Currency pack carousel; the label shows the store price text and no currency icon.
			if (shop_state == "moneys")
			{
				d = 0;
				for (; d < moneys_gui.Length; d++)
				{
					if (!(moneys_gui[d].transform.position.x <= -0.5f))
					{
						if (!(moneys_gui[d].transform.position.x >= 0.5f))
						{
							((GUICorrection)moneys_gui[d].GetComponent( typeof(GUICorrection) )).xs = 3.5f + ((0.5f - Mathf.Abs( moneys_gui[d].gameObject.transform.position.x ))*3);
							((GUICorrection)moneys_gui[d].GetComponent( typeof(GUICorrection) )).ys = 3.5f + ((0.5f - Mathf.Abs( moneys_gui[d].gameObject.transform.position.x ))*3);
						}
					}
					if (!(moneys_gui[d].transform.position.x <= -0.151f))
					{
						if (!(moneys_gui[d].transform.position.x >= 0.151f))
						{
							cost_label.text = prices[d];
							temp_weapon = moneys[d];
							temp_weapon_index = d;
							money_tupe_ico.texture = null;
							if (Input.touchCount == 0)
							{
								delta_pos = Mathf.Lerp( money_root.position.x, -d*0.3f, 1*Time.deltaTime );
								deltaMove = money_root.position;
								deltaMove.x = delta_pos;
								money_root.position = deltaMove;
							}
						}
					}
				}
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (touch.phase == TouchPhase.Moved)
					{
						id_touch = touch.fingerId;
						Vector3 slidePos = money_root.position;
						slidePos.x = money_root.position.x + Mathf.Lerp( 0, touch.deltaPosition.x, 0.2f*Time.deltaTime );
						money_root.position = slidePos;
						if (!(money_root.position.x < 0))
						{
							slidePos = money_root.position;
							slidePos.x = 0;
							money_root.position = slidePos;
						}
						if (!(money_root.position.x > max_moneys_pos))
						{
							slidePos = money_root.position;
							slidePos.x = max_moneys_pos;
							money_root.position = slidePos;
						}
					}
					if (bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Ended && touch.fingerId != id_touch && can_shop_button || bay_button.HitTest( touch.position ) && touch.phase == TouchPhase.Canceled && touch.fingerId != id_touch && can_shop_button)
					{
						if (analitics != null)
						{
							analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
							analitics.SendMessage( "SendEventMy", "Button Shoop Bay Money", SendMessageOptions.DontRequireReceiver);
						}
						can_shop_button = false;
						StartCoroutine( "CSB" );
						// The pack named "free_g" opens the free-currency offer. Any other pack is
						// bought by broadcasting "bay" with the pack's object name.
						if (temp_weapon.name == "free_g")
						{
							if (analitics != null)
							{
								analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
								analitics.SendMessage( "SendEventMy", "Button Open TapJoy", SendMessageOptions.DontRequireReceiver);
							}
							gameObject.BroadcastMessage( "GetTapJoy", temp_weapon.name, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							if (analitics != null)
							{
								analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
								analitics.SendMessage( "SendEventMy", "Button Bay" + temp_weapon.name, SendMessageOptions.DontRequireReceiver);
							}
							gameObject.BroadcastMessage( "bay", temp_weapon.name, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			// After a purchase, Equip goes to the slot picker and OK returns to the weapon
			// carousel.
			if (shop_state == "bay_weapon")
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (window_weapon_equpe.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
					{
						window_weapon_bay.gameObject.SetActive( false );
						weapon_slot_window.gameObject.SetActive( true );
						shop_state = "chose_slot";
					}
					if (window_weapon_ok.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
					{
						window_weapon_bay.gameObject.SetActive( false );
						shop_state = "weapons";
					}
				}
			}
			// Slot picker. It equips the centered weapon in the chosen slot, nulls any other slot
			// holding the same object, and saves the weapon index under that slot's key, the key
			// Awake restores from.
			if (shop_state == "chose_slot")
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (weapon_slot_1.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						can_shop_button = false;
						StartCoroutine( "CSB" );
						((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] = temp_weapon;
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] = null;
						}
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] = null;
						}
						PlayerPrefs.SetInt( "Weapon_slot_1", temp_weapon_index );
						weapon_slot_window.gameObject.SetActive( false );
						shop_state = "weapons";
					}
					if (weapon_slot_2.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						can_shop_button = false;
						StartCoroutine( "CSB" );
						((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] = temp_weapon;
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] = null;
						}
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] = null;
						}
						PlayerPrefs.SetInt( "Weapon_slot_2", temp_weapon_index );
						weapon_slot_window.gameObject.SetActive( false );
						shop_state = "weapons";
					}
					if (weapon_slot_3.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
					{
						can_shop_button = false;
						StartCoroutine( "CSB" );
						((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] = temp_weapon;
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[0] = null;
						}
						if (((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[2] == ((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1])
						{
							((gamemanager)manager.GetComponentInChildren( typeof(gamemanager) )).weapon_equpe[1] = null;
						}
						PlayerPrefs.SetInt( "Weapon_slot_3", temp_weapon_index );
						weapon_slot_window.gameObject.SetActive( false );
						shop_state = "weapons";
					}
				}
			}
		}
		// The discount offer in the no-money window appears only after store prices have loaded.
		if (state == "nomoney")
		{
			if (PlayerPrefs.GetString( "price10" ) == "null")
			{
				offer_ico_money.gameObject.SetActive( false );
				offer_text_money.gameObject.SetActive( false );
				offer_button.gameObject.SetActive( false );
			}
			if (PlayerPrefs.GetString( "price10" ) != "null")
			{
				offer_ico_money.gameObject.SetActive( true );
				offer_text_money.gameObject.SetActive( true );
				offer_button.gameObject.SetActive( true );
				offer_text_money.text = "500 000 $";
			}
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Close returns to the state that opened the window.
				if (close_nomoney_window.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					no_money_window.gameObject.SetActive( false );
					state = prev_state;
				}
				if (PlayerPrefs.GetString( "price10" ) != "null" && offer_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					gameObject.BroadcastMessage( "bay", "500000s", SendMessageOptions.DontRequireReceiver);
				}
				if (shop_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					no_money_window.gameObject.SetActive( false );
					if (rayhit.collider != null)
					{
						rayhit.collider.gameObject.SendMessage( "CloseWindow", mission_window, SendMessageOptions.DontRequireReceiver);
					}
					can_shop_button = false;
					shop_window.gameObject.SetActive( true );
					shop_state = "wait_connect";
					StartCoroutine( "OpenShop" );
					weapons_privot.gameObject.SetActive( false );
					percs_root.gameObject.SetActive( false );
					wait_connect_window.gameObject.SetActive( true );
					gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
					StartCoroutine( "CSB" );
				}
			}
		}
		// No-gold window: like no-money but for gold. Closing it back into "nofuel" also reopens
		// the fuel window, which was hidden when this one opened.
		if (state == "nogold")
		{
			if (PlayerPrefs.GetString( "price10" ) == "null")
			{
				offer_ico_gold.gameObject.SetActive( false );
				offer_gold_text.gameObject.SetActive( false );
				offer_gold_button.gameObject.SetActive( false );
			}
			if (PlayerPrefs.GetString( "price10" ) != "null")
			{
				offer_ico_gold.gameObject.SetActive( true );
				offer_gold_text.gameObject.SetActive( true );
				offer_gold_button.gameObject.SetActive( true );
				offer_gold_text.text = "50 Gold";
			}
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (close_nogold_window.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					no_gold_window.gameObject.SetActive( false );
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Close Offer GOLD", SendMessageOptions.DontRequireReceiver);
					}
					state = prev_state;
					if (state == "nofuel") no_fuel_window.gameObject.SetActive( true );
				}
				if (PlayerPrefs.GetString( "price10" ) != "null" && offer_gold_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					gameObject.BroadcastMessage( "bay", "50g", SendMessageOptions.DontRequireReceiver);
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button BEST Offer GOLD", SendMessageOptions.DontRequireReceiver);
					}
				}
				if (shop_gold_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Open GOLD Shop", SendMessageOptions.DontRequireReceiver);
					}
					no_gold_window.gameObject.SetActive( false );
					if (rayhit.collider != null)
					{
						rayhit.collider.gameObject.SendMessage( "CloseWindow", mission_window, SendMessageOptions.DontRequireReceiver);
					}
					can_shop_button = false;
					shop_window.gameObject.SetActive( true );
					shop_state = "wait_connect";
					StartCoroutine( "OpenShop" );
					weapons_privot.gameObject.SetActive( false );
					percs_root.gameObject.SetActive( false );
					wait_connect_window.gameObject.SetActive( true );
					gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
					StartCoroutine( "CSB" );
				}
			}
		}
		if (state == "nofuel")
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// A full tank costs 2 gold and sets fuel to 10, the maximum, and saves it. With
				// fewer than 2 gold it opens the no-gold window, which returns here when closed.
				if (full_tank.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					if (gold < 2)
					{
						gameObject.BroadcastMessage( "initMyBilling", SendMessageOptions.DontRequireReceiver);
						no_fuel_window.gameObject.SetActive( false );
						no_gold_window.gameObject.SetActive( true );
						prev_state = "nofuel";
						state = "nogold";
					}
					if (gold >= 2)
					{
						PlayerPrefs.SetInt( "gold", PlayerPrefs.GetInt( "gold" ) - 2 );
						fuel = 10;
						PlayerPrefs.SetInt( "Fuel", fuel );
						no_fuel_window.gameObject.SetActive( false );
						state = "levels";
					}
				}
				if (close_fuel_window.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					can_shop_button = false;
					no_fuel_window.gameObject.SetActive( false );
					StartCoroutine( "CSB" );
					state = "levels";
				}
			}
		}
		// Map interaction. With no fingers down, the drag owner is cleared so the next lifted
		// finger counts as a tap.
		if (state == "levels")
		{
			if (Input.touchCount == 0)
			{
				id_touch_map = 99;
			}
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Plays the camera sound and sends "ShareScreen" to this object's components. It
				// starts CSB but does not clear the flag first, so another button may still fire
				// in the same frame.
				if (share_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					print( "share" );
					StartCoroutine( "CSB" );
					audio.PlayOneShot( foto_sound );
					gameObject.SendMessage( "ShareScreen", SendMessageOptions.DontRequireReceiver);
				}
				// Opens the shop on the perks tab, or on the gift window while the gift is
				// unclaimed.
				if (open_shop_button.HitTest( touch.position ) && touch.phase == TouchPhase.Began && can_shop_button)
				{
					if (analitics != null)
					{
						analitics.SendMessage( "SetCategory", "Main Menu", SendMessageOptions.DontRequireReceiver);
						analitics.SendMessage( "SendEventMy", "Button Open Shoop", SendMessageOptions.DontRequireReceiver);
					}
					if (rayhit.collider != null)
					{
						rayhit.collider.gameObject.SendMessage( "CloseWindow", mission_window, SendMessageOptions.DontRequireReceiver);
					}
					can_shop_button = false;
					shop_window.gameObject.SetActive( true );
					shop_state = "percs";
					if (!PlayerPrefs.HasKey( "gift" ))
					{
						gift_window.gameObject.SetActive( true );
						shop_state = "gift";
					}
					StartCoroutine( "OpenShop" );
					StartCoroutine( "CSB" );
				}
				// A lift or cancel from a finger that did not pan counts as a tap. It raycasts up
				// to 1000 units from the Camera on this GameObject, and rayhit keeps the result
				// for later close-window calls.
				if (touch.phase == TouchPhase.Ended && can_shop_button && touch.fingerId != id_touch_map || touch.phase == TouchPhase.Canceled && can_shop_button && touch.fingerId != id_touch_map)
				{
					can_shop_button = false;
					StartCoroutine( "CSB" );
					ray = camera.ScreenPointToRay( touch.position );
					Physics.Raycast( ray, out rayhit, 1000 );
					print( rayhit.collider );
					if (rayhit.collider != null && rayhit.collider.gameObject.tag == "episode")
					{
						// Clear starts before missions is replaced and runs until its first yield
						// at once, so it captures the old episode's markers and hides them, while
						// the new episode's markers are faded in by PickEpisode.
						if (cur_episode_obj != rayhit.collider.gameObject)
						{
							StartCoroutine_Auto( Clear() );
						}
						cur_episode_obj = rayhit.collider.gameObject;
						missions = cur_episode_obj.GetComponentsInChildren<Rigidbody>();
						if (cur_episode_obj.tag == "episode")
						{
							for (int e = 0; e < episodes.Length; e++)
							{
								print( cur_episode );
								print( e );
								print( episodes[0] );
								if (episodes[e] == cur_episode_obj)
								{
									if (e < cur_episode)
									{
										print( "IF e<cur_episode" );
										EpisodeComplete( episodes[e] );
									}
									if (e == cur_episode)
									{
										print( "IF e==cur_episode" );
										EpisodeInProgress( episodes[e] );
									}
									if (e > cur_episode)
									{
										print( "IF e>cur_episode" );
										EpisodeClosed( episodes[e] );
									}
								}
							}
							StartCoroutine( "PickEpisode" );
						}
					}
					if (rayhit.collider != null)
					{
						// A tapped mission centers the camera on the hit point, 4 units further
						// along z, clamps it to the map bounds, and sends the mission window to
						// the mission.
						if (rayhit.collider.gameObject.name == "mission")
						{
							Vector3 camPos = cam.transform.position;
							camPos.x = rayhit.point.x;
							cam.transform.position = camPos;
							camPos = cam.transform.position;
							camPos.z = rayhit.point.z + 4;
							cam.transform.position = camPos;
							if (!(cam.transform.position.x <= 25))
							{
								Vector3 clampPos = cam.transform.position;
								clampPos.x = 25;
								cam.transform.position = clampPos;
							}
							if (!(cam.transform.position.x >= -25))
							{
								Vector3 clampPos = cam.transform.position;
								clampPos.x = -25;
								cam.transform.position = clampPos;
							}
							if (!(cam.transform.position.z <= 10))
							{
								Vector3 clampPos = cam.transform.position;
								clampPos.z = 10;
								cam.transform.position = clampPos;
							}
							if (!(cam.transform.position.z >= -10))
							{
								Vector3 clampPos = cam.transform.position;
								clampPos.z = -10;
								cam.transform.position = clampPos;
							}
							rayhit.collider.gameObject.SendMessage( "OpenState", mission_window, SendMessageOptions.DontRequireReceiver);
						}
						// A tapped bonus coin is sent a world point in front of the camera, 19
						// units deep, derived from the cash counter's pixel offset relative to the
						// screen center.
						if (rayhit.collider.gameObject.name == "$")
						{
							rayhit.collider.gameObject.SendMessage( "GetMoney", cam.ScreenToWorldPoint( new Vector3( baks_nums.pixelOffset.x + Screen.width/2, baks_nums.pixelOffset.y + Screen.height/2, 19 ) ), SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				// Panning moves the camera against the finger by deltaPosition * scroll_speed *
				// deltaTime on x and z, then clamps it to the same bounds. The finger is recorded
				// as a drag so its lift does not count as a tap.
				if (touch.phase == TouchPhase.Moved)
				{
					id_touch_map = touch.fingerId;
					Vector3 camPos = cam.transform.position;
					camPos.x = cam.transform.position.x - Mathf.Lerp( 0, touch.deltaPosition.x, scroll_speed*Time.deltaTime );
					cam.transform.position = camPos;
					camPos = cam.transform.position;
					camPos.z = cam.transform.position.z - Mathf.Lerp( 0, touch.deltaPosition.y, scroll_speed*Time.deltaTime );
					cam.transform.position = camPos;
					if (!(cam.transform.position.x <= 25))
					{
						Vector3 clampPos = cam.transform.position;
						clampPos.x = 25;
						cam.transform.position = clampPos;
					}
					if (!(cam.transform.position.x >= -25))
					{
						Vector3 clampPos = cam.transform.position;
						clampPos.x = -25;
						cam.transform.position = clampPos;
					}
					if (!(cam.transform.position.z <= 10))
					{
						Vector3 clampPos = cam.transform.position;
						clampPos.z = 10;
						cam.transform.position = clampPos;
					}
					if (!(cam.transform.position.z >= -10))
					{
						Vector3 clampPos = cam.transform.position;
						clampPos.z = -10;
						cam.transform.position = clampPos;
					}
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Debounce timer: it holds buttons disabled for 0.5 s, then enables them again. Overlapping
	/// runs each re-enable the flag when they finish.
	/// </summary>
	public virtual IEnumerator CSB (  )  {
		can_shop_button = false;
		yield return new WaitForSeconds (0.5f);
		can_shop_button = true;
	}
	
	
	/// <summary>
	/// Shows the shop and sets state to "shop". On the first call it builds the weapon and perk
	/// carousels, placing items 0.3 apart, and shop_open keeps them from being built twice.
	/// </summary>
	public virtual void OpenShop (  )  {
		if (!shop_open)
		{
			shop_open = true;
			if (analitics != null)
			{
				analitics.SendMessage( "SetCategory", "Have Money", SendMessageOptions.DontRequireReceiver);
				analitics.SendMessage( "SendEventMy", "I am have " + baks + "Baks and " + gold + " Gold", SendMessageOptions.DontRequireReceiver);
			}
			for (int a = 0; a < weapons.Length; a++)
			{
				// Each weapon extends the left scroll limit by 0.272727; four weapons give about
				// -1.09.
				max_pos_x -= 0.272727f;
				temp_weapon_gui = (GameObject)Instantiate( weapon_gui_prefab, new Vector3( 0 + 0.3f*a, 0, 1 ), Quaternion.identity );
				// Each prefab is spawned far off-screen only to read its icon, cost and currency,
				// then destroyed; ownership comes from storage.
				temp_weapon_obj = (GameObject)Instantiate( weapons[a], new Vector3( 100, 100, 200 ), Quaternion.identity );
				temp_weapon_gui.guiTexture.texture = ((weapon)temp_weapon_obj.GetComponentInChildren( typeof(weapon) )).weapon_ico;
				weapons_costs[a] = (int)((weapon)temp_weapon_obj.GetComponentInChildren( typeof(weapon) )).weapon_cost;
				weapons_for_gold[a] = ((weapon)temp_weapon_obj.GetComponentInChildren( typeof(weapon) )).weapon_for_gold;
				have_weapons[a] = PlayerPrefs.GetInt( "weapon" + a );
				Destroy( temp_weapon_obj );
				weapons_guis[a] = temp_weapon_gui;
				temp_weapon_gui.transform.parent = weapons_privot;
			}
			for (int g = 0; g < percs.Length; g++)
			{
				// Each perk extends the perk strip's scroll limit by 0.24. The perk objects
				// themselves become the carousel items, and their GUIText shows the owned count.
				max_pos_x_percs -= 0.24f;
				temp_perc = (GameObject)Instantiate( percs[g], new Vector3( 0 + 0.3f*g, 0, 1 ), Quaternion.identity );
				percs_guis[g] = temp_perc;
				temp_perc.transform.parent = percs_root;
				percs_sum[g] = (GUIText)temp_perc.GetComponentInChildren( typeof(GUIText) );
				percs_sum[g].text = have_percs[g].ToString();
			}
		}
		if (shop_state == "weapons")
		{
			percs_root.gameObject.SetActive( false );
			weapons_privot.gameObject.SetActive( true );
			money_root.gameObject.SetActive( false );
		}
		if ((shop_state == "percs") || (shop_state == "gift"))
		{
			percs_root.gameObject.SetActive( true );
			weapons_privot.gameObject.SetActive( false );
			money_root.gameObject.SetActive( false );
		}
		print( shop_state );
		state = "shop";
		purcased_texture.gameObject.SetActive( false );
	}
	
	
	/// <summary>
	/// Switches the shop to the currency packs. On the first call it builds their icons, 0.3 apart,
	/// with a scroll limit of -0.272727 per pack; it then hides the wait-connect window and shows
	/// the pack strip.
	/// </summary>
	public virtual void OpenMoneyShop (  )  {
		if (!connected)
		{
			for (int a = 0; a < moneys.Length; a++)
			{
				max_moneys_pos -= 0.272727f;
				temp_money = (GameObject)Instantiate( moneys[a], new Vector3( 0 + 0.3f*a, 0, 1 ), Quaternion.identity );
				temp_money.transform.parent = money_root.transform;
				moneys_gui[a] = temp_money;
			}
			if (shop_state != "wait_connect")
			{
				money_root.gameObject.SetActive( false );
			}
		}
		wait_connect_window.gameObject.SetActive( false );
		money_root.gameObject.SetActive( true );
		connected = true;
		shop_state = "moneys";
	}
	
	
	/// <summary>
	/// Copies the loaded store prices "price1" to "price10" into prices[1] to prices[10], so prices
	/// must hold at least 11 entries; index 0 is not written here. It then opens the money shop.
	/// </summary>
	public virtual void ShopConected (  )  {
		prices[1] = PlayerPrefs.GetString( "price1" );
		prices[2] = PlayerPrefs.GetString( "price2" );
		prices[3] = PlayerPrefs.GetString( "price3" );
		prices[4] = PlayerPrefs.GetString( "price4" );
		prices[5] = PlayerPrefs.GetString( "price5" );
		prices[6] = PlayerPrefs.GetString( "price6" );
		prices[7] = PlayerPrefs.GetString( "price7" );
		prices[8] = PlayerPrefs.GetString( "price8" );
		prices[9] = PlayerPrefs.GetString( "price9" );
		prices[10] = PlayerPrefs.GetString( "price10" );
		StartCoroutine( "OpenMoneyShop" );
	}
	
	
	/// <summary>
	/// Adds one unit of fuel. If the tank is still not full, the next unit comes due 5 minutes
	/// later. A minute past 59 carries into the hour through DateTime, so day, month and year roll
	/// over: 23:58 on the last day of a month becomes 00:03 on the first of the next.
	/// </summary>
	public virtual void AddFuel (  )  {
		fuel++;
		if (fuel < 10)
		{
			need_minute += 5;
			if (need_minute > 59)
			{
				System.DateTime next = new System.DateTime( need_year, need_month, need_day, need_hour, 0, 0 ).AddHours( 1 );
				need_year = next.Year;
				need_month = next.Month;
				need_day = next.Day;
				need_hour = next.Hour;
				need_minute -= 60;
			}
			print( "pluse 5 min" );
		}
	}
	
	
	/// <summary>
	/// Spawns the daily bonus only once the saved mission index is above 3. It writes the next
	/// eligible date as today's day + 1, then drops five coins named "$" so the map tap handler
	/// recognises them.
	/// </summary>
	public virtual void InstBonusMoney (  )  {
		int a;
		GameObject b;
		if (3 < PlayerPrefs.GetInt( "Mission" ))
		{
			print( "instBonusMoney" );
			need_inst_bonus = false;
			PlayerPrefs.SetInt( "Year_money", System.DateTime.Now.Year );
			PlayerPrefs.SetInt( "Month_money", System.DateTime.Now.Month );
			PlayerPrefs.SetInt( "Day_money", System.DateTime.Now.Day + 1 );
			for (a = 0; a < 5; a++)
			{
				// Integer Random.Range excludes its upper bound, so x falls in -40..39 and z in
				// -19..18, at a fixed height of 2.5.
				b = (GameObject)Instantiate( bonus_money, new Vector3( UnityEngine.Random.Range( -40, 40 ), 2.5f, (float)UnityEngine.Random.Range( -19, 19 ) ), Quaternion.Euler( 90, 0, 0 ) );
				b.name = "$";
			}
		}
	}
	
	
	/// <summary>
	/// Forwards a level prize to the manager unless another-mission has already been latched.
	/// </summary>
	public virtual void LevelPrize ( int p  )  {
		if (!anotherMissionGet)
		{
			print( "Camera tell game manager prize " + p );
			manager.SendMessage( "LevelPrize", p, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Forwards only the first another-mission choice and latches it, so a later choice and any
	/// later LevelPrize calls are ignored.
	/// </summary>
	public virtual void AnotherMission ( bool a  )  {
		if (!anotherMissionGet)
		{
			anotherMissionGet = true;
			print( "Camera tell game manager another mission is " + a );
			manager.SendMessage( "AnotherMission", a, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Starts a level. With no fuel it opens the no-fuel window and clears the another-mission
	/// latch. Otherwise it flashes the fuel overlay, spends one unit, saves the timer and fuel,
	/// fades in the loading splash and loads scene lev.
	/// </summary>
	public virtual IEnumerator LevelLoading ( int lev  )  {
		print( "LevelLoadFunction" );
		if (fuel == 0)
		{
			state = "nofuel";
			no_fuel_window.gameObject.SetActive( true );
			cur_min = System.DateTime.Now.Minute;
			cur_sec = System.DateTime.Now.Second;
			anotherMissionGet = false;
		}
		if (fuel > 0)
		{
			int l = 0;
			while (l < 10)
			{
				Color fuelColor = fuel_red.color;
				fuelColor.a = fuel_red.color.a + 0.1f;
				fuel_red.color = fuelColor;
				yield return new WaitForSeconds (0.01f);
				l++;
			}
			// Spending from a full tank starts the refill timer 5 minutes from now. Below full,
			// the running timer is kept.
			if (fuel == 10)
			{
				System.DateTime next = System.DateTime.Now.AddMinutes( 5 );
				need_year = next.Year;
				need_month = next.Month;
				need_day = next.Day;
				need_hour = next.Hour;
				need_minute = next.Minute;
				need_second = next.Second;
			}
			fuel--;
			int la = 0;
			while (la < 10)
			{
				Color fuelColor = fuel_red.color;
				fuelColor.a = fuel_red.color.a - 0.1f;
				fuel_red.color = fuelColor;
				yield return new WaitForSeconds (0.01f);
				la++;
			}
			PlayerPrefs.SetInt( "Year", need_year );
			PlayerPrefs.SetInt( "Month", need_month );
			PlayerPrefs.SetInt( "Day", need_day );
			PlayerPrefs.SetInt( "Hour", need_hour );
			PlayerPrefs.SetInt( "Minute", need_minute );
			PlayerPrefs.SetInt( "Second", need_second );
			PlayerPrefs.SetInt( "Fuel", fuel );
			yield return new WaitForSeconds (0.01f);
			loading_splash.gameObject.SetActive( true );
			// Twenty steps of +0.05 alpha, 0.05 s apart, bring the splash up by 1.0 over about one
			// second before the load.
			int s = 0;
			while (s < 20)
			{
				Color splashColor = loading_splash.color;
				splashColor.a = loading_splash.color.a + 0.05f;
				loading_splash.color = splashColor;
				yield return new WaitForSeconds (0.05f);
				s++;
			}
			Application.LoadLevel( lev );
		}
	}
	
	
	/// <summary>
	/// Opens every marker in the current missions array, so callers must set missions to the
	/// episode's children first.
	/// </summary>
	public virtual void EpisodeComplete ( GameObject ep  )  {
		print( "Episode Complete" );
		int a = 0;
		Rigidbody[] b = missions;
		int e;
		for (e = b.Length; a < e; a++)
		{
			b[a].SendMessage( "Open", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	
	/// <summary>
	/// Missions before cur_mission are opened, the one at cur_mission is marked in progress, and
	/// later ones are closed.
	/// </summary>
	public virtual void EpisodeInProgress ( GameObject ep  )  {
		print( "Episode In Progress" );
		for (int a = 0; a < missions.Length; a++)
		{
			if (a < cur_mission)
			{
				missions[a].SendMessage( "Open", SendMessageOptions.DontRequireReceiver );
			}
			if (a == cur_mission)
			{
				print( "Mission In Progress" );
				missions[a].SendMessage( "InProgress", SendMessageOptions.DontRequireReceiver );
			}
			if (a > cur_mission)
			{
				missions[a].SendMessage( "Close", SendMessageOptions.DontRequireReceiver );
			}
		}
	}
	
	
	/// <summary>
	/// Closes every marker in the current missions array.
	/// </summary>
	public virtual void EpisodeClosed ( GameObject ep  )  {
		print( "Episode Closed" );
		int a = 0;
		Rigidbody[] b = missions;
		int e;
		for (e = b.Length; a < e; a++)
		{
			b[a].SendMessage( "Close", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	
	/// <summary>
	/// Fades markers in one at a time: each enables its collider and steps its colour alpha from 0
	/// to 0.9 over ten waits of 0.01 s. Clear stops it by name.
	/// </summary>
	public virtual IEnumerator PickEpisode (  )  {
		int b;
		int d;
		Rigidbody[] c;
		b = 0;
		c = missions;
		d = c.Length;
		while (b < d)
		{
			float a = 0;
			while (a < 10)
			{
				c[b].collider.enabled = true;
				c[b].renderer.material.SetColor( "_Color", new Color( 1, 1, 1, a/10 ) );
				yield return new WaitForSeconds (0.01f);
				a += 1;
			}
			b++;
		}
	}
	
	
	/// <summary>
	/// Stops any running fade-in, then disables the colliders of the captured markers and makes
	/// them fully transparent, one per 0.01 s wait.
	/// </summary>
	public virtual IEnumerator Clear (  )  {
		print( "CLEAR" );
		StopCoroutine( "PickEpisode" );
		int d;
		Rigidbody[] c;
		int a;
		a = 0;
		c = missions;
		d = c.Length;
		while (a < d)
		{
			c[a].collider.enabled = false;
			c[a].renderer.material.SetColor( "_Color", new Color( 1, 1, 1, 0 ) );
			yield return new WaitForSeconds (0.01f);
			a++;
		}
	}
	
	
	public virtual void Main (  )  { 
		;
	}
	
	
}
