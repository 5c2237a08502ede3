/*
 * Runs a paged, touch-driven tutorial. help_num selects the current page, and Update shows each
 * page once while Set_Pause halts enemies, the spawner and the player. Awake caches the child GUI
 * elements and starts GO, which reveals the panel after three seconds and sets help_num to 1.
 * Tapping continue on a page that needs a touch resumes play and advances help_num. Pages 5 and 6
 * wait for ready() instead, which advances the same way and also resets the GUICorrection scale
 * that Size animates. Analytics events are sent only when an object tagged analitics exists.
 */
using UnityEngine;
using System.Collections;

public class tutorial : MonoBehaviour 
{
public Texture[] tutor_textures;
public GUITexture continue_button;
public GUITexture help_gui;
/// <summary>
/// Current tutorial page. It stays 0 until GO sets it to 1, so Update does nothing for the first
/// three seconds.
/// </summary>
int help_num;
/// <summary>
/// True while the current page is on screen. It stops the page's setup block from running again on
/// later frames.
/// </summary>
bool help_enabe;
/// <summary>
/// When false, the continue button cannot advance the page, and only ready() moves the tutorial on.
/// </summary>
bool need_touch=true;
GameObject instantiater;
GameObject player;
Transform pause_window;
GUITexture min_sec_button;
GUITexture max_sec_button;
 GUIText sec_num;
 /// <summary>
 /// Sensitivity is kept between 0.1 and 1 and shown as a whole number from 1 to 10; the starting
 /// value of 0.5 shows as 5.
 /// </summary>
 float secvensity=0.5f;
Transform autoshot_root;
GUITexture tupe_control_ray;
public Texture tupe_control_ray_on;
public Texture tupe_control_ray_off;
GUITexture tupe_control_button;
public Texture tupe_control_button_on;
public Texture tupe_control_button_off;
public Transform arrow;
public Transform arrow2;
public GameObject targets;
public GameObject analitics;
/// <summary>
/// Makes the page 6 analytics event fire only once, even though that block runs every frame.
/// </summary>
public bool gotoarrow=true;

	public void Awake()
	{
	instantiater = GameObject.FindGameObjectWithTag("instantiater");
	player = GameObject.FindGameObjectWithTag("Player");
	// transform.Find requires children with exactly these names; if one is missing, the following
	// .guiTexture access throws.
	continue_button=transform.Find("continue").guiTexture;
	help_gui=transform.Find("help").guiTexture;
	pause_window=transform.Find("sensitivity");
	min_sec_button=pause_window.Find("min").guiTexture;
	max_sec_button=pause_window.Find("max").guiTexture;
	sec_num=pause_window.Find("secvensety").guiText;
	autoshot_root=transform.Find("autoshot");
	tupe_control_ray=autoshot_root.Find("auto_shot").guiTexture;
	tupe_control_button=autoshot_root.Find("manual_shot").guiTexture;
	// GO waits three seconds before setting help_num, so analitics, assigned on the next line, is
	// ready before any page needs it.
	StartCoroutine("GO");
	analitics =GameObject.FindGameObjectWithTag("analitics");;
	}

