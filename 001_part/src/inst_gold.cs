/*
 * On Awake, starts a coroutine that spawns osn copies of one prefab and then coins copies of the
 * coin prefab, one every 0.2 seconds. With goldb set, gold and coins appear within a unit sphere
 * around this object; otherwise money and coins appear within radius 10 of the world origin. The
 * defaults give 15 spawns over about 3 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class inst_gold : MonoBehaviour {
  public bool goldb;
	public GameObject gold;
	public GameObject money;
	public GameObject coin;
  public int osn;
  public int coins;
  
  public inst_gold() {
    this.goldb = true;
    this.osn = 5;
    this.coins = 10;
  }

  public virtual void Awake() {
    // Starting by name lets the coroutine be stopped with StopCoroutine("inst").
    this.StartCoroutine("inst");
  }

  public virtual IEnumerator inst() {
    if (this.goldb) {
      for (int t = 0; t < this.osn; t++) {
        Object.Instantiate(this.gold, this.transform.position + Random.insideUnitSphere, Random.rotation);
        yield return new WaitForSeconds(0.2f);
      }
      for (int s = 0; s < this.coins; s++) {
        Object.Instantiate(this.coin, this.transform.position + Random.insideUnitSphere, Random.rotation);
        yield return new WaitForSeconds(0.2f);
      }
    }
    else {
      for (int t = 0; t < this.osn; t++) {
        Object.Instantiate(this.money, Random.insideUnitSphere * 10, Random.rotation);
        yield return new WaitForSeconds(0.2f);
      }
      for (int s = 0; s < this.coins; s++) {
        Object.Instantiate(this.coin, Random.insideUnitSphere * 10, Random.rotation);
        yield return new WaitForSeconds(0.2f);
      }
    }
  }

  static public void Main() {
  }
}
