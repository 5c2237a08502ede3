using UnityEngine;
public class Col_cam : MonoBehaviour
{

public virtual void OnTriggerStay()
{
    MonoBehaviour.print((object)"Collicion Camera stay");
    ((Component)((Component)this).transform.root).gameObject.SendMessage("CamColTrue", SendMessageOptions.DontRequireReceiver);
}

public virtual void OnTriggerExit()
{
    MonoBehaviour.print((object)"Collicion Camera exit");
    ((Component)((Component)this).transform.root).gameObject.SendMessage("ColCamFalse", SendMessageOptions.DontRequireReceiver);
}
public virtual void Main(){}
}
