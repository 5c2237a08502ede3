/*
 * Fires a weapon by raycasting from the main camera, spending ammo and sending damage messages to
 * whatever it hits. Shoot is the firing coroutine: can_shoot gates it for speed_fire seconds, and
 * reload blocks it while ReloadSound plays. On the last bullet, Shoot asks the root object once to
 * AutoReload, and it does not ask again until Reload refills the magazine. Weapons with spec_sound
 * first run StartShot, which holds can_shoot false for the start clip; EndShot stops the sound.
 * Fire weapons emit particles instead of rays and deal damage in OnTriggerStay.
 */
using UnityEngine;
using System.Collections;

public class weapon : MonoBehaviour 
{
public string weapon_class="handgun";

	//Настраиваемые параметры
public Texture weapon_ico;
public Texture weapon_gui;
public bool weapon_for_gold;
public float weapon_cost;
public float speed_fire=0.1f;
/// <summary>
/// Cleared at the start of each shot and set again after speed_fire seconds, which limits the fire
/// rate.
/// </summary>
bool can_shoot=true;
public int fire_demage=1;
public float angle=0.05f;
public int bullets=30;
/// <summary>
/// Magazine size captured in Awake from the Inspector value of bullets; Reload restores bullets to
/// it.
/// </summary>
int bullets_norm;
public int rays=1;
public bool need_muzle=true;
public GameObject muzzleflash;
Transform shoot_point; 
GameObject cam;
/// <summary>
/// A field rather than a local, so a shot that skips its raycast still reads the previous hit.
/// </summary>
RaycastHit hit; 
public GameObject blood_eff;
public GameObject shkvark_eff;
public GUITexture aim_hit;
/// <summary>
/// Allows a single AutoReload request per empty magazine; Reload sets it true again.
/// </summary>
bool autoreload=true;

public TextMesh buulets_num;
public Texture[]nums;
public AudioClip reload_sound;
/// <summary>
/// False for one second while ReloadSound plays, which blocks both Shoot and StartShot.
/// </summary>
public bool reload=true;

bool infbullets;
public bool firegun;
public bool plazma;
public ParticleEmitter fire_particles;

public bool electrogun;
public GameObject electro_lighting;

public bool animated;
Animation animant;

public bool spec_sound;
public AudioClip start_sound;
public AudioClip stop_sound;
bool control=true;
/// <summary>
/// False between StartShot and EndShot or ReloadSound, so a held trigger does not restart the start
/// sound.
/// </summary>
bool end_shot=true;
 Vector3 vec_trail=new Vector3(0,0,0);

public bool need_light;

bool autoAim;
Transform target;

	// Use this for initialization
	public void Awake () 
	{
	// In the main menu none of these references are cached, so Update and Shoot would hit null
	// fields there.
	if(Application.loadedLevelName!="MainMenuMap")
		{
		buulets_num=(TextMesh)transform.root.Find("bullets").GetComponent(typeof(TextMesh));
		aim_hit=GameObject.FindGameObjectWithTag("croos_hit").guiTexture;
		bullets_norm=bullets;
		shoot_point=transform.Find("fire_privot");
		cam=GameObject.FindGameObjectWithTag("MainCamera");

		buulets_num.text=bullets.ToString();
		if(animated)animant=(Animation)transform.root.gameObject.GetComponentInChildren(typeof(Animation));
		if(firegun)
			{
			fire_particles=(ParticleEmitter)transform.root.gameObject.GetComponentInChildren(typeof(ParticleEmitter));
			}
		
		if(electrogun)
			{
			// The lightning object is taken from the first LineRenderer under the root and stays
			// hidden until StartShot.
			electro_lighting=((LineRenderer)transform.root.gameObject.GetComponentInChildren(typeof(LineRenderer))).gameObject;
			electro_lighting.SetActive(false);
			}
		}
	}
	
	public void NewTarget(Transform t)
	{
	
	// Switches Shoot from random spread to rays aimed straight at t.
	autoAim=true;
	target=t;
	}
	
	public void NoTarget()
	{
	autoAim=false;
	}
	
	public void Update () 
	{
	// Refreshed every frame, so any change to bullets, including Reload and StartShot, shows at
	// once.
	buulets_num.text=bullets.ToString();
	}
public void Reload()
	{
	bullets=bullets_norm;
	autoreload=true;
	}

	public IEnumerator ReloadSound()
	{
			if(reload)
		{	
		reload=false;
		audio.PlayOneShot(reload_sound);
		// While reload is false, Shoot fires nothing and StartShot cannot begin.
		yield return new WaitForSeconds (1);
		reload=true;
		end_shot=true;
		}
	}
	
	/// <summary>
	/// A deactivated object's coroutines stop, so without this reset, flags cleared mid-shot or
	/// mid-reload would stay false.
	/// </summary>
	public void OnDisable()
	{
	reload=true;
	can_shoot=true;
	}
	
	public void MaxPower()
	{
	print("PERK MAxpower");
	fire_demage=10000;
	}
	
	public void InfinityBullets()
	{
	print("infinity bullets");
	infbullets=true;
	}
	
