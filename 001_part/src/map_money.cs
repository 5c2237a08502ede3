/*
 * Spins the object by vec degrees per second. GetMoney is a coroutine for a caller to start: it
 * speeds the spin and steps the object one unit at a time toward point until about two units
 * short. It then spawns firework, adds 50 to the PlayerPrefs value "baks" and destroys itself. An
 * object tagged "analitics", if found, first gets a category and an event message.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class map_money : MonoBehaviour {
  public Vector3 vec;
  public GameObject firework;
  private Vector3 dir;
  private float dist;
  public GameObject analitics;

  public map_money() {
  }

  public virtual void Awake() {
    this.analitics = GameObject.FindGameObjectWithTag("analitics");
  }

  public virtual void Update() {
    this.transform.Rotate(this.vec * Time.deltaTime);
  }

  public virtual IEnumerator GetMoney(Vector3 point) {
    if (this.analitics != null) {
      this.analitics.SendMessage("SetCategory", "MapBonus", SendMessageOptions.DontRequireReceiver);
      this.analitics.SendMessage("SendEventMy", "GetBonusMoney", SendMessageOptions.DontRequireReceiver);
    }
    this.vec.y = 200;
    this.dir = point - this.transform.position;
    this.dist = Vector3.Distance(point, this.transform.position);
    print(Mathf.CeilToInt(this.dist));
    // Normalizing makes each step one unit long, so the step count equals the distance covered.
    this.dir.Normalize();
    print(this.dir);
    // For a distance of 10.5, t runs 0 to 8, giving 9 steps and stopping 1.5 units from point.
    for (int t = 0; t < this.dist - 2; t++) {
      this.transform.position = this.transform.position + this.dir;
      yield return new WaitForSeconds(0.01f);
    }
    Object.Instantiate(this.firework, this.transform.position, Quaternion.identity);
    PlayerPrefs.SetInt("baks", PlayerPrefs.GetInt("baks") + 50);
    Object.Destroy(this.gameObject);
  }

  static public void Main() {
  }
}
