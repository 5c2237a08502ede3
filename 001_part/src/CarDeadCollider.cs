/*
 * Tells the root object of anything entering this trigger to run Dead, if it has one.
 */
using UnityEngine;
public class CarDeadCollider : MonoBehaviour
{

public virtual void Start()
{
}

public virtual void OnTriggerEnter(Collider other)
{
    other.transform.root.gameObject.SendMessage("Dead", SendMessageOptions.DontRequireReceiver);
}
public virtual void Main(){}
}
