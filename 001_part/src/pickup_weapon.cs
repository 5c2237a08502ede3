/*
 * Weapon pickup that jumps out with a random impulse and spin. When the Player enters its trigger,
 * it sends AddWeapon with Weapon_name to the manager-tagged object and destroys the whole root.
 */
using UnityEngine;

[System.Serializable]
public class pickup_weapon : MonoBehaviour
{
	private GameObject gamemanager;
	public string Weapon_name;
	public pickup_weapon()
	{
		
	}

	public virtual void Awake()
	{
		this.gamemanager = GameObject.FindGameObjectWithTag("manager");
		// Integer Random.Range excludes its upper bound, so x and z fall in -10 to 9 and y in 15
		// to 19, always upward.
		transform.root.rigidbody.AddForce(new Vector3(Random.Range(-10, 10), Random.Range(15, 20), Random.Range(-10, 10)), ForceMode.Impulse);
		transform.root.rigidbody.AddTorque(new Vector3(Random.Range(-10, 10), Random.Range(15, 20), Random.Range(-10, 10)), ForceMode.Impulse);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.gamemanager.SendMessage("AddWeapon", Weapon_name, SendMessageOptions.DontRequireReceiver);
			Object.Destroy(transform.root.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
