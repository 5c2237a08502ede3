using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class autoaim : MonoBehaviour
{


    public float angle_to;

    public GameObject target;

    public Vector3 rel_dir;

    Vector3 trans_pos;

    public float aim_angle;

    Transform gui_all;

    GUITexture cross;

    Vector3 cros_new_pos;

    public List<GameObject> enemysInTrigger;

    public Transform temp_enemy;

    bool emty_list;

    string tupe_control;

    bool autoaimb;
    public autoaim() {
        aim_angle = 8;
        enemysInTrigger = new List<GameObject>();
        emty_list = true;
        autoaimb = true;
    }
    public void Awake() {
        gui_all = ((Transform)(GameObject.FindGameObjectWithTag("GUI").transform));
        cross = ((GUITexture)(((Transform)(gui_all.Find("autoaim"))).guiTexture));
        if (PlayerPrefs.HasKey("tupe_control"))
        {
            tupe_control = ((string)(PlayerPrefs.GetString("tupe_control")));
        }
        if ((tupe_control) == "manual")
        {
            var _floatTmp13 = ((float)(1));
            Color _floatTmp14 = cross.color;
            _floatTmp14.a = _floatTmp13;
            var _floatTmp14_1 = cross.color = _floatTmp14;
        }
        if ((tupe_control) == "auto")
        {
            var _floatTmp15 = ((float)(0));
            Color _floatTmp16 = cross.color;
            _floatTmp16.a = _floatTmp15;
            var _floatTmp16_1 = cross.color = _floatTmp16;
        }
        if (PlayerPrefs.HasKey("autoaim"))
        {
            if ((PlayerPrefs.GetInt("autoaim")) == 0)
            {
                autoaimb = false;
            }
        }
    }
    public void aim(bool a) {
        print((("autoaim ") + (a)));
        autoaimb = a;
        gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
        if (autoaimb)
        {
            var _floatTmp17 = ((float)(1));
            Color _floatTmp18 = cross.color;
            _floatTmp18.a = _floatTmp17;
            var _floatTmp18_1 = cross.color = _floatTmp18;
        }
        if (!(autoaimb))
        {
            var _floatTmp19 = ((float)(0));
            Color _floatTmp20 = cross.color;
            _floatTmp20.a = _floatTmp19;
            var _floatTmp20_1 = cross.color = _floatTmp20;
        }
    }
    public void tupecontrolcam(string t) {
        tupe_control = t;
        if ((tupe_control) == "manual")
        {
            var _floatTmp21 = ((float)(1));
            Color _floatTmp22 = cross.color;
            _floatTmp22.a = _floatTmp21;
            var _floatTmp22_1 = cross.color = _floatTmp22;
        }
        if ((tupe_control) == "auto")
        {
            var _floatTmp23 = ((float)(0));
            Color _floatTmp24 = cross.color;
            _floatTmp24.a = _floatTmp23;
            var _floatTmp24_1 = cross.color = _floatTmp24;
        }
        print((("CAMERA GET TUPE CoNTROL ") + (t)));
    }
    public void Update() {
        if (((tupe_control) == "manual") && (autoaimb))
        {
            trans_pos = ((Vector3)(((Transform)(transform)).position));
            if (temp_enemy == null)
            {
                gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
            }
            foreach (var item in ((List<GameObject>)(enemysInTrigger)))
            {
                if (!emty_list)
                {
                    emty_list = true;
                }
                cros_new_pos = ((Vector3)(((Camera)(((Component) transform).GetComponent<Camera>()))).WorldToScreenPoint(((Transform)(((GameObject)(item)).transform)).position));
                if (((cros_new_pos.x) <= ((Screen.width / 6) * 2.8F)) || ((cros_new_pos.x) >= ((Screen.width / 6) * 3.2F)) || ((cros_new_pos.y) <= ((Screen.height / 6) * 2)) || ((cros_new_pos.y) >= ((Screen.height / 6) * 4)))
                {
                    if ((temp_enemy) == ((Transform)(((GameObject)(item)).transform))) temp_enemy = null;
                }
                else
                {
                    var _floatTmp25 = ((float)(((cros_new_pos.x) - ((((Rect)(((Rect)(((GUITexture)(cross)).pixelInset)))).width) / 2))));
                    Rect _floatTmp26 = cross.pixelInset;
                    _floatTmp26.x = _floatTmp25;
                    var _floatTmp26_1 = cross.pixelInset = _floatTmp26;
                    float _floatTmp27 = (cros_new_pos.y) - ((((Rect)(((Rect)(cross.pixelInset)))).height) / 2);
                    Rect _floatTmp28 = cross.pixelInset;
                    _floatTmp28.y = _floatTmp27;
                    var _floatTmp28_1 = cross.pixelInset = _floatTmp28;
                    if ((temp_enemy) != ((Transform)(((GameObject)(item)).transform)))
                    {
                        temp_enemy = ((Transform)(((GameObject)(item)).transform));
                        gameObject.transform.root.BroadcastMessage("NewTarget", ((Transform)(temp_enemy)), SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            if (((enemysInTrigger.Count) == 0) && (emty_list))
            {
                emty_list = false;
                temp_enemy = null;
                gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public void OnTriggerEnter (Collider other) {
        if ((((((other.transform.root)).gameObject).tag) == "enemy_man") && !(enemysInTrigger.Contains(((GameObject)(((Transform)(other.transform.root)).gameObject)))))
        {
            enemysInTrigger.Add(((GameObject)(((Transform)(other.transform.root)).gameObject)));
        }
    }
    public void OnTriggerStay (Collider other) {
        if ((((((other.transform.root)).gameObject).tag) == "enemy_man") && !(enemysInTrigger.Contains(((GameObject)(((Transform)(other.transform.root)).gameObject)))))
        {
            enemysInTrigger.Add(((GameObject)(((Transform)(other.transform.root)).gameObject)));
        }
    }
    public void OnTriggerExit (Collider other) {
        if ((((((other.transform.root)).gameObject).tag) == "enemy_man") && (enemysInTrigger.Contains(((GameObject)(((Transform)(other.transform.root)).gameObject)))))
        {
            enemysInTrigger.Remove(((GameObject)(((Transform)(other.transform.root)).gameObject)));
        }
    } 
    public void IamDead (GameObject other) {
        print("FUNCTION i AM DEAD");
        if (enemysInTrigger.Contains(((GameObject)(((Transform)(other.transform.root)).gameObject))))
        {
            enemysInTrigger.Remove(((GameObject)(((Transform)(other.transform.root)).gameObject)));
        }
    }
}
