/*
 * The player's body: weapon copies hang under the camera in three slots, and each frame's touches
 * pick the weapon, spend perks, turn the view and hold fire. Health, shield and death are reported
 * to the tagged manager object by SendMessage. Slots must be filled through the Weapon_Equpe
 * messages before Init_Weapon picks one, and perk counts must arrive before Init_percs shows their
 * buttons. Used perks stay marked, so every later weapon pick repeats their effect on the new
 * weapon.
 */
using UnityEngine;
using System.Collections;

//Игрок: оружие, стрельба, перки, здоровье (сообщения от gamemanager, оружия, врагов и ловушек)
public class player_control : MonoBehaviour
{
public int health=100;
public float god_time=10;
public float turn_speed=1;
GameObject[] weapons=new GameObject[3];
int weapon_cur=-1;
GameObject manager;
Transform cam;
Vector3 cam_pos;
bool cam_col;
Transform gui_all;
GUITexture fire_button;
GUITexture change_button;
/// <summary>
/// Each perk's index is its index into perks_count, perks_used and perks_buttons, and its name is
/// both a GUI child's name and the text sent to the manager; UsePerk acts by index (0 kills, 2
/// wins, 3 god mode).
/// </summary>
string[] perks={"kill_all","max_demage","end_level","god_mode","inf_bullets"};
int[] perks_count=new int[5];
bool[] perks_used=new bool[5];
Transform target;
GUITexture[] perks_buttons=new GUITexture[5];
bool sheeld;
float secvensity=0.5f;
string tupe_control="auto";
bool pause;
bool dead;
bool god;
bool fire;
RaycastHit hit;

	public void Awake()
	{
	manager=GameObject.FindGameObjectWithTag("manager");
	cam=GameObject.FindGameObjectWithTag("MainCamera").transform;
	cam_pos=cam.localPosition;
	gui_all=GameObject.FindGameObjectWithTag("GUI").transform;
	fire_button=gui_all.Find("fire").guiTexture;
	change_button=gui_all.Find("change_weapon").guiTexture;
	for(int i=0;i<perks.Length;i++)
		{
		perks_buttons[i]=gui_all.Find(perks[i]).guiTexture;
		perks_buttons[i].gameObject.SetActive(false);
		}
	if(PlayerPrefs.HasKey("tupe_control"))tupe_control=PlayerPrefs.GetString("tupe_control");
	}

	public void Weapon_Equpe1(GameObject w){Equpe(0,w);}
	public void Weapon_Equpe2(GameObject w){Equpe(1,w);}
	public void Weapon_Equpe3(GameObject w){Equpe(2,w);}

	//оружие просыпается уже под камерой игрока
	void Equpe(int slot,GameObject w)
	{
	// Disabling the source first makes the clone come out inactive, so it only wakes when
	// SelectWeapon enables it, by which time it is already parented; the source's own state is
	// restored afterwards.
	bool active=w.activeSelf;
	w.SetActive(false);
	weapons[slot]=(GameObject)Instantiate(w,cam.position,cam.rotation);
	w.SetActive(active);
	weapons[slot].transform.parent=cam;
	}

	public void Init_Weapon(GameObject w)
	{
	weapon_cur=-1;
	// Picks the lowest filled slot, e.g. slots {empty, B, C} give 1; with no weapons weapon_cur
	// stays -1 and Update does nothing but move the camera.
	for(int i=0;i<weapons.Length;i++)if(weapons[i]!=null&&weapon_cur<0)weapon_cur=i;
	SelectWeapon();
	}

	//неактивное оружие сообщений не получает: взятое в руки узнаёт цель и перки уровня
	void SelectWeapon()
	{
	for(int i=0;i<weapons.Length;i++)if(weapons[i]!=null)weapons[i].SetActive(i==weapon_cur);
	if(weapon_cur<0)return;
	if(target!=null)weapons[weapon_cur].SendMessage("NewTarget",target,SendMessageOptions.DontRequireReceiver);
	else weapons[weapon_cur].SendMessage("NoTarget",SendMessageOptions.DontRequireReceiver);
	if(perks_used[1])weapons[weapon_cur].SendMessage("MaxPower",SendMessageOptions.DontRequireReceiver);
	if(perks_used[4])weapons[weapon_cur].SendMessage("InfinityBullets",SendMessageOptions.DontRequireReceiver);
	}

	public void NewTarget(Transform t){target=t;}
	public void NoTarget(){target=null;}

	public void perks_kill_all(int n){perks_count[0]=n;}
	public void perks_max_demage(int n){perks_count[1]=n;}
	public void perks_end_level(int n){perks_count[2]=n;}
	public void percs_god_mode(int n){perks_count[3]=n;}
	public void perks_inf_bulets(int n){perks_count[4]=n;}
	public void have_sheelds(bool s){sheeld=s;}

	public void Init_percs()
	{
	for(int i=0;i<perks.Length;i++)perks_buttons[i].gameObject.SetActive(perks_count[i]>0);
	}

