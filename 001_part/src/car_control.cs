using UnityEngine;
using System;



[Serializable]
public class car_control : MonoBehaviour
{


    public WheelCollider[] well;

    public Transform[] WheelMesh;

    Transform gui_all;

    GUITexture axel_button;

    GUITexture stop_button;

    GUITexture left_button;

    GUITexture right_button;

    int fingerspeed;

    int fingerangle;

    Transform cam;

    public Vector3 vecCam;

    Vector3 centerOfmass;

    public int angle;

    public float angleSpeed;

    public int speed;

    public int maxspeed;

    bool pause;
    public car_control() {
        angle = 30;
        angleSpeed = 1;
        speed = 20;
        maxspeed = 40;
    }
    public void Awake() {
        centerOfmass = ((Transform)(((Transform)(transform)).Find("CenterOfMass"))).position;
        var _floatTmp29 = ((float)((((Rigidbody)(((Rigidbody)(((Component) this).GetComponent<Rigidbody>())))).centerOfMass.y) - 10));
        Vector3 _floatTmp30 = rigidbody.centerOfMass;
        _floatTmp30.y = _floatTmp29;
        var _floatTmp30_1 = rigidbody.centerOfMass = _floatTmp30;
        cam = ((Transform)(GameObject.FindGameObjectWithTag("MainCamera").transform));
        WheelMesh[0] = transform.Find("Wheel BL Collider");
        WheelMesh[1] = transform.Find("Wheel BR Collider");
        WheelMesh[2] = transform.Find("Wheel FL Collider");
        WheelMesh[3] = transform.Find("Wheel FR Collider");
        gui_all = ((Transform)(GameObject.FindGameObjectWithTag("GUI").transform));
        axel_button = ((GUITexture)(((Transform)(gui_all.Find("axel"))).guiTexture));
        stop_button = ((GUITexture)(((Transform)(gui_all.Find("stop"))).guiTexture));
        left_button = ((GUITexture)(((Transform)(gui_all.Find("left"))).guiTexture));
        right_button = ((GUITexture)(((Transform)(gui_all.Find("right"))).guiTexture));
    }
    public void Update() {
        if (!(pause))
        {
            audio.pitch = 1 + (0.011764706F) * ((Rigidbody)(((Component) this).GetComponent<Rigidbody>())).velocity.magnitude;
            rigidbody.drag = ((Rigidbody)(rigidbody)).velocity.magnitude / 400;
            {
                var itemArray4 = Input.touches;
                for (int itemIndex4 = 0; itemIndex4 < itemArray4.Length; ++itemIndex4)
                {
                    var i = itemArray4[itemIndex4];
                    if (((GUITexture)(axel_button)).HitTest(((Vector3)(((Touch)(i)).position))))
                    {
                        fingerspeed = ((Touch)(i)).fingerId;
                        {
                            var itemArray6 = well;
                            for (int itemIndex6 = 0; itemIndex6 < itemArray6.Length; ++itemIndex6)
                            {
                                var o = itemArray6[itemIndex6];
                                var _floatTmp31 = ((float)(speed));
                                o.motorTorque = _floatTmp31;
                            }
                        }
                    }
                    if (((GUITexture)(stop_button)).HitTest(((Vector3)(((Touch)(i)).position))))
                    {
                        fingerspeed = ((Touch)(i)).fingerId;
                        {
                            var itemArray7 = well;
                            for (int itemIndex7 = 0; itemIndex7 < itemArray7.Length; ++itemIndex7)
                            {
                                var o_1 = itemArray7[itemIndex7];
                                var _floatTmp32 = ((float)(-speed));
                                o_1.motorTorque = _floatTmp32;
                            }
                        }
                    }
                    if (((GUITexture)(left_button)).HitTest(((Vector3)(((Touch)(i)).position))))
                    {
                        fingerangle = ((Touch)(i)).fingerId;
                        well[2].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[2])).steerAngle, ((float)(-angle)), angleSpeed * Time.deltaTime);
                        well[3].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[3])).steerAngle, ((float)(-angle)), angleSpeed * Time.deltaTime);
                    }
                    if (((GUITexture)(right_button)).HitTest(((Vector3)(((Touch)(i)).position))))
                    {
                        fingerangle = ((Touch)(i)).fingerId;
                        well[2].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[2])).steerAngle, ((float)(angle)), angleSpeed * Time.deltaTime);
                        well[3].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[3])).steerAngle, ((float)(angle)), angleSpeed * Time.deltaTime);
                    }
                    if (((((GUITexture)(left_button)).HitTest(((Vector3)(((Touch)(i)).position)))) && (((Touch)(i)).phase) == TouchPhase.Ended) || (((GUITexture)(right_button)).HitTest(((Vector3)(((Touch)(i)).position)))) && (((Touch)(i)).phase) == TouchPhase.Ended)
                    {
                        print("not left");
                        well[2].steerAngle = 0;
                        well[3].steerAngle = 0;
                    }
                    if (((((GUITexture)(axel_button)).HitTest(((Vector3)(((Touch)(i)).position)))) && (((Touch)(i)).phase) == TouchPhase.Ended) || (((GUITexture)(stop_button)).HitTest(((Vector3)(((Touch)(i)).position)))) && (((Touch)(i)).phase) == TouchPhase.Ended)
                    {
                        print("not axel");
                        {
                            var itemArray8 = well;
                            for (int itemIndex8 = 0; itemIndex8 < itemArray8.Length; ++itemIndex8)
                            {
                                var o_2 = itemArray8[itemIndex8];
                                o_2.motorTorque = 0;
                            }
                        }
                    }
                }
            }
            if ((Input.touchCount) == 0)
            {
                {
                    var itemArray9 = well;
                    for (int itemIndex9 = 0; itemIndex9 < itemArray9.Length; ++itemIndex9)
                    {
                        var w = itemArray9[itemIndex9];
                        w.motorTorque = 0;
                    }
                }
                well[2].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[2])).steerAngle, 0, angleSpeed * Time.deltaTime);
                well[3].steerAngle = Mathf.Lerp(((WheelCollider)(((WheelCollider[])(well))[3])).steerAngle, 0, angleSpeed * Time.deltaTime);
            }
        }
    }
    public void Pause() {
        print("PAUSE HAMMER");
        pause = true;
        rigidbody.velocity = Vector3.zero;
    }
    public void Play() {
        pause = false;
    }
}
