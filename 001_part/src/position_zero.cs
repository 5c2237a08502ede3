/*
 * Sets the object's world position to vector every frame, overriding any other movement.
 */
using UnityEngine;

[System.Serializable]
public class position_zero : MonoBehaviour
{
	public Vector3 vector;
	public position_zero()
	{
		
	}

	public virtual void Update()
	{
		transform.position = Vector3.zero + vector;
	}

	public virtual void Main()
	{
	}
}
