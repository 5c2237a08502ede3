/*
 * Each frame eases this object toward a point 5 units up and 10 units behind the target, measured
 * in the target's local space.
 */
using UnityEngine;

public class test : MonoBehaviour 
{
	public Transform target;
	public float  smoothTime= 0.3f;	
	/// <summary>
	/// SmoothDamp reads and updates this by ref, so it must persist between frames.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	// Update is called once per frame
	public void Update () {
	Vector3 temp = target.TransformPoint(new Vector3(0f, 5f, -10f));
	transform.position = Vector3.SmoothDamp(transform.position, temp, ref velocity, smoothTime);


	}
public void Main () {
		
	}
	
	
}