	void UsePerk(int p)
	{
	// Reached only by a began touch on a visible button, and the button is hidden once its count
	// reaches zero; perks_used stays true from then on.
	perks_count[p]--;
	perks_used[p]=true;
	if(perks_count[p]<=0)perks_buttons[p].gameObject.SetActive(false);
	manager.SendMessage("UsePerk",perks[p],SendMessageOptions.DontRequireReceiver);
	if(p==0)
		{
		GameObject[] enemys=GameObject.FindGameObjectsWithTag("enemy_man");
		for(int i=0;i<enemys.Length;i++)enemys[i].SendMessage("AddDemageRoot",10000,SendMessageOptions.DontRequireReceiver);
		}
	if(p==1||p==4)SelectWeapon();
	if(p==2)manager.SendMessage("Win",SendMessageOptions.DontRequireReceiver);
	if(p==3)StartCoroutine("GodMode");
	}

	public IEnumerator GodMode()
	{
	god=true;
	yield return new WaitForSeconds(god_time);
	god=false;
	}

	public void newsec(float s){secvensity=s;}

	public void tupecontrol(string t)
	{
	tupe_control=t;
	cam.gameObject.SendMessage("tupecontrolcam",t,SendMessageOptions.DontRequireReceiver);
	}

	public void Pause(){pause=true;EndFire();}
	public void Play(){pause=false;}

	public void AutoReload(int d)
	{
	if(weapon_cur<0)return;
	weapons[weapon_cur].SendMessage("ReloadSound",SendMessageOptions.DontRequireReceiver);
	weapons[weapon_cur].SendMessage("Reload",SendMessageOptions.DontRequireReceiver);
	}

	public void AddDemage(int d)
	{
	if(god||dead||pause)return;
	// Example: health 30 and d 50 give -20; with a shield the player is back at 100 and the shield
	// is spent, otherwise it is a death that allows reanimation.
	health-=d;
	if(health>0)return;
	if(sheeld)
		{
		sheeld=false;
		health=100;
		manager.SendMessage("UsePerk","sheeld",SendMessageOptions.DontRequireReceiver);
		return;
		}
	Die(true);
	}

	//ловушки: без оживления
	public void Dead(){Die(false);}

	void Die(bool reanimate)
	{
	// A second death, e.g. a trap after a fatal hit, is ignored until UnDead clears the flag.
	if(dead)return;
	dead=true;
	health=0;
	EndFire();
	manager.SendMessage("dead",reanimate,SendMessageOptions.DontRequireReceiver);
	}

	public void UnDead()
	{
	dead=false;
	health=100;
	manager.SendMessage("Set_Play",SendMessageOptions.DontRequireReceiver);
	}

	public void CamColTrue(){cam_col=true;}
	public void ColCamFalse(){cam_col=false;}

	void EndFire()
	{
	if(fire&&weapon_cur>=0)weapons[weapon_cur].SendMessage("EndShot",SendMessageOptions.DontRequireReceiver);
	fire=false;
	}

	public void Update()
	{
	// Runs even while paused or dead: the camera eases toward its parent's origin while cam_col is
	// set, and back to its starting offset otherwise.
	cam.localPosition=Vector3.Lerp(cam.localPosition,cam_col?Vector3.zero:cam_pos,Time.deltaTime*5);
	if(pause||dead||weapon_cur<0)return;
	bool shoot=false;
	Touch[] tt=Input.touches;
	for(int i=0;i<tt.Length;i++)
		{
		bool began=tt[i].phase==TouchPhase.Began;
		if(fire_button.HitTest(tt[i].position))
			{
			// In manual mode a held fire button shoots; in auto mode the touch is ignored, and in
			// both modes it neither turns the view nor reaches other buttons.
			if(tupe_control=="manual"&&tt[i].phase!=TouchPhase.Ended)shoot=true;
			continue;
			}
		if(began&&change_button.HitTest(tt[i].position))
			{
			EndFire();
			// Steps to the next filled slot with wrap-around, e.g. {A, empty, C} from 0 goes to 2;
			// a single weapon comes back to itself, and the early return above guarantees a filled
			// slot, so the loop ends.
			do weapon_cur=(weapon_cur+1)%weapons.Length; while(weapons[weapon_cur]==null);
			SelectWeapon();
			continue;
			}
		bool perk=false;
		for(int p=0;p<perks.Length;p++)
			if(perks_buttons[p].gameObject.activeSelf&&perks_buttons[p].HitTest(tt[i].position)){perk=true;if(began)UsePerk(p);}
		if(perk)continue;
		if(tt[i].phase==TouchPhase.Moved)
			{
			// Horizontal drag turns the body, vertical drag pitches the camera: a 10-pixel x move
			// with secvensity 0.5 and turn_speed 1 turns 5 degrees.
			transform.Rotate(0,tt[i].deltaPosition.x*secvensity*turn_speed,0);
			cam.Rotate(-tt[i].deltaPosition.y*secvensity*turn_speed,0,0);
			}
		}
	if(tupe_control=="auto"&&Physics.Raycast(cam.position,cam.forward,out hit)&&hit.collider.gameObject.tag=="enemy")shoot=true;
	if(shoot)
		{
		fire=true;
		// Every shooting frame starts another Shoot coroutine on the weapon, aimed at a point 100
		// units ahead; EndFire sends EndShot only when fire was set.
		weapons[weapon_cur].GetComponent<weapon>().StartCoroutine("Shoot",cam.position+cam.forward*100);
		}
	else EndFire();
	}
}
