/*
 * Runs a timed sequence on the child bodies. After 1 second their renderers appear and the
 * particle emitter stops. After another second the bodies become non-kinematic and get a small
 * push, 3 seconds later all child colliders turn off, and 2 seconds after that the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class skeleton : MonoBehaviour
{
	private Rigidbody[] bones;
	private ParticleEmitter part;
	private Collider[] colliders;
	public skeleton()
	{
		
	}

	public virtual void Awake()
	{
		bones = gameObject.GetComponentsInChildren<Rigidbody>();
		colliders = gameObject.GetComponentsInChildren<Collider>();
		part = (ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter));
		StartCoroutine("Fire");
	}

	public virtual IEnumerator Fire()
	{
		print("1111111111111111");
		yield return new WaitForSeconds(1);
		
		foreach (Rigidbody b in bones)
		{
			b.renderer.enabled = true;
		}

		part.emit = false;
		yield return new WaitForSeconds(1);
		
		foreach (Rigidbody rigidbody in bones)
		{
			rigidbody.isKinematic = false;
			rigidbody.AddForce(1, 1, 1);
		}

		yield return new WaitForSeconds(3);
		
		foreach (Collider c in colliders)
		{
			c.collider.enabled = false;
		}

		yield return new WaitForSeconds(2);
		Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
