/*
 * When its particles hit an object tagged "enemy", it sends that object AddDemage and StartFire
 * with fire_demage, which defaults to 30.
 */
using UnityEngine;
public class Fire : MonoBehaviour
{
public int fire_demage;
public Fire()
{
    this.fire_demage = 30;
}

public virtual void Start()
{
}

public virtual void OnParticleCollision(GameObject hit)
{
    print(hit.name);
    if ("enemy" == hit.tag)
    {
        hit.SendMessage("AddDemage", this.fire_demage, SendMessageOptions.DontRequireReceiver);
        hit.SendMessage("StartFire", this.fire_demage, SendMessageOptions.DontRequireReceiver);
    }
}
public virtual void Main(){}
}
