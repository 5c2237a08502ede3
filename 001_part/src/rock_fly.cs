/*
 * Projectile aimed at where the Player was at spawn. It moves one unit per frame along direct in
 * its own space, bending upward until half the ground distance is covered and downward after, and
 * it hurts the Player on contact. Contacts are ignored for the first second, and Pause and Play
 * freeze and resume it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rock_fly : MonoBehaviour
{
	public bool pause;
	private GameObject player;
	private float start_dist;
	private float dist;
	private Vector3 direct;
	private bool col;
	public int demage;
	public rock_fly()
	{
		demage = 20;
	}

	public virtual void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		start_dist = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(player.transform.position.x, 0, player.transform.position.z));
		direct = player.transform.position - transform.position;
		StartCoroutine("wait");
	}

	public virtual void Update()
	{
		if (!pause)
		{
			dist = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(player.transform.position.x, 0, player.transform.position.z));
			// Example: with start_dist 20 and dist 15, direct.y grows by 20/7.5, about 2.67, this
			// frame; the step grows as dist shrinks.
			if (dist > start_dist / 2)
			{
				direct.y = direct.y + 20 / (dist / 2);
			}
			if (dist < start_dist / 2)
			{
				direct.y = direct.y - 20 / (dist / 2);
			}
			transform.Translate(direct.normalized);
		}
	}

	public virtual void Pause()
	{
		pause = true;
	}

	public virtual void Play()
	{
		pause = false;
	}

	public virtual IEnumerator wait()
	{
		yield return new WaitForSeconds(1);
		col = true;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (col)
		{
			if (other.gameObject.tag == "Player")
			{
				other.SendMessage("AddDemage", demage, SendMessageOptions.DontRequireReceiver);
			}
			// Once armed, any trigger contact destroys the rock, but only the Player receives
			// AddDemage.
			Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
