/*
 * Lowers the material alpha by 0.1 every 0.05 seconds, ten times over about half a second, then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shkvark_eff : MonoBehaviour
{
	public shkvark_eff()
	{
		
	}

	public virtual void Awake()
	{
		StartCoroutine("eff");
	}

	public virtual IEnumerator eff()
	{
		int t = 0;
		while (t < 10)
		{
			Color color = renderer.material.color;
			color.a = color.a - 0.1f;
			renderer.material.color = color;
			yield return new WaitForSeconds(0.05f);
			t++;
		}
		Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
