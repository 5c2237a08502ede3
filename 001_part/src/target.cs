/*
 * Init clears down. AddDemage sets down, plays the sound and tilts the parent 2 degrees about z
 * every 0.01 seconds, 45 times, 90 degrees in all.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class target : MonoBehaviour
{
	public bool down;
	public target()
	{
		
	}

	public virtual void Init()
	{
		print("Target Init");
		down = false;
	}

	public virtual IEnumerator AddDemage()
	{
		down = true;
		transform.audio.Play();
		int t = 0;
		while (t < 45)
		{
			var angles = transform.parent.eulerAngles;
			angles.z = angles.z - 2;
			transform.parent.eulerAngles = angles;
			yield return new WaitForSeconds(0.01f);
			t++;
		}
	}

	public virtual void Main()
	{
	}
}
