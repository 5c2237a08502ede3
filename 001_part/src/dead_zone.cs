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
        foreach (var item in others.contacts)
        {
            ((ContactPoint)(item)).otherCollider.gameObject.SendMessage("Dead", 1000);
        }
    }
}
