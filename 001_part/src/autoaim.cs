/*
 * Keeps a list of enemy root objects (tagged "enemy_man") inside this camera's trigger. Each
 * frame, while control is "manual" and auto-aim is on, it finds an enemy whose screen position
 * lies in a central box. It centres the crosshair texture on that enemy and broadcasts NewTarget
 * or NoTarget through the whole root hierarchy. The control type comes from PlayerPrefs
 * "tupe_control" or from tupecontrolcam. The toggle comes from PlayerPrefs "autoaim" or from aim.
 * Enemies leave the list on trigger exit or through IamDead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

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

    /// <summary>
    /// Makes the empty-list NoTarget broadcast fire once each time the list empties. Any frame that
    /// sees at least one enemy rearms it.
    /// </summary>
    bool emty_list;

    string tupe_control;

    /// <summary>
    /// Starts as true, and only a stored "autoaim" value of 0 turns it off.
    /// </summary>
    bool autoaimb;
    public autoaim() {
        aim_angle = 8;
        enemysInTrigger = new List<GameObject>();
        emty_list = true;
        autoaimb = true;
    }
    public void Awake() {
        gui_all = GameObject.FindGameObjectWithTag("GUI").transform;
        cross = gui_all.Find("autoaim").guiTexture;
        // Without the key, tupe_control stays null. The crosshair alpha is then left as it is, and
        // Update does nothing until tupecontrolcam sets "manual".
        if (PlayerPrefs.HasKey("tupe_control"))
        {
            tupe_control = PlayerPrefs.GetString("tupe_control");
        }
        if (tupe_control == "manual")
        {
            Color color = cross.color;
            color.a = 1;
            cross.color = color;
        }
        if (tupe_control == "auto")
        {
            Color color = cross.color;
            color.a = 0;
            cross.color = color;
        }
        if (PlayerPrefs.HasKey("autoaim"))
        {
            if (PlayerPrefs.GetInt("autoaim") == 0)
            {
                autoaimb = false;
            }
        }
    }
    public void aim(bool a) {
        print("autoaim " + a);
        autoaimb = a;
        // Every toggle tells receivers to drop their current target.
        gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
        if (autoaimb)
        {
            Color color = cross.color;
            color.a = 1;
            cross.color = color;
        }
        if (!autoaimb)
        {
            Color color = cross.color;
            color.a = 0;
            cross.color = color;
        }
    }
    public void tupecontrolcam(string t) {
        tupe_control = t;
        if (tupe_control == "manual")
        {
            Color color = cross.color;
            color.a = 1;
            cross.color = color;
        }
        if (tupe_control == "auto")
        {
            Color color = cross.color;
            color.a = 0;
            cross.color = color;
        }
        print("CAMERA GET TUPE CoNTROL " + t);
    }
    public void Update() {
        if (tupe_control == "manual" && autoaimb)
        {
            trans_pos = transform.position;
            // NoTarget is broadcast on every frame that has no current target.
            if (temp_enemy == null)
            {
                gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
            }
            // When several enemies are inside the box, each one overwrites temp_enemy in turn, so
            // the last one in list order is left as the frame's target.
            foreach (var item in enemysInTrigger)
            {
                if (!emty_list)
                {
                    emty_list = true;
                }
                cros_new_pos = transform.GetComponent<Camera>().WorldToScreenPoint(item.transform.position);
                // The box is x from 2.8/6 to 3.2/6 of the width and y from 2/6 to 4/6 of the
                // height. Screen.width / 6 is integer division. At 1200x600 the box is x 560–640
                // and y 200–400. Leaving the box clears the target only if this enemy was the
                // target.
                if (cros_new_pos.x <= Screen.width / 6 * 2.8F || cros_new_pos.x >= Screen.width / 6 * 3.2F || cros_new_pos.y <= Screen.height / 6 * 2 || cros_new_pos.y >= Screen.height / 6 * 4)
                {
                    if (temp_enemy == item.transform) temp_enemy = null;
                }
                else
                {
                    Rect inset = cross.pixelInset;
                    // Centres the crosshair's pixel inset on the enemy's screen point.
                    inset.x = cros_new_pos.x - inset.width / 2;
                    inset.y = cros_new_pos.y - inset.height / 2;
                    cross.pixelInset = inset;
                    if (temp_enemy != item.transform)
                    {
                        temp_enemy = item.transform;
                        gameObject.transform.root.BroadcastMessage("NewTarget", temp_enemy, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            if (enemysInTrigger.Count == 0 && emty_list)
            {
                emty_list = false;
                temp_enemy = null;
                gameObject.transform.root.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// The trigger handlers store the root object, so an enemy with several colliders is listed
    /// only once. OnTriggerStay adds any enemy that was inside the trigger without an enter event.
    /// </summary>
    public void OnTriggerEnter (Collider other) {
        if (other.transform.root.gameObject.tag == "enemy_man" && !enemysInTrigger.Contains(other.transform.root.gameObject))
        {
            enemysInTrigger.Add(other.transform.root.gameObject);
        }
    }
    public void OnTriggerStay (Collider other) {
        if (other.transform.root.gameObject.tag == "enemy_man" && !enemysInTrigger.Contains(other.transform.root.gameObject))
        {
            enemysInTrigger.Add(other.transform.root.gameObject);
        }
    }
    public void OnTriggerExit (Collider other) {
        if (other.transform.root.gameObject.tag == "enemy_man" && enemysInTrigger.Contains(other.transform.root.gameObject))
        {
            enemysInTrigger.Remove(other.transform.root.gameObject);
        }
    } 
    /// <summary>
    /// Removes a dead enemy by its root, without waiting for a trigger exit.
    /// </summary>
    public void IamDead (GameObject other) {
        print("FUNCTION i AM DEAD");
        if (enemysInTrigger.Contains(other.transform.root.gameObject))
        {
            enemysInTrigger.Remove(other.transform.root.gameObject);
        }
    }
}
