/*
 * Spawns enemies at tagged points while the count of "enemy_man" objects is below enemy_count.
 * Awake gathers points and the player, then starts the endless Inst loop, plus Arena in the
 * "arena" scene, which raises speed, health, count and prefab range over time. Pause, Play and
 * ForcePlay gate spawning through two flags that Inst checks on each pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemy_instantiater : MonoBehaviour {

	public GameObject[] spawm_points;
	public GameObject[] points_for_trow;
	
	public float wave_time = 1;
	
	float origin_wave_time;
	
	GameObject player;
	
	public float distanse;
	
	public int enemy_count;
	
	GameObject cur_point;
	
	public GameObject[] enemy_prefab;
	
	int level = 1;
	
	/// <summary>
	/// Exclusive upper bound for the normal prefab pick, so enemy_prefab needs at least this many
	/// entries; Arena raises it to 6, 9 and 10.
	/// </summary>
	int enemy_index = 5;
	
	public int level_index1 = 10;
	
	public int level_index2 = 25;
	
	public int level_index3 = 35;
	
	
	public bool pause;
	public bool force_pause;
	
	RaycastHit hit;
	
	int random_point;
	
	public bool trow_level;
	
	GameObject temp_obj;
	
	public int EnemySpeed = 30;
	public int EnemyHealth = 100;
	bool arena;
	
	int arena_int = 1;

	
	public void Awake () {
	
		origin_wave_time = wave_time;
		
		
		
		if (PlayerPrefs.HasKey("Level"))level = PlayerPrefs.GetInt("Level");
		else {
			PlayerPrefs.SetInt("Level", 1);
		}
		
		if (!trow_level){
		spawm_points = GameObject.FindGameObjectsWithTag("spawm_point");
		points_for_trow = GameObject.FindGameObjectsWithTag("points_for_trow");
		}
		player = GameObject.FindGameObjectWithTag("Player");
		cur_point = spawm_points[0];
		
		if (Application.loadedLevelName == "arena"){
			arena = true;
			 StartCoroutine("Arena");
		}
		
		StartCoroutine("Inst");
		
	}
	
	public IEnumerator Pause(float sec){
		
		// A zero duration pauses with no timer, so spawning stays stopped until Play is called.
		if (sec == 0) pause = true;
		else {
			
			print("Instantiater Pause");
			
			pause = true;		
		
			yield return new WaitForSeconds(sec);
			pause = false;
		}
	}
	
	public void Play(){
		
		pause = false;
		
	}
	
	public void ForcePlay(){
		
		force_pause = false;
		
	}
	
		
	public IEnumerator Inst(){
		while (true){
			if (!pause && !force_pause && GameObject.FindGameObjectsWithTag("enemy_man").Length < enemy_count){
				
				print("inst");
								
				wave_time = origin_wave_time;
				
				random_point = Random.Range(0, spawm_points.Length);
				
				
				
			  	 // Casts from the chosen point toward the player up to 1000 units; an enemy spawns
			  	 // only if the ray hits nothing or something not tagged Player, so none appear in
			  	 // plain view.
			  	 Physics.Raycast(spawm_points[random_point].transform.position, player.transform.position - spawm_points[random_point].transform.position , out hit, 1000);  
				
				if (hit.collider == null || hit.collider.gameObject.tag != "Player"){
			
					if (trow_level){
						
						 // Throw levels pick among the first five prefabs and pass the throw point
						 // with the same index, so points_for_trow must be as long as
						 // spawm_points.
						 temp_obj = Instantiate(enemy_prefab[Random.Range(0, 5)], spawm_points[random_point].transform.position, Quaternion.identity) as GameObject; 
						temp_obj.SendMessage("OnlyTrow", points_for_trow[random_point], SendMessageOptions.DontRequireReceiver);
					}
					else { 
						 GameObject prefab = enemy_prefab[Random.Range(0, enemy_index)];
						 temp_obj = Instantiate(prefab, spawm_points[random_point].transform.position, Quaternion.identity) as GameObject; 
						// The listed bowl and fat prefabs keep their own speed and health; all
						// others get the current values.
						if (prefab.name != "enemy_with_bowl_3" && prefab.name != "enemy_with_bowl_2" && prefab.name != "enemy_with_bowl" && prefab.name != "new_fatman" && prefab.name != "fat_man_bowl"){
							print("NOT A BOWL MAN");
							temp_obj.SendMessage("NewSpeed", EnemySpeed, SendMessageOptions.DontRequireReceiver);
							temp_obj.SendMessage("NewHealth", EnemyHealth, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else  wave_time = 0.1f;
		}
			
		
			// wave_time is back at its start value after a spawn attempt, or 0.1 seconds when the
			// player was visible, so another point is tried quickly.
			yield return new WaitForSeconds(wave_time);
		}
	
	}
	
	public IEnumerator Arena (){
		 print("ARENA");
		while (true){
			
			if (arena_int == 1){
				EnemySpeed = 30;
                EnemyHealth = 100;
				enemy_count = 4;
				
			}
			if (arena_int == 2){
				EnemySpeed = 35;
                EnemyHealth = 200;
				enemy_count = 4;
			}
			if (arena_int == 3){
				EnemySpeed = 40;
                EnemyHealth = 270;
				enemy_count = 5;
			}
			if (arena_int == 4){
				EnemySpeed = 45;
                EnemyHealth = 350;
				enemy_count = 5;
			}
			if (arena_int == 5){
				EnemySpeed = 50;
                EnemyHealth = 420;
				enemy_count = 6;
			}
			if (arena_int == 6){
				EnemySpeed = 55;
                EnemyHealth = 460;
				enemy_count = 7;
			}
			if (arena_int == 7){
				EnemySpeed = 55;
                EnemyHealth = 460;
				enemy_count = 7;
				enemy_index = 6;
			}
			if (arena_int == 8){
				EnemySpeed = 55;
                EnemyHealth = 460;
				enemy_count = 8;
				enemy_index = 9;
			}
			if (arena_int == 9){
				EnemySpeed = 55;
                EnemyHealth = 460;
				enemy_count = 9;
				enemy_index = 10;
			}
			
			
			// Each stage lasts 200 seconds; after stage 9 no branch matches, so the stage 9 values
			// stay.
			yield return new WaitForSeconds(200);
			
			arena_int++;
		}
	}
	
}
