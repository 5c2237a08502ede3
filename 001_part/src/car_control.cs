/*
 * Drives a car with wheel colliders from four on-screen GUITexture buttons using touch input. Each
 * frame it raises the engine pitch and the drag with speed. It applies forward or reverse torque
 * to all wheels while accel or stop is touched, and it eases the front wheels toward the steer
 * angle while left or right is touched. Ending touches, or having none, clears torque and
 * steering. Pause zeroes the velocity and skips all this until Play.
 */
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
        centerOfmass = transform.Find("CenterOfMass").position;
        Vector3 center = rigidbody.centerOfMass;
        // Lowers the rigidbody's centre of mass by 10 units, which makes the body harder to tip
        // over.
        center.y = center.y - 10;
        rigidbody.centerOfMass = center;
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // WheelMesh must have at least four slots. The slots are filled by child name, which
        // overwrites anything assigned in the inspector.
        WheelMesh[0] = transform.Find("Wheel BL Collider");
        WheelMesh[1] = transform.Find("Wheel BR Collider");
        WheelMesh[2] = transform.Find("Wheel FL Collider");
        WheelMesh[3] = transform.Find("Wheel FR Collider");
        gui_all = GameObject.FindGameObjectWithTag("GUI").transform;
        axel_button = gui_all.Find("axel").guiTexture;
        stop_button = gui_all.Find("stop").guiTexture;
        left_button = gui_all.Find("left").guiTexture;
        right_button = gui_all.Find("right").guiTexture;
    }
    public void Update() {
        if (!pause)
        {
            // Pitch is 1 + v/85, so it doubles at 85 units/s. Drag is v/400, so 40 units/s gives
            // 0.1.
            audio.pitch = 1 + 0.011764706F * GetComponent<Rigidbody>().velocity.magnitude;
            rigidbody.drag = rigidbody.velocity.magnitude / 400;
            foreach (Touch touch in Input.touches)
            {
                if (axel_button.HitTest(touch.position))
                {
                    fingerspeed = touch.fingerId;
                    foreach (WheelCollider wheel in well)
                    {
                        wheel.motorTorque = speed;
                    }
                }
                if (stop_button.HitTest(touch.position))
                {
                    fingerspeed = touch.fingerId;
                    foreach (WheelCollider wheel in well)
                    {
                        wheel.motorTorque = -speed;
                    }
                }
                if (left_button.HitTest(touch.position))
                {
                    fingerangle = touch.fingerId;
                    // The front wheels must be well[2] and well[3]. With angleSpeed 1 at 60 fps,
                    // each frame closes about 1/60 of the gap to -30 degrees.
                    well[2].steerAngle = Mathf.Lerp(well[2].steerAngle, -angle, angleSpeed * Time.deltaTime);
                    well[3].steerAngle = Mathf.Lerp(well[3].steerAngle, -angle, angleSpeed * Time.deltaTime);
                }
                if (right_button.HitTest(touch.position))
                {
                    fingerangle = touch.fingerId;
                    well[2].steerAngle = Mathf.Lerp(well[2].steerAngle, angle, angleSpeed * Time.deltaTime);
                    well[3].steerAngle = Mathf.Lerp(well[3].steerAngle, angle, angleSpeed * Time.deltaTime);
                }
                // A touch that ends over left or right straightens both front wheels at once. The
                // return to centre is gradual only when no touch remains.
                if ((left_button.HitTest(touch.position) && touch.phase == TouchPhase.Ended) || (right_button.HitTest(touch.position) && touch.phase == TouchPhase.Ended))
                {
                    print("not left");
                    well[2].steerAngle = 0;
                    well[3].steerAngle = 0;
                }
                if ((axel_button.HitTest(touch.position) && touch.phase == TouchPhase.Ended) || (stop_button.HitTest(touch.position) && touch.phase == TouchPhase.Ended))
                {
                    print("not axel");
                    foreach (WheelCollider wheel in well)
                    {
                        wheel.motorTorque = 0;
                    }
                }
            }
            // With no touches at all, torque is cut and the steering eases back to centre.
            if (Input.touchCount == 0)
            {
                foreach (WheelCollider wheel in well)
                {
                    wheel.motorTorque = 0;
                }
                well[2].steerAngle = Mathf.Lerp(well[2].steerAngle, 0, angleSpeed * Time.deltaTime);
                well[3].steerAngle = Mathf.Lerp(well[3].steerAngle, 0, angleSpeed * Time.deltaTime);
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
