/*
 * Runs one level's objective, chosen by which of six child objects (repair, collect, waiting,
 * going, kills, kill_some) is active in the hierarchy. Awake finds those children and the
 * NavMeshAgent on the player's "way" object. For the sequential objectives (repair, going) it
 * hides every target but the first and points the agent at it. For collect it shows the remaining
 * count. After a short delay SetHelps tells the object tagged "manager" which objective is active.
 * Each ready call moves the objective one step and sends "Win" at zero, and StartDoing tells a
 * target whether it is the last one.
 */
using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class Mission_Manager : MonoBehaviour
{


    public Transform repair_mission;

    public Transform collect_mission;

    public Transform wait_mission;

    public Transform going_mission;

    public Transform kills_mission;

    public Transform killsome_mission;

    public GUIText collect_nums;

    public Rigidbody[] repair_mission_objects;

    public Rigidbody[] collect_mission_objects;

    public Rigidbody[] going_mission_points;

    /// <summary>
    /// Number of targets still to finish. Awake sets it to the target count and ready lowers it, so
    /// Length - index_mission is the index of the next target.
    /// </summary>
    public int index_mission;

    public GameObject manager;

    /// <summary>
    /// Set to true when "Win" is sent, so later ready calls change nothing.
    /// </summary>
    bool mission_complete;

    public GameObject objects;

    /// <summary>
    /// Used only to compute a path toward the current target.
    /// </summary>
    NavMeshAgent way_helper;
    public Mission_Manager() {
    }
    public void Awake() {
        manager = GameObject.FindGameObjectWithTag("manager");
        // The player's root must have a child named "way" that carries a NavMeshAgent, or this
        // line throws.
        way_helper = GameObject.FindGameObjectWithTag("Player").transform.root.Find("way").gameObject.GetComponent<NavMeshAgent>();
        // The agent's object keeps its own position, but it still turns along the path the agent
        // computes.
        way_helper.updatePosition = false;
        way_helper.updateRotation = true;
        repair_mission = transform.Find("repair");
        collect_mission = transform.Find("collect");
        wait_mission = transform.Find("waiting");
        going_mission = transform.Find("going");
        kills_mission = transform.Find("kills");
        killsome_mission = transform.Find("kill_some");
        collect_nums = collect_mission.Find("nums").guiText;
        // Objectives without a single waypoint to walk to disable the path helper.
        if (killsome_mission.gameObject.activeInHierarchy)
        {
            way_helper.gameObject.SetActive(false);
        }
        if (wait_mission.gameObject.activeInHierarchy)
        {
            way_helper.gameObject.SetActive(false);
        }
        if (kills_mission.gameObject.activeInHierarchy)
        {
            way_helper.gameObject.SetActive(false);
        }
        if (collect_mission.gameObject.activeInHierarchy)
        {
            way_helper.gameObject.SetActive(false);
        }
        if (repair_mission.gameObject.activeInHierarchy)
        {
            // Without includeInactive this collects only active Rigidbodies, in hierarchy order,
            // so the targets must start enabled and their order defines the sequence. At least one
            // target is needed, because the first one is indexed below.
            repair_mission_objects = repair_mission.gameObject.GetComponentsInChildren<Rigidbody>();
            index_mission = repair_mission_objects.Length;
            foreach (Rigidbody repair_object in repair_mission_objects)
            {
                repair_object.gameObject.SetActive(false);
            }
            repair_mission_objects[0].gameObject.SetActive(true);
            way_helper.SetDestination(repair_mission_objects[0].transform.position);
        }
        // Collect targets all stay visible, and the label starts at the total and counts down in
        // ready.
        if (collect_mission.gameObject.activeInHierarchy)
        {
            way_helper.gameObject.SetActive(false);
            collect_mission_objects = collect_mission.gameObject.GetComponentsInChildren<Rigidbody>();
            index_mission = collect_mission_objects.Length;
            collect_nums.text = collect_mission_objects.Length.ToString();
        }
        if (going_mission.gameObject.activeInHierarchy)
        {
            going_mission_points = going_mission.gameObject.GetComponentsInChildren<Rigidbody>();
            index_mission = going_mission_points.Length;
            foreach (Rigidbody point in going_mission_points)
            {
                point.gameObject.SetActive(false);
            }
            going_mission_points[0].gameObject.SetActive(true);
            way_helper.SetDestination(going_mission_points[0].transform.position);
        }
        // The objective messages go out 0.1 s after Awake rather than during it.
        StartCoroutine("SetHelps");
    }
    /// <summary>
    /// Sends "MissionTupe" with one string for each active objective child. The kill_some child
    /// maps to "cach". If several children are active, one message goes out for each.
    /// DontRequireReceiver means a manager without a handler raises no error.
    /// </summary>
    public IEnumerator SetHelps()
    {
        yield return new WaitForSeconds(0.1F);
        if (kills_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "kills", SendMessageOptions.DontRequireReceiver);
        }
        if (collect_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "collect", SendMessageOptions.DontRequireReceiver);
        }
        if (going_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "going", SendMessageOptions.DontRequireReceiver);
        }
        if (wait_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "waiting", SendMessageOptions.DontRequireReceiver);
        }
        if (killsome_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "cach", SendMessageOptions.DontRequireReceiver);
        }
        if (repair_mission.gameObject.activeInHierarchy)
        {
            manager.SendMessage("MissionTupe", "repair", SendMessageOptions.DontRequireReceiver);
        }
    } 
    /// <summary>
    /// Replies to the calling object. It sends "Last" when exactly one target remains and
    /// "Progress" when more remain. Once the count is zero, nothing is sent.
    /// </summary>
    public void StartDoing (GameObject o) {
        print("start");
        print(index_mission);
        if (index_mission == 1)
        {
            print("last");
            o.SendMessage("Last", SendMessageOptions.DontRequireReceiver);
        }
        if (index_mission > 1)
        {
            print("pro");
            o.SendMessage("Progress", SendMessageOptions.DontRequireReceiver);
        }
    }
    //the runner escaped: the catch mission is lost
    public void lose() {
        manager.SendMessage("dead", false, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Plays this object's AudioSource on every call, even after completion. Example for repair
    /// with 4 targets: Awake leaves index 4 and shows target 0. The first ready lowers it to 3 and
    /// shows target 4-3=1. The fourth ready reaches 0 and sends "Win". Targets shown earlier are
    /// not hidden again here.
    /// </summary>
    public void ready() {
        print("ready");
        audio.Play();
        if (!mission_complete)
        {
            if (repair_mission.gameObject.activeInHierarchy)
            {
                index_mission--;
                if (index_mission != 0)
                {
                    repair_mission_objects[repair_mission_objects.Length - index_mission].gameObject.SetActive(true);
                    way_helper.SetDestination(repair_mission_objects[repair_mission_objects.Length - index_mission].transform.position);
                }
                if (index_mission == 0)
                {
                    mission_complete = true;
                    manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
                }
            }
            if (collect_mission.gameObject.activeInHierarchy)
            {
                index_mission--;
                collect_nums.text = index_mission.ToString();
                if (index_mission == 0)
                {
                    mission_complete = true;
                    manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
                }
            }
            if (going_mission.gameObject.activeInHierarchy)
            {
                index_mission--;
                if (index_mission != 0)
                {
                    going_mission_points[going_mission_points.Length - index_mission].gameObject.SetActive(true);
                    way_helper.SetDestination(going_mission_points[going_mission_points.Length - index_mission].transform.position);
                }
                if (index_mission == 0)
                {
                    mission_complete = true;
                    manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
                }
            }
            // The waiting, kills and kill_some objectives complete on the first ready call.
            if (wait_mission.gameObject.activeInHierarchy)
            {
                mission_complete = true;
                manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
            }
            if (kills_mission.gameObject.activeInHierarchy)
            {
                mission_complete = true;
                manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
            }
            if (killsome_mission.gameObject.activeInHierarchy)
            {
                mission_complete = true;
                manager.SendMessage("Win", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
