/*
 * Hides this object's renderer on Awake while the object and its other components stay active.
 */
using UnityEngine;
using System;

[Serializable]
public class deactive : MonoBehaviour
{
    public deactive() {
    }
    public void Awake() {
        transform.GetComponent<Renderer>().enabled = false;
    }
    public void Update() {
    }
}
