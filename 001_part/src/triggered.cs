/*
 * Trigger zone for the Player. In collect or going mode, the first entry sends "ready" to the root
 * and removes the trigger. In wait mode, staying inside fills a bar over about weiting_sec seconds
 * and leaving drains it. A full bar sends "Doing" to each listed object, plus "ready" if
 * need_ready, or "ready" alone when the list is empty, then destroys the trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class triggered : MonoBehaviour
{
	public bool need_ready;
	public GameObject[] objects;
	public bool collect;
	public bool wait;
	public bool going;
	public AudioClip collect_sound;
	public float weiting_sec;
	/// <summary>
	/// Holds the bar level from 0 to 100, shared by StartWait and StopWait, so re-entering resumes
	/// from wherever the drain left it.
	/// </summary>
	private float waiting_ind;
	public GUITexture bar;
	public GUITexture bar_empty;
	private bool ready;
	public triggered()
	{
		weiting_sec = 3;
	}

	public virtual void Awake()
	{
		if (wait)
		{
			bar = transform.parent.Find("bar").guiTexture;
			bar_empty = transform.parent.Find("bar_empty").guiTexture;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (collect && !ready)
			{
				ready = true;
				transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
				Object.Destroy(gameObject);
			}
			if (going && !ready)
			{
				ready = true;
				transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
				Object.Destroy(gameObject);
			}
			if (wait)
			{
				// The drain is stopped first so it does not lower waiting_ind while the fill
				// raises it.
				StopCoroutine("StopWait");
				StartCoroutine("StartWait");
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player" && wait)
		{
			StartCoroutine("StopWait");
			StopCoroutine("StartWait");
		}
	}

	public virtual IEnumerator StartWait()
	{
		bar.gameObject.SetActive(true);
		bar_empty.gameObject.SetActive(true);
		// The loop counts up from the current level; from 40 it takes 60 steps of weiting_sec/100
		// seconds, about 1.8 seconds with the default 3.
		float t = waiting_ind;
		while (t < 100)
		{
			waiting_ind += 1;
			bar.SendMessage("AddSize", waiting_ind, SendMessageOptions.DontRequireReceiver);
			// Whole steps of 1 keep the float exact, so the equality check matches at 100.
			if (waiting_ind == 100)
			{
				if (objects.Length > 0)
				{
					
					foreach (GameObject g in objects)
					{
						g.SendMessage("Doing", SendMessageOptions.DontRequireReceiver);
					}

					if (need_ready)
					{
						transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
				}
				bar.gameObject.SetActive(false);
				bar_empty.gameObject.SetActive(false);
				Object.Destroy(gameObject);
			}
			yield return new WaitForSeconds(weiting_sec / 100);
			print(waiting_ind);
			t += 1;
		}
	}

	public virtual IEnumerator StopWait()
	{
		float t = waiting_ind;
		while (t > 0)
		{
			waiting_ind -= 1;
			if (waiting_ind == 0)
			{
				bar.gameObject.SetActive(false);
				bar_empty.gameObject.SetActive(false);
			}
			bar.SendMessage("AddSize", waiting_ind, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(weiting_sec / 100);
			print(waiting_ind);
			t -= 1;
		}
	}

	public virtual void Main()
	{
	}
}
