/*
 * While any collider stays in this trigger it sends CamColTrue to its own root every physics step,
 * and on exit it sends ColCamFalse.
 */
using UnityEngine;
public class Col_cam : MonoBehaviour
{

public virtual void OnTriggerStay()
{
    print("Collicion Camera stay");
    this.transform.root.gameObject.SendMessage("CamColTrue", SendMessageOptions.DontRequireReceiver);
}

public virtual void OnTriggerExit()
{
    print("Collicion Camera exit");
    this.transform.root.gameObject.SendMessage("ColCamFalse", SendMessageOptions.DontRequireReceiver);
}
public virtual void Main(){}
}
