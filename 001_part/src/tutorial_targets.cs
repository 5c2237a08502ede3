using UnityEngine;

public class tutorial_targets : MonoBehaviour 
{
public int targets_num;
public GameObject tutorial;

	// Use this for initialization
	public void Start () {
	
	}
	
	public void init () 
	{
	BroadcastMessage("Init",SendMessageOptions.DontRequireReceiver);
	}
	// Update is called once per frame
	public void Main () {
		
	}
}
