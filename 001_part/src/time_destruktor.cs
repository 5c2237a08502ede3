/*
 * Destroys its game object timed seconds after Awake, through the destrukt coroutine, printing a
 * line just before.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class time_destruktor : MonoBehaviour
{
	public float timed;
	public time_destruktor()
	{
		
	}

	public virtual void Awake()
	{
		StartCoroutine("destrukt");
	}

	public virtual IEnumerator destrukt()
	{
		yield return new WaitForSeconds(timed);
		print("11111111111111111111111111111111111111111");
		Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
