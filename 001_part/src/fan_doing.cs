/*
 * Spins the object every frame by rotationSpeed; Doing ramps the spin up in step with a start
 * sound, then switches to a looping sound and particle emission.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fan_doing : MonoBehaviour {
	
	public Vector3 rotationSpeed;
	
	public ParticleEmitter part;
	
	public GameObject lighting;
	
	public GameObject rays;
	
	public AudioClip fan_start_sound;
	public AudioClip fan_loop_sound;
	
	public void Awake () {
	
		part = transform.parent.gameObject.GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		lighting = transform.Find("light").gameObject;
		rays = transform.Find("rays").gameObject;
	
	}
	
	public void Update () {
	
		transform.Rotate(rotationSpeed * Time.deltaTime);
		
	}
	
	public IEnumerator Doing(){
		print("FAN GO GO!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		lighting.SetActive(false); 
		audio.PlayOneShot(fan_start_sound);
		int t = 0;
		// Five steps each add 30 to the x speed, 150 in total, and each waits a fifth of the start
		// clip, so the ramp ends with it.
		while (t < 5){
			
			lighting.SetActive(false);
			rays.SetActive(false);
			rotationSpeed.x += 30;
			yield return new WaitForSeconds(fan_start_sound.length/5);
			
			lighting.SetActive(true);
			rays.SetActive(true);
			
			t++;
		}
		
		
	
		audio.loop = true;
		audio.clip = fan_loop_sound;
		audio.Play();
		
	part.emit = true;
	}
	
}
