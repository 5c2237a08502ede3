/*
 * Makes a marker that bobs and spins until the player enters its trigger. It then swings a door 90
 * degrees, plays its sound, shows the dust object, sends "ready" to the tutorial object and
 * deactivates itself. With only_ready set, the bobbing, the door and the sound are all skipped,
 * and only "ready" is sent. second_door reverses the direction of the door swing.
 */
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
        if (!only_ready)
        {
            StartCoroutine("moution");
        }
    }
    public void Update() {
    }
    public IEnumerator OnTriggerEnter (Collider other) {
        if (other.gameObject.tag == "Player")
        {
            // Disabling the collider stops a second entry from starting another door swing while
            // this coroutine runs.
            collider.enabled = false;
            if (!only_ready)
            {
                if (!second_door)
                {
                    // Runs 90 steps of 1 degree on x. Each wait lasts at least one frame, so the
                    // swing takes at least 0.9 s.
                    for (int i = 0; i < 90; ++i)
                    {
                        Vector3 door_angles = door.eulerAngles;
                        door_angles.x = door_angles.x - 1;
                        door.eulerAngles = door_angles;
                        yield return new WaitForSeconds(0.01F);
                    }
                }
                else
                {
                    for (int i = 0; i < 90; ++i)
                    {
                        Vector3 door_angles = door.eulerAngles;
                        door_angles.x = door_angles.x + 1;
                        door.eulerAngles = door_angles;
                        yield return new WaitForSeconds(0.01F);
                    }
                }
                audio.Play();
                // Waits for the full clip before showing the dust, so the AudioSource needs a clip
                // assigned.
                yield return new WaitForSeconds(audio.clip.length);
                dust.SetActive(true);
            }
            tutorial.SendMessage("ready", SendMessageOptions.DontRequireReceiver);
            // Deactivating the object also stops the moution coroutine.
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Loops forever: 50 steps up by 0.1 (5 units in all), then 50 steps down, turning 2 degrees
    /// each step. A 0.001 s wait is about one frame, so the speed depends on the frame rate.
    /// </summary>
    public IEnumerator moution()
    {
        for (; ; )
        {
            for (int i = 0; i < 50; ++i)
            {
                Vector3 position = transform.position;
                position.y = position.y + 0.1F;
                transform.position = position;
                Vector3 angles = transform.eulerAngles;
                angles.y = angles.y + 2;
                transform.eulerAngles = angles;
                yield return new WaitForSeconds(0.001F);
            }
            for (int i = 0; i < 50; ++i)
            {
                Vector3 position = transform.position;
                position.y = position.y - 0.1F;
                transform.position = position;
                Vector3 angles = transform.eulerAngles;
                angles.y = angles.y + 2;
                transform.eulerAngles = angles;
                yield return new WaitForSeconds(0.001F);
            }
        }
    }
}
