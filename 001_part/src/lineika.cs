/*
 * Each frame, logs the distance from this object to the object tagged Player, which Awake looks up
 * once.
 */
using UnityEngine;

[System.Serializable]
public class lineika : MonoBehaviour {
  private GameObject pl;

  public lineika() {
  }

  public virtual void Awake() {
    this.pl = GameObject.FindGameObjectWithTag("Player");
  }

  public virtual void Update() {
    print(Vector3.Distance(this.transform.position, this.pl.transform.position));
  }

  static public void Main() {
  }
}