	// Update is called once per frame
	public void Update () {
		
		//EMPTY FIRST DISPLAY (help_num=1)
		if(help_num==1&&!help_enabe)
		{
		// Page 1 does not activate help_gui itself; it relies on GO having already shown it.
		audio.Play();
		need_touch=true;
		help_enabe=true;
			Set_Pause();
		// Pages map to array slots unevenly: pages 1, 2 and 3 use slots 0, 1 and 3, page 7 uses 6,
		// and page 11 uses 13. tutor_textures therefore needs at least 14 entries.
		help_gui.texture=tutor_textures[0];

		}
		
		//WASD  (help_num=2)
		if(help_num==2&&!help_enabe)
		{
		audio.Play();
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		Set_Pause();
		help_gui.texture=tutor_textures[1];
		}


	
		//SENSITIVITY (help_num=3)
		if(help_num==3)
		{
			if(!help_enabe)
			{
			audio.Play();
			need_touch=true;
			help_enabe=true;
			help_gui.gameObject.SetActive(true);
			continue_button.gameObject.SetActive(true);
			pause_window.gameObject.SetActive(true);
			Set_Pause();
			help_gui.texture=tutor_textures[3];

			}
			// These buttons are checked on every frame of page 3, not only the first, so the
			// player can adjust the value as long as the page is open.
			foreach (Touch touch in Input.touches) {
			if (max_sec_button.HitTest(touch.position)&&touch.phase==TouchPhase.Began)
			{
				if(analitics!=null)
				{
				analitics.SendMessage("SetCategory",	"Tutorial", SendMessageOptions.DontRequireReceiver);
				analitics.SendMessage("SendEventMy",	"Max Sec Button", SendMessageOptions.DontRequireReceiver);
				
				}
			secvensity=secvensity+0.1f;
			print(secvensity);
			// The clamp also absorbs float drift. Five taps from 0.5 sum to slightly over 1, which
			// becomes exactly 1 and shows as 10.
			if(secvensity>1)secvensity=1;
			
			sec_num.text=Mathf.RoundToInt(secvensity*10).ToString();
			// The value is saved under the key "sec" and sent to the player as "newsec", so it
			// persists and takes effect at once.
			PlayerPrefs.SetFloat("sec",secvensity);
			player.SendMessage("newsec",secvensity,SendMessageOptions.DontRequireReceiver);}
			if (min_sec_button.HitTest(touch.position)&&touch.phase==TouchPhase.Began)
			{
			if(analitics!=null)
				{
				analitics.SendMessage("SetCategory",	"Tutorial", SendMessageOptions.DontRequireReceiver);
				analitics.SendMessage("SendEventMy",	"Min Sec Button", SendMessageOptions.DontRequireReceiver);
				
				}
			secvensity=secvensity-0.1f;
			// Lower bound of 0.1; one tap from 0.1 would reach 0, so the value is clamped back to
			// 0.1.
			if(secvensity<0.1f)secvensity=0.1f;
			print(secvensity);
			sec_num.text=Mathf.RoundToInt(secvensity*10).ToString();
			PlayerPrefs.SetFloat("sec",secvensity);
			player.SendMessage("newsec",secvensity,SendMessageOptions.DontRequireReceiver);
			}
			}
		}
		//SET PLUS/MINUS  (help_num=4)
		if(help_num==4&&!help_enabe)
		{
		audio.Play();
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		Set_Pause();
		help_gui.texture=tutor_textures[4];

		}
		//DYZM (help_num=5)
		if(help_num==5&&!help_enabe)
		{	
		audio.Play();
		// need_touch is false, so the continue handler ignores this page, and the tutorial moves
		// on only when ready() is called.
		need_touch=false;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		arrow.gameObject.SetActive(true);
		help_gui.texture=tutor_textures[5];
		}
		//10 GO TO ARROW (help_num=6)
		if(help_num==6)
		{
		// No page setup runs here and help_enabe stays false. Leaving page 6 takes another call to
		// ready(), which moves help_num to 7.
		need_touch=false;
			if(analitics!=null&&gotoarrow)
			{
			gotoarrow=false;
			analitics.SendMessage("SetCategory",	"Tutorial", SendMessageOptions.DontRequireReceiver);
			analitics.SendMessage("SendEventMy",	"Going to Arrow", SendMessageOptions.DontRequireReceiver);
			
			}
			
		}
		
		//3 losha (help_num=7)
		if(help_num==7&&!help_enabe)
		{
		audio.Play();
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		Set_Pause();
		// If targets carries tutorial_targets, its init broadcasts "Init" to every child of
		// targets.
		targets.SendMessage("init",SendMessageOptions.DontRequireReceiver);
		help_gui.texture=tutor_textures[6];
		arrow2.gameObject.SetActive(true);
		}
		//ammo
		if(help_num==8&&!help_enabe)
		{
		audio.Play();
		Set_Pause();
		if(analitics!=null)
			{
			analitics.SendMessage("SetCategory",	"Tutorial", SendMessageOptions.DontRequireReceiver);
			analitics.SendMessage("SendEventMy",	"Ammo", SendMessageOptions.DontRequireReceiver);
			
			}
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		help_gui.texture=tutor_textures[8];
		}
		//MENU
		if(help_num==9&&!help_enabe)
		{
		audio.Play();
		Set_Pause();
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		help_gui.texture=tutor_textures[9];
		}	
		//END
		if(help_num==10&&!help_enabe)
		{
		audio.Play();
		need_touch=true;
		help_enabe=true;
		Set_Pause();
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		help_gui.texture=tutor_textures[10];
		}	
		
		//LAST DISPLAY
		if(help_num==11&&!help_enabe)
		{
		if(analitics!=null)
			{
			analitics.SendMessage("SetCategory",	"Tutorial", SendMessageOptions.DontRequireReceiver);
			analitics.SendMessage("SendEventMy",	"Help Pause", SendMessageOptions.DontRequireReceiver);
			
			}
		audio.Play();
		Set_Pause();
		need_touch=true;
		help_enabe=true;
		help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
		help_gui.texture=tutor_textures[13];
		}	




		
		// Shared exit path for all touch-driven pages. A Began touch on the continue button
		// resumes play, advances help_num and hides the panels. After page 11, help_num becomes
		// 12, where no page matches.
		if(help_enabe&&need_touch)
		{
		foreach (Touch touch in Input.touches) {
			if (continue_button.HitTest(touch.position)&&touch.phase==TouchPhase.Began)
			{
				Set_Play();
				help_enabe=false;
				help_num++;
				help_gui.gameObject.SetActive(false);
				continue_button.gameObject.SetActive(false);
				pause_window.gameObject.SetActive(false);
				autoshot_root.gameObject.SetActive(false);
                                if(help_num==13)print("ARROW@@@@@@@@@@@@@22222");
			}
			}
		}
	}
	
	
	
