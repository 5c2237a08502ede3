/*
 * Drives a melee enemy that waits, then chases the object tagged "Player" with a NavMeshAgent and
 * plays attack animations that deal damage half a second after each attack state is entered. Awake
 * caches components and starts the wait coroutine, which either releases the enemy after one
 * second or raycasts toward the player every second until it sees the player. Update then switches
 * state between "go" and "attak" by distance. OnGUI draws a direction marker while the enemy is
 * within 60 units and behind the player. AddDemageRoot and Head lower health, and Dead turns the
 * body into a ragdoll and destroys it six seconds later.
 */
using UnityEngine;
using System.Collections;
public class Canibal_II_fat : MonoBehaviour
{
public bool pause;
private NavMeshAgent agent;
private Animator anim;
private GameObject target;
private bool run;
public bool wait_player;
private RaycastHit rayhit;
private int hirt1_anim;
private int hirt1_null;
public int health;
/// <summary>
/// Picks which ragdoll Rigidbody gets the death impulse in Dead; the default 5 means index 8, and
/// values outside 0 to 5 apply no impulse.
/// </summary>
public float index_anim;
private Vector3 ragdoll_forse_dir;
public float weapon_force;
public bool dead;
public bool need_do_on_dead;
public GameObject obj;
/// <summary>
/// Overwritten in Awake with every Rigidbody found under this object, so the indices used in Dead
/// follow that lookup order.
/// </summary>
public Rigidbody[] ragdoll_colliders;
/// <summary>
/// Destroyed in Dead so a dead body takes no further hits.
/// </summary>
public Collider[] hit_colliders;
private int hit1;
private int hit2;
private int hit3;
private int hit4;
private int hit5;
private int hit6;
private int hit7;
private bool can_hit;
public int strong;
/// <summary>
/// Takes the values "wait", "go", "attak" or "stay"; Update acts only on "go" and "attak".
/// </summary>
private string state;
private bool headshoot;
private GameObject gamemanager;
public AudioClip see_player_sound;
public AudioClip[] die_sounds;
public AudioClip[] headshoot_sounds;
public AudioClip[] hit_sounds;
public float dist;
private Vector3 rel_dir;
private Vector3 trans_pos;
private bool am_is_here;
private float angle_to;
public Texture enemy_ind;
public Canibal_II_fat()
{
    this.health = 100;
    this.index_anim = 5f;
    this.weapon_force = 10f;
    this.can_hit = true;
    this.strong = 10;
    // Starting in "wait" keeps Update from moving the enemy until the wait coroutine sets "go".
    this.state = "wait";
}

public virtual void Awake()
{
    this.anim = (Animator)this.GetComponent(typeof(Animator));
    this.agent = this.GetComponent<NavMeshAgent>();
    this.target = GameObject.FindGameObjectWithTag("Player");
    this.ragdoll_colliders = this.gameObject.GetComponentsInChildren<Rigidbody>();
    this.gamemanager = GameObject.FindGameObjectWithTag("manager");
    print(Vector3.Distance(this.target.transform.position, this.transform.position));
    this.hirt1_anim = Animator.StringToHash("hirts.Hirts");
    this.hirt1_null = Animator.StringToHash("hirts.null");
    // Only these four hashes are compared in Update's attack branch; no other base-layer state
    // schedules damage.
    this.hit1 = Animator.StringToHash("Base Layer.fat_hit1");
    this.hit4 = Animator.StringToHash("Base Layer.fat_hit4");
    this.hit2 = Animator.StringToHash("Base Layer.hit3");
    this.hit3 = Animator.StringToHash("Base Layer.hit5");
    // Started by name so that wait can end itself with StopCoroutine("wait").
    this.StartCoroutine("wait");
}

/// <summary>
/// Looks up the player again only once, 30 seconds after it starts.
/// </summary>
public virtual IEnumerator UpdateTarget()
{
    yield return new WaitForSeconds(30f);
    this.target = GameObject.FindGameObjectWithTag("Player");
}

public virtual void Stop()
{
    print("STOP666666666666666666");
    this.gameObject.tag = "meat";
    // "stay" matches neither branch in Update, so the enemy stays idle until something else
    // changes state.
    this.state = "stay";
    this.anim.SetBool("idle", true);
    this.anim.applyRootMotion = false;
    this.audio.Stop();
    this.agent.Stop(true);
}

public virtual void Update()
{
    if (!(this.dead || this.pause))
    {
        // These cached values also aim the raycast in wait; its first pass runs inside Awake,
        // before any Update, and so uses zero vectors.
        this.trans_pos = this.transform.position;
        this.rel_dir = this.target.transform.position - this.trans_pos;
        this.dist = Vector3.Distance(this.target.transform.position, this.transform.position);
        if (60 > this.dist)
        {
            // Signed angle in degrees, around the up axis, between the player's forward and the
            // direction from enemy to player: the direction equal to forward gives 0 and the
            // opposite direction gives 180. Within ±90 the player faces away from the enemy, so
            // the marker shows only for enemies behind the player.
            this.angle_to = Mathf.Atan2(Vector3.Dot(Vector3.up, Vector3.Cross(this.target.transform.TransformDirection(Vector3.forward), this.rel_dir.normalized)), Vector3.Dot(this.target.transform.TransformDirection(Vector3.forward), this.rel_dir.normalized)) * Mathf.Rad2Deg;
            if (90 > this.angle_to && -90 < this.angle_to)
            {
                this.am_is_here = true;
            }
            else
            {
                this.am_is_here = false;
            }
        }
        else
        {
            this.am_is_here = false;
        }
        // In "go" the agent owns position and rotation and re-targets the player every frame.
        if (this.state == "go")
        {
            this.anim.SetBool("hits", false);
            this.anim.applyRootMotion = false;
            this.agent.updatePosition = true;
            this.agent.updateRotation = true;
            this.agent.SetDestination(this.target.transform.position);
            // Attack starts under 15 units but ends only beyond 17, so a player near one boundary
            // doesn't make the state flip every frame.
            if (15 > this.dist)
            {
                this.state = "attak";
                print("attak");
            }
        }
        if (this.state == "attak")
        {
            if (17 > this.dist)
            {
                // The agent is halted but keeps the player as its destination, so moving again in
                // "go" resumes at once.
                this.agent.Stop(true);
                this.agent.SetDestination(this.target.transform.position);
                this.anim.SetBool("hits", true);
                // can_hit lets each attack state schedule one Hit. It turns true again during any
                // transition, so the next settled attack state can schedule another. For example,
                // entering fat_hit1 starts one Hit, and the blend to the next clip re-arms the
                // gate.
                if (this.anim.GetCurrentAnimatorStateInfo(0).nameHash == this.hit1 && this.can_hit && !this.anim.IsInTransition(0))
                {
                    this.can_hit = false;
                    this.StartCoroutine("Hit");
                }
                if (this.anim.GetCurrentAnimatorStateInfo(0).nameHash == this.hit2 && this.can_hit && !this.anim.IsInTransition(0))
                {
                    this.can_hit = false;
                    this.StartCoroutine("Hit");
                }
                if (this.anim.GetCurrentAnimatorStateInfo(0).nameHash == this.hit3 && this.can_hit && !this.anim.IsInTransition(0))
                {
                    this.can_hit = false;
                    this.StartCoroutine("Hit");
                }
                if (this.anim.GetCurrentAnimatorStateInfo(0).nameHash == this.hit4 && this.can_hit && !this.anim.IsInTransition(0))
                {
                    this.can_hit = false;
                    this.StartCoroutine("Hit");
                }
                if (this.anim.IsInTransition(0))
                {
                    this.can_hit = true;
                }
            }
            else
            {
                this.state = "go";
            }
        }
    }
}

public virtual void OnGUI()
{
    if (this.am_is_here)
    {
        if (!this.dead)
        {
            if (!this.pause)
            {
                // Alpha is (70 - dist) / 60: 1 at 10 units, 0.5 at 40 and about 0.17 at 60, so
                // closer enemies draw more solid.
                float alpha = 0.01666667f * (60f - this.dist + 10f);
                Color c = GUI.color;
                c.a = alpha;
                GUI.color = c;
                // Rotates the following draw by the enemy's bearing around the screen centre; the
                // texture sits just below the centre, so it swings around it.
                GUIUtility.RotateAroundPivot(this.angle_to, new Vector2(Screen.width / 2, Screen.height / 2));
                GUI.DrawTexture(new Rect(Screen.width / 2 - 50, Screen.height / 2, 100f, 100f), this.enemy_ind, ScaleMode.ScaleToFit, true, 0f);
            }
        }
    }
}

/// <summary>
/// Damage lands 0.5 s after the attack state is seen, even if the player has moved away by then.
/// </summary>
public virtual IEnumerator Hit()
{
    yield return new WaitForSeconds(0.5f);
    print("I AM KILL YOU");
    this.target.SendMessage("AddDemage", this.strong, SendMessageOptions.DontRequireReceiver);
}

/// <summary>
/// Update skips all logic while pause is set, so only animation, audio and the agent need freezing
/// here.
/// </summary>
public virtual void Pause()
{
    this.pause = true;
    this.anim.speed = 0f;
    this.audio.Pause();
    this.agent.Stop(true);
}

public virtual void Play()
{
    this.pause = false;
    this.anim.speed = 1f;
    this.audio.Play();
    this.agent.Stop(false);
}

/// <summary>
/// A body hit clears headshoot, so a kill from this path counts as a normal kill; calls after death
/// reach Dead, which then does nothing.
/// </summary>
public virtual void AddDemageRoot(int demage)
{
    this.headshoot = false;
    this.health = this.health - demage;
    if (0 >= this.health)
    {
        this.StartCoroutine_Auto(this.Dead());
    }
}

/// <summary>
/// Without wait_player the enemy starts chasing after one second. With it, a ray is cast every
/// second from 5 units along the player direction out to 1000 units, and the enemy is released when
/// the ray hits a Player-tagged collider. The sighting sound plays even when the enemy is dead.
/// </summary>
public virtual IEnumerator wait()
{
    if (!this.wait_player)
    {
        if (!this.dead)
        {
            yield return new WaitForSeconds(1f);
            this.anim.SetBool("idle", false);
            this.state = "go";
        }
    }
    else
    {
        while (true)
        {
            Physics.Raycast(this.trans_pos + this.rel_dir.normalized * 5f, this.rel_dir, out this.rayhit, 1000f);
            if (null != this.rayhit.collider)
            {
                if ("Player" == this.rayhit.collider.gameObject.tag)
                {
                    print("I AM SEE YOU");
                    this.audio.PlayOneShot(this.see_player_sound);
                    if (!this.dead)
                    {
                        this.anim.SetBool("idle", false);
                        this.state = "go";
                        print("GOOOOOOOOOOOOOOO");
                        this.StopCoroutine("wait");
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
}

/// <summary>
/// headshoot is set only on the killing blow, which makes Dead pick headshot sounds and the
/// "IamHereHeadshoot" message.
/// </summary>
public virtual void Head(int demage)
{
    print("HEADSHOOT111111111111111");
    this.health = this.health - demage;
    if (0 >= this.health)
    {
        print("AddDemage");
        this.headshoot = true;
        this.StartCoroutine_Auto(this.Dead());
    }
}

/// <summary>
/// The dead flag makes repeated calls no-ops. The Animator and NavMeshAgent are destroyed before
/// the Rigidbodies become non-kinematic, so neither keeps driving the bones. Ragdoll colliders
/// ignore the player's collider, and the body is pushed along the direction from player to enemy.
/// </summary>
public virtual IEnumerator Dead()
{
    if (!this.dead)
    {
        this.dead = true;
        if (this.need_do_on_dead)
        {
            this.obj.SendMessage("Doing", SendMessageOptions.DontRequireReceiver);
        }
        this.gameObject.tag = "Untagged";
        this.target.BroadcastMessage("IamDead", this.gameObject, SendMessageOptions.DontRequireReceiver);
        Destroy(this.anim);
        Destroy(this.agent);
        this.ragdoll_forse_dir = this.transform.position - this.target.transform.position;
        foreach (Collider hit_collider in this.hit_colliders)
        {
            Destroy(hit_collider);
        }
        if (this.headshoot)
        {
            this.audio.PlayOneShot(this.headshoot_sounds[UnityEngine.Random.Range(0, this.headshoot_sounds.Length)]);
            this.gamemanager.SendMessage("IamHereHeadshoot", this.transform.position, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            this.gamemanager.SendMessage("IamHere", this.transform.position, SendMessageOptions.DontRequireReceiver);
            this.audio.PlayOneShot(this.die_sounds[UnityEngine.Random.Range(0, this.die_sounds.Length)]);
        }
        foreach (Rigidbody ragdoll_collider in this.ragdoll_colliders)
        {
            ragdoll_collider.isKinematic = false;
            ragdoll_collider.collider.isTrigger = false;
            Physics.IgnoreCollision(ragdoll_collider.collider, this.target.collider);
        }
        // Values 1 and 4 both push Rigidbody index 6.
        if (0f == this.index_anim)
        {
            this.ragdoll_colliders[9].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        if (1f == this.index_anim)
        {
            this.ragdoll_colliders[6].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        if (2f == this.index_anim)
        {
            this.ragdoll_colliders[3].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        if (3f == this.index_anim)
        {
            this.ragdoll_colliders[1].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        if (4f == this.index_anim)
        {
            this.ragdoll_colliders[6].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        if (5f == this.index_anim)
        {
            this.ragdoll_colliders[8].AddForce(this.ragdoll_forse_dir.normalized * this.weapon_force, ForceMode.Impulse);
        }
        // Ragdoll colliders are removed after 5 s and the object is destroyed 1 s later.
        yield return new WaitForSeconds(5f);
        foreach (Rigidbody ragdoll_collider in this.ragdoll_colliders)
        {
            Destroy(ragdoll_collider.collider);
        }
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
}
public virtual void Main(){}
}