	 public IEnumerator Shoot(Vector3 point) 
	{
	
	// This call only begins the start sound. With can_shoot now false, the firing block below is
	// skipped, and actual shots resume once StartShot restores can_shoot.
	if  (spec_sound&&end_shot&&reload)
			{
			can_shoot=false;
			StartCoroutine("StartShot");
			}
	
	if(can_shoot)
		{
		can_shoot=false;
		// An empty magazine or an active reload still applies the speed_fire delay and the
		// autoreload check below.
		if (bullets>0&&reload) 
			{
			if(!spec_sound)audio.Play();
				else if(!audio.isPlaying)
							{
							print(audio.isPlaying);
							audio.Play();
							}
			if(!infbullets)bullets--;
			if (animated)animant.Play();
			// Fire weapons only emit particles here. The else makes raycasting and hit messages
			// apply only to non-fire weapons.
			if (firegun)fire_particles.Emit();

			else
			{	
			for(int  i=0;i<rays;i++)
				{
				if (!autoAim)
					{
					// Each axis gets a random offset within ±angle/2. With angle 0.05, up to
					// ±0.025 is added to the unit forward vector.
					vec_trail=new Vector3(Random.Range(-angle/2,angle/2),Random.Range(-angle/2,angle/2),Random.Range(-angle/2,angle/2));
					Physics.Raycast (cam.transform.position,(cam.transform.forward)+vec_trail, out hit);
					}
				else
					if(target!=null)Physics.Raycast(cam.transform.position, target.position-cam.transform.position, out hit);

				// One muzzle flash per ray, each with a random roll between 0 and 360 degrees.
				if (need_muzle)Instantiate(muzzleflash, shoot_point.position, shoot_point.rotation*Quaternion.Euler(0,0,Random.Range(0,360)));

				if(hit.collider!=null)
				{
					if (hit.collider.gameObject.tag=="enemy")
					{
                        if (electrogun)
                        {
                            hit.collider.gameObject.SendMessage("ElectroShook", fire_demage, SendMessageOptions.DontRequireReceiver);print(hit.collider.gameObject.name);
                        }
						else
                            if (firegun)
                                {
                                    hit.collider.gameObject.SendMessage("StartFire", SendMessageOptions.DontRequireReceiver);
                        }else   
							hit.collider.gameObject.SendMessage("AddDemage",fire_demage,SendMessageOptions.DontRequireReceiver);
					
					
					
					
					Color CC=aim_hit.color;
					// Sets the hit-marker crosshair fully opaque whenever an enemy is struck.
					CC.a=1;
					aim_hit.color=CC;
					Instantiate(blood_eff, hit.point, Quaternion.FromToRotation(-Vector3.forward, hit.normal));
					}
					
					if(hit.collider.gameObject.tag!="enemy")
					{
						// Non-enemy objects get the hit point, the direction from the camera and
						// the damage, each as a separate message.
						hit.collider.gameObject.SendMessage("PointDemage",hit.point,SendMessageOptions.DontRequireReceiver);
						hit.collider.gameObject.SendMessage("DirDemage",hit.point-cam.transform.position,SendMessageOptions.DontRequireReceiver);
						hit.collider.gameObject.SendMessage("AddDemage",fire_demage,SendMessageOptions.DontRequireReceiver);
						// hit.normal/5 lifts the effect 0.2 units off the surface along the
						// normal.
						Instantiate(shkvark_eff, hit.point+hit.normal/5, Quaternion.FromToRotation(-Vector3.forward, hit.normal));
					}
				}
				}
				
			}
			
			
			}
		
		yield return new WaitForSeconds (speed_fire);
		can_shoot=true;
		
		// Autoreload clears itself, so the root object gets exactly one AutoReload per empty
		// magazine.
		if (bullets==0&&autoreload)
			{
			print("autoreload");
			autoreload=false;
			if(spec_sound)
				{
				audio.Stop();
				audio.PlayOneShot(stop_sound);
				}
			if(electrogun)electro_lighting.SetActive(false);
			transform.root.SendMessage("AutoReload",fire_demage,SendMessageOptions.DontRequireReceiver);
			}
		}
	}

public void OnTriggerStay (Collider other) 
	{
	// For fire weapons, every collider staying in the trigger gets a damage message each physics
	// step while particles are alive.
	if (firegun)if(fire_particles.particleCount>0)
	{
	if(!plazma)
		{
		
		other.gameObject.SendMessage("StartFire",fire_demage,SendMessageOptions.DontRequireReceiver);
		}
	else
	   {    
			other.gameObject.SendMessage("StartPlazma",fire_demage,SendMessageOptions.DontRequireReceiver);
	   }
		}
	}
	
public IEnumerator StartShot()
	{
	print("start shoot");
	end_shot=false;
	if(electrogun)electro_lighting.SetActive(true);
		if(animated)animant.Play();
		// Fire weapons emit particles and spend one bullet when the start sound begins, as long as
		// bullets remain.
		if (firegun){if(need_light)fire_particles.light.enabled=true;fire_particles.Emit();if(!infbullets&&bullets>0)bullets--;}
		audio.PlayOneShot(start_sound);
		// can_shoot stays false until the start clip has finished, so the first real shot follows
		// the sound.
		yield return new WaitForSeconds (start_sound.length);
		can_shoot=true;
	}

public void EndShot()
	{
	// need_light assumes fire_particles was found in Awake; if it was not, this access throws.
	if(need_light)fire_particles.light.enabled=false;
	if(spec_sound)
		{
		// Sets end_shot back to true so the next Shoot can play the start sound again.
		end_shot=true;
		audio.Stop();
			audio.PlayOneShot(stop_sound);
		}
	if(electrogun)electro_lighting.SetActive(false);
	}
}
