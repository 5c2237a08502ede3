using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class arrow_tutorial : MonoBehaviour
{


    public Transform door;

    public GameObject tutorial;

    public GameObject dust;

    public bool only_ready;

    public bool second_door;
    public arrow_tutorial() {
    }
    public void Awake() {
        if (!(only_ready))
        {
            StartCoroutine("moution");
        }
    }
    public void Update() {
    }
    public IEnumerator OnTriggerEnter (Collider other) {
        if (((other).gameObject.tag) == "Player")
        {
            collider.enabled = false;
            if (!(only_ready))
            {
                if (!(second_door))
                {
                    {
                        var i = 0;
                        for (; i < 90; ++i)
                        {
                            var _floatTmp1 = ((float)((((Vector3)(door.eulerAngles)).x) - 1));
                            Vector3 _floatTmp2 = door.eulerAngles;
                            _floatTmp2.x = _floatTmp1;
                            var _floatTmp2_1 = door.eulerAngles = _floatTmp2;
                            yield return new WaitForSeconds(0.01F);
                        }
                    }
                }
                else
                {
                    {
                        var i_1 = 0;
                        for (; i_1 < 90; ++i_1)
                        {
                            var _floatTmp3 = ((float)((((Vector3)(door.eulerAngles)).x) + 1));
                            Vector3 _floatTmp4 = door.eulerAngles;
                            _floatTmp4.x = _floatTmp3;
                            var _floatTmp4_1 = door.eulerAngles = _floatTmp4;
                            yield return new WaitForSeconds(0.01F);
                        }
                    }
                }
                audio.Play();
                yield return new WaitForSeconds(audio.clip.length);
                dust.SetActive(true);
            }
            tutorial.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
            gameObject.SetActive(false);
        }
    }
    public IEnumerator moution()
    {
        for (; ; )
        {
            {
                var i = 0;
                for (; i < 50; ++i)
                {
                    var _floatTmp5 = ((float)(((((Transform)(transform)).position).y) + 0.1F));
                    Vector3 _floatTmp6 = transform.position;
                    _floatTmp6.y = _floatTmp5;
                    var _floatTmp6_1 = transform.position = _floatTmp6;
                    var _floatTmp7 = ((float)(((((Transform)(transform)).eulerAngles).y) + 2));
                    Vector3 _floatTmp8 = transform.eulerAngles;
                    _floatTmp8.y = _floatTmp7;
                    var _floatTmp8_1 = transform.eulerAngles = _floatTmp8;
                    yield return new WaitForSeconds(0.001F);
                }
            }
            {
                var i_1 = 0;
                for (; i_1 < 50; ++i_1)
                {
                    var _floatTmp9 = ((float)(((((Transform)(transform)).position).y) - 0.1F));
                    Vector3 _floatTmp10 = transform.position;
                    _floatTmp10.y = _floatTmp9;
                    var _floatTmp10_1 = transform.position = _floatTmp10;
                    var _floatTmp11 = ((float)(((((Transform)(transform)).eulerAngles).y) + 2));
                    Vector3 _floatTmp12 = transform.eulerAngles;
                    _floatTmp12.y = _floatTmp11;
                    var _floatTmp12_1 = transform.eulerAngles = _floatTmp12;
                    yield return new WaitForSeconds(0.001F);
                }
            }
        }
    }
}
