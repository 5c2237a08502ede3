/*
 * Counts need_kills down on each kill message and shows the remaining number in the child "nums"
 * GUIText. When the count reaches zero, it sends "ready" to the root object.
 */
using UnityEngine;

[System.Serializable]
public class kills_manager : MonoBehaviour {
  public GameObject manager;
  public int need_kills;
  public int cur_kills;
  public GUIText kills_nums;

  public kills_manager() {
    this.need_kills = 10;
  }

  public virtual void Awake() {
    this.manager = GameObject.FindGameObjectWithTag("manager");
    this.kills_nums = this.transform.Find("nums").guiText;
    this.kills_nums.text = System.Convert.ToString(this.need_kills);
  }

  public virtual void kill() {
    this.need_kills -= 1;
    // After zero, further kills briefly reach -1, are clamped back and return early, so "ready" is
    // sent only once.
    if (this.need_kills < 0) {
      this.need_kills = 0;
      return;
    }
    this.kills_nums.text = System.Convert.ToString(this.need_kills);
    if (this.need_kills == 0) {
      this.need_kills = 0;
      this.transform.root.gameObject.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
    }
  }

  static public void Main() {
  }
}
