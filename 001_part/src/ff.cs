/*
 * Counts down min:sec once per second, but only while the manager's menu_state is "game". It shows
 * the time in the child "timer" text and sends "ready" to the root object when the count reaches
 * zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ff : MonoBehaviour
{
	public GameObject manager;
	public gamemanager gmanager;
	public int min;
	public int sec;
	public GUIText timer_text;
	public ff()
	{
		
	}

	public virtual void Awake()
	{
		timer_text = transform.Find("timer").guiText;
		manager = GameObject.FindGameObjectWithTag("manager");
		gmanager = (gamemanager)manager.GetComponent(typeof(gamemanager));
		StartCoroutine("timer");
	}

	public virtual IEnumerator timer()
	{
		while (true)
		{
			if (gmanager.menu_state == "game")
			{
				sec--;
				// Example: with min 1 and sec 0, sec drops to -1, then wraps to 59 and min to 0.
				// Later, sec drops from 1 to 0 with min 0, so "ready" is sent and the loop stops.
				if (min == 0 && sec <= 0)
				{
					transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
					StopCoroutine("timer");
				}
				else if (sec < 0)
				{
					sec = 59;
					min--;
				}
				timer_text.text = min + " : " + sec;
			}
			yield return new WaitForSeconds(1);
		}
	}

	public virtual void Main()
	{
	}
}
