/*
 * Each frame, measures how far the child "enemy_runer" is from the object tagged Player and sends
 * that distance to the child "bar" as a percentage of max_dist through an AddSize message. If the
 * runner gets farther than max_dist, the root gets "lose". If IamDead or Doing is called first,
 * the root gets "ready" instead. can_send_lose lets only the first of these outcomes be sent.
 */
using UnityEngine;

[System.Serializable]
public class kill_some : MonoBehaviour {
  private GameObject player;
  private GameObject runer;
  public GUITexture bar;
  public float dist;
  public float max_dist;
  public bool can_send_lose;

  public kill_some() {
    this.max_dist = 500;
    this.can_send_lose = true;
  }

  public virtual void Awake() {
    this.player = GameObject.FindGameObjectWithTag("Player");
    this.bar = this.transform.Find("bar").guiTexture;
    this.runer = this.transform.Find("enemy_runer").gameObject;
  }

  public virtual void Update() {
    // Unity's null check is also true once the runner has been destroyed, which stops the updates.
    if (runer != null) {
      // With max_dist 500 the divisor is 5, so a gap of 250 units sends 50.
      this.dist = Vector3.Distance(runer.transform.position, player.transform.position) / (this.max_dist / 100);
      this.bar.SendMessage("AddSize", this.dist, SendMessageOptions.DontRequireReceiver);
      if (Vector3.Distance(runer.transform.position, player.transform.position) > this.max_dist && this.can_send_lose) {
        this.can_send_lose = false;
        this.transform.root.gameObject.SendMessage("lose", SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  public virtual void IamDead() {
    if (this.can_send_lose) {
      this.can_send_lose = false;
      this.transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
    }
  }

  //the runner's death reaches the mission as "Doing"
  public virtual void Doing() {
    IamDead();
  }

  static public void Main() {
  }
}
