/*
 * Rotates the object by speed degrees per axis each frame, so the rate follows frame rate.
 */
using UnityEngine;

[System.Serializable]
public class rotator : MonoBehaviour
{
	public Vector3 speed;
	public rotator()
	{
		
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(speed);
	}

	public virtual void Main()
	{
	}
}
