/*
 * Gas balloon that, once its health runs out, lights a flame at the last hit point and is pushed
 * along the last hit direction.
 */
using UnityEngine;

[System.Serializable]
public class fire_gas_balon : MonoBehaviour {

	public int helth = 30;
	
	public GameObject flame; 
	
	
	Vector3 point;
	Vector3 dir;
	
	bool fly;
	
	public void Awake () {
	
	flame = transform.Find("flame").gameObject;
	
	
	
	}
	
		/// <summary>
		/// PointDemage and DirDemage must arrive before the fatal hit, or point and dir are still
		/// zero vectors.
		/// </summary>
		public void AddDemage(int d){
	
		helth -= d;
		if (helth <= 0){
			
			flame.transform.parent = null;
			
			flame.transform.position = point;
			flame.transform.rotation = Quaternion.FromToRotation(transform.up, dir);
			
			flame.transform.parent = transform;
			
			
			flame.particleEmitter.emit = true;
			
			rigidbody.centerOfMass = transform.InverseTransformPoint(point);
			fly = true;
		}
	
	
	}
	
	public void PointDemage(Vector3 p){
		print("POINT");
		point = p;
	}
	
	
	public void DirDemage(Vector3 di){
		print("DIRECTION");
		dir = di;
	
	}
	
public void FixedUpdate () {
		
		if (fly){
			rigidbody.AddForce(dir * 1);
			rigidbody.AddTorque(dir);
		}
		
	}
	
}
