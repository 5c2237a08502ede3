using UnityEngine;
using System;
using Boo.Lang.Runtime;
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
            pos = ((Vector3)(new Vector3(((float)(((((Transform)(transform)).position).x) + UnityEngine.Random.Range(-delta, delta))), ((float)(((((Transform)(transform)).position).y) + UnityEngine.Random.Range(-NodeLengthDelta, NodeLengthDelta))), ((Transform)(transform)).position.z)));
            for (var i = 0; i < size; i++) {
                ((LineRenderer)(((LineRenderer) gameObject.GetComponent<LineRenderer>()))).SetPosition(i, ((Vector3)(pos)));
                var _floatTmp35 = ((float)(((((Vector3)(pos)).x) + UnityEngine.Random.Range(-delta, delta))));
                Vector3 _floatTmp36 = pos;
                _floatTmp36.x = _floatTmp35;
                var _floatTmp36_1 = pos = _floatTmp36;
                var _floatTmp37 = ((float)(((((Transform)(transform)).position).y) - i * NodeLengthDelta + UnityEngine.Random.Range(-NodeLengthDelta, NodeLengthDelta)));
                Vector3 _floatTmp38 = pos;
                _floatTmp38.y = _floatTmp37;
                var _floatTmp38_1 = pos = _floatTmp38;
            }
            yield return new WaitForSeconds(0.01F);
        }
    }
}