	/// <summary>
	/// Loops forever, growing the GUICorrection xs and ys by 1.0 over 20 steps and then shrinking
	/// them back. It waits at least 0.01 s per step.
	/// </summary>
	public IEnumerator Size()
	{
	while(true)
	{
	for(int  i=0;i<20;i++)
	{
		((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).xs=((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).xs+0.05f;
		((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).ys=((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).ys+0.05f;
		yield return new WaitForSeconds (0.01f);
	}
	for(int  i=0;i<20;i++)
	{
		((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).xs=((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).xs-0.05f;
		((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).ys=((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).ys-0.05f;
		yield return new WaitForSeconds (0.01f);
	}
	}
	}
	
	
	/// <summary>
	/// External way to leave pages 5 and 6 where need_touch is false. It mirrors the continue
	/// handler, then resets the scale to 10.5. StopCoroutine by name only halts a Size run started
	/// with the string overload.
	/// </summary>
	public void ready()
	{
	          Set_Play();
			help_enabe=false;
			help_num++;
			help_gui.gameObject.SetActive(false);
			continue_button.gameObject.SetActive(false);
			
			StopCoroutine("Size");
			((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).xs=10.5f;
			((GUICorrection)help_gui.gameObject.GetComponent(typeof(GUICorrection))).ys=10.5f;
	}
	
	/// <summary>
	/// Started by name in Awake. After three seconds it shows the panel and sets help_num to 1,
	/// which Update then treats as page 1.
	/// </summary>
	public IEnumerator GO()
	{
	yield return new WaitForSeconds (3);
	help_gui.gameObject.SetActive(true);
		continue_button.gameObject.SetActive(true);
	help_num=1;
	}
	
	public void Set_Pause()
	{
			GameObject[] go = null;
		// Only tagged objects active at this moment receive "Pause".
		go = GameObject.FindGameObjectsWithTag("enemy_man");
		
		foreach (GameObject droid in go) {
		print(droid.name);
		droid.SendMessage("Pause",SendMessageOptions.DontRequireReceiver);
		}
	// The spawner gets an extra argument of 0 with "Pause", while enemies and the player get none.
	instantiater.SendMessage("Pause",0,SendMessageOptions.DontRequireReceiver);
	player.SendMessage("Pause",SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Mirrors Set_Pause with "Play". Enemies spawned or activated during the pause are found here
	/// as well.
	/// </summary>
	public void Set_Play()
	{
		GameObject[] go = null;
		go = GameObject.FindGameObjectsWithTag("enemy_man");
		foreach (GameObject droid in go) {
		print(droid.name);
		droid.SendMessage("Play",SendMessageOptions.DontRequireReceiver);
		}
	instantiater.SendMessage("Play",0,SendMessageOptions.DontRequireReceiver);
	player.SendMessage("Play",SendMessageOptions.DontRequireReceiver);
	}
	
}
