/*
 * Builds a car with four wheel colliders, a trigger hammer and a dead zone in a played level, then
 * drives it by touching the GUI buttons' screen spots. It checks motor torque and front-wheel
 * steering after each touch, that the hammer meeting an enemy's body raises the kill count to one,
 * and that the dead zone meeting the player opens the lose window.
 */
using UnityEngine;
using Xunit;

public class CarTests
{
    [Fact]
    public void TheCarsButtonsDriveAndSteerTheWheelsAndWhatItHitsIsSentDead()
    {
        gamemanager gm = Level.Play(() => { });
        car_control car = null;
        Canibal_II enemy = null;
        GameObject gui = GameObject.FindGameObjectWithTag("GUI"), zone = null;
        Host.Scene(() =>
        {
            // The four button textures must be children of the GUI object, because their screen
            // spots are looked up through gui.transform.Find at 389 and 394.
            Level.Children(gui, typeof(GUITexture), "axel", "stop", "left", "right");
            Level.Flat(gui);
            GameObject c = Level.Child(null, "car", typeof(Rigidbody), typeof(AudioSource));
            Level.Child(c, "CenterOfMass");
            Level.Child(c, "hammer", typeof(BoxCollider), typeof(CarDeadCollider)).collider.isTrigger = true;
            car = c.AddComponent<car_control>();
            car.WheelMesh = new Transform[4];
            car.well = new WheelCollider[4];
            string[] wheels = { "Wheel BL Collider", "Wheel BR Collider", "Wheel FL Collider", "Wheel FR Collider" };
            // Wheels are stored in the order BL, BR, FL, FR, so indices 2 and 3 are the front
            // wheels whose steer angles are checked below.
            for (int i = 0; i < 4; i++) car.well[i] = Level.Child(c, wheels[i], typeof(WheelCollider)).GetComponent<WheelCollider>();
            enemy = Level.Enemy(new Vector3(0, 0, 30), 100);
            zone = Level.Child(null, "dead_zone", typeof(BoxCollider), typeof(dead_zone));
        });
        Vector2 axel = Level.Spot(gui.transform.Find("axel")), left = Level.Spot(gui.transform.Find("left"));
        Host.Touch(axel, TouchPhase.Began);
        // Holding the accelerator sets torque 20 on every wheel, releasing it gives 0, and the
        // stop button gives -20 on every wheel.
        Assert.All(car.well, w => Assert.Equal(20, w.motorTorque));
        Host.Touch(axel, TouchPhase.Ended);
        Assert.All(car.well, w => Assert.Equal(0, w.motorTorque));
        Host.Touch(Level.Spot(gui.transform.Find("stop")), TouchPhase.Began);
        Assert.All(car.well, w => Assert.Equal(-20, w.motorTorque));
        // Ten stationary frames on the left button must turn the front wheels to a negative angle
        // no lower than -30, both wheels alike, and releasing the button returns them to 0.
        for (int i = 0; i < 10; i++) Host.Touch(left, TouchPhase.Stationary);
        Assert.InRange(car.well[2].steerAngle, -30, -1);
        Assert.Equal(car.well[2].steerAngle, car.well[3].steerAngle);
        Host.Touch(left, TouchPhase.Ended);
        Assert.Equal(0, car.well[2].steerAngle);

        Host.Meet(car.transform.Find("hammer").collider, enemy.transform.Find("body").collider);
        Host.Run(0.1f);
        // After 0.1 s, exactly one kill is counted for the hammer touching the enemy's body.
        Assert.Equal(1, gm.kills);
        Host.Meet(zone.collider, gm.player.collider);
        Host.Run(1.5f);
        Assert.True(gm.transform.Find("window_lose").gameObject.activeSelf);
        // Checked last, so an error reported during any step above fails the test.
        Assert.Empty(Host.failures);
    }
}
