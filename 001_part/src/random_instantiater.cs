/*
 * Spawns kolvo copies of object, one every 0.05 seconds, at random points within radius on this
 * object's horizontal plane. Each copy gets a random yaw and is parented here.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class random_instantiater : MonoBehaviour
{
	public GameObject @object;
	public int radius;
	public int kolvo;
	public string prafab_name;
	private GameObject temp;
	private float ind;
	public random_instantiater()
	{
		
	}

	public virtual void Awake()
	{
		StartCoroutine("Inst");
	}

	public virtual IEnumerator Inst()
	{
		int i = 0;
		while (i < kolvo)
		{
			Vector2 vec = Random.insideUnitCircle * radius;
			temp = (GameObject)(Object.Instantiate(@object, transform.position + new Vector3(vec.x, 0, vec.y), Quaternion.Euler(0, Random.Range(0, 360), 0)));
			ind = Random.Range(0.1f, 0.5f);
			// Adds ind to the copy's y scale and lowers it by ind; for example, ind 0.3 stretches
			// it by 0.3 and sinks it 0.3.
			temp.transform.localScale = temp.transform.localScale + new Vector3(0, ind, 0);
			temp.transform.position = temp.transform.position - new Vector3(0, ind, 0);
			temp.transform.parent = transform;
			yield return new WaitForSeconds(0.05f);
			i++;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
