/*
 * Coin pickup that jumps out with a random impulse and spin. When the Player enters its trigger,
 * it asks the manager-tagged object to AddMoney and destroys the whole root.
 */
using UnityEngine;

[System.Serializable]
public class money : MonoBehaviour
{
	private GameObject gamemanager;
	public money()
	{
		
	}

	public virtual void Awake()
	{
		this.gamemanager = GameObject.FindGameObjectWithTag("manager");
		// Integer Random.Range excludes its upper bound, so x and z are -10 to 9 and y is 15 to
		// 19, which always throws it upward.
		transform.root.rigidbody.AddForce(new Vector3(Random.Range(-10, 10), Random.Range(15, 20), Random.Range(-10, 10)), ForceMode.Impulse);
		transform.root.rigidbody.AddTorque(new Vector3(Random.Range(-10, 10), Random.Range(15, 20), Random.Range(-10, 10)), ForceMode.Impulse);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// The amount is a random integer from 5 to 99.
			this.gamemanager.SendMessage("AddMoney", Random.Range(5, 100), SendMessageOptions.DontRequireReceiver);
			Object.Destroy(transform.root.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
