/*
 * Every 0.01 s, at least one frame, redraws the LineRenderer as a jagged line of size points. The
 * points step downward from this object's y with random jitter and drift by up to delta in x each
 * step. The LineRenderer needs at least size positions.
 */
using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class electro_ligthting : MonoBehaviour
{


    public float times;

    public float delta;

    public int size;

    public float NodeLength;

    public float NodeLengthDelta;

    Vector3 pos;
    public electro_ligthting() {
        times = 1;
        delta = 1;
        size = 5;
    }
    public void Awake() {
        StartCoroutine("Gen");
    }
    public IEnumerator Gen()
    {
        for (; ; ) {
            pos = new Vector3(transform.position.x + UnityEngine.Random.Range(-delta, delta), transform.position.y + UnityEngine.Random.Range(-NodeLengthDelta, NodeLengthDelta), transform.position.z);
            for (var i = 0; i < size; i++) {
                gameObject.GetComponent<LineRenderer>().SetPosition(i, pos);
                pos.x += UnityEngine.Random.Range(-delta, delta);
                // Sets the y for the next point i+1. With NodeLengthDelta 0.5, point 3 sits near
                // y-1.0, and points 0 and 1 both sit near y.
                pos.y = transform.position.y - i * NodeLengthDelta + UnityEngine.Random.Range(-NodeLengthDelta, NodeLengthDelta);
            }
            yield return new WaitForSeconds(0.01F);
        }
    }
}
