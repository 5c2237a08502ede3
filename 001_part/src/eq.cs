/*
 * Destroys its game object sec seconds after Awake starts the des coroutine; sec defaults to 0.1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class eq : MonoBehaviour
{
	public float sec;
	public eq()
	{
		sec = 0.1f;
	}

	public virtual void Awake()
	{
		StartCoroutine("des");
	}

	public virtual IEnumerator des()
	{
		yield return new WaitForSeconds(sec);
		Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
