using UnityEngine;
using System;

[Serializable]
public class deactive : MonoBehaviour
{
    public deactive() {
    }
    public void Awake() {
        ((Renderer)(((Component) transform).GetComponent<Renderer>())).enabled = false;
    }
    public void Update() {
    }
}
