/*
 * On any collision, sends "Dead" with 1000 to the object at each contact point, so several
 * contacts deliver it several times.
 */
using UnityEngine;
using System;


[Serializable]
public class dead_zone : MonoBehaviour
{
    public dead_zone() {
    }
    public void Start() {
    }
    public void OnCollisionEnter (Collision others) {
        foreach (ContactPoint contact in others.contacts)
        {
            contact.otherCollider.gameObject.SendMessage("Dead", 1000);
        }
    }
}
