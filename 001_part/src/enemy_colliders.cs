/*
 * Relays hits on one enemy collider up the object hierarchy with SendMessageUpwards, so parent
 * scripts receive them. Each coroutine first sends an animation index or applies damage, waits 0.1
 * seconds, then sends the follow-up message. Receivers are optional, so a missing handler is
 * silently skipped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemy_colliders : MonoBehaviour {

	/// <summary>
	/// Index sent with the "Demage" message; ElectroShook ignores it and always sends 6.
	/// </summary>
	public int anim_ind = 0;
	
	public bool head = false;
	
	/// <summary>
	/// Shared by StartFire and StartPlazma and never cleared here, so only the first of those calls
	/// on this component has any effect.
	/// </summary>
	bool infire = false;
	
	public void Awake () {
	
	}
	
	public IEnumerator AddDemage(float demage){
		if (head){
			transform.gameObject.SendMessageUpwards("Demage", anim_ind, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			transform.gameObject.SendMessageUpwards("Head", demage, SendMessageOptions.DontRequireReceiver);
		}
		else {
			transform.gameObject.SendMessageUpwards("Demage", anim_ind, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			transform.gameObject.SendMessageUpwards("AddDemageRoot", demage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator StartFire(float demage){
		if (!infire){
			infire = true;
			transform.gameObject.SendMessageUpwards("AddDemageRoot", demage, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			transform.gameObject.SendMessageUpwards("StartFireRoot", SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	public IEnumerator StartPlazma(float demage){
		if (!infire){
			infire = true;
			transform.gameObject.SendMessageUpwards("AddDemageRoot", demage, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			transform.gameObject.SendMessageUpwards("StartPlazmaRoot", SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	public IEnumerator ElectroShook(float demage){
			transform.gameObject.SendMessageUpwards("Demage", 6, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			transform.gameObject.SendMessageUpwards("AddDemageRoot", demage, SendMessageOptions.DontRequireReceiver);
	}
	
	
	
}
