/*
 * Spawns one object per effect script in a played level, steps and runs time, and checks each
 * effect's visible result: texture frames, line points, rotation, pinned position, hidden
 * renderer, spawned children and a follow offset. Names double as lifetime probes, since
 * GameObject.Find by script name shows whether an object was destroyed on time. The last part adds
 * a camera-collision script to the player's camera and checks that it pulls in while touching a
 * wall and returns once it leaves.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Names the object after the script and adds the extra component types first, so the script is
    /// added to an object that already has them and can be found again by its type name.
    /// </summary>
    static T Effect<T>(params System.Type[] types) where T : Component
    {
        GameObject g = Level.Child(null, typeof(T).Name, types);
        return g.AddComponent(typeof(T)) as T;
    }

    [Fact]
    public void EachEffectDoesItsSmallThingAndGoesWhenItSays()
    {
        gamemanager gm = Level.Play(() => { });
        blood_effect blood = null;
        shkvark_eff spark = null;
        electro_ligthting lightning = null;
        rotator spin = null;
        position_zero pinned = null;
        random_instantiater grass = null;
        test follower = null;
        Renderer hidden = null;
        Host.Scene(() =>
        {
            blood = Effect<blood_effect>(typeof(Renderer));
            Texture[] frames = { new Texture(), new Texture() };
            // All four texture arrays share the same two frames, so whatever frame blood picks
            // must come from blood.textures.
            blood.textures = blood.textures1 = blood.textures2 = blood.textures3 = frames;
            spark = Effect<shkvark_eff>(typeof(Renderer));
            Effect<eq>();
            Effect<time_destruktor>().timed = 0.3f;
            lightning = Effect<electro_ligthting>(typeof(LineRenderer));
            spin = Effect<rotator>();
            spin.speed = new Vector3(0, 10, 0);
            pinned = Effect<position_zero>();
            pinned.vector = new Vector3(1, 2, 3);
            pinned.transform.position = new Vector3(50, 50, 50);
            grass = Effect<random_instantiater>();
            grass.@object = Host.Prefab(() => Level.Child(null, "blade"));
            grass.radius = 5;
            grass.kolvo = 3;
            hidden = Effect<deactive>(typeof(Renderer)).renderer;
            follower = Effect<test>();
            follower.target = gm.player.transform;
            Effect<lineika>();
            Effect<test_rotate>();
        });
        Host.Step(0.02f);
        Assert.Contains(blood.renderer.material.mainTexture, blood.textures);
        Assert.Equal(5, ((LineRenderer)lightning.renderer).positions.Count);
        // With speed 10 on y, the first 0.02 s step is expected to leave a y angle of 10 to two
        // decimals.
        Assert.Equal(10, spin.transform.eulerAngles.y, 2);
        Assert.Equal(new Vector3(1, 2, 3), pinned.transform.position);
        Assert.False(hidden.enabled);
        // A tap at (480, 320) is expected to make GUIUtility.rotation grow by 10 over the next
        // 0.02 s step.
        Host.Tap(new Vector2(480, 320));
        float turned = GUIUtility.rotation;
        Host.Step(0.02f);
        Assert.Equal(10, GUIUtility.rotation - turned, 2);
        // At about 0.32 s in total, blood and eq are gone and the spark is still alive but more
        // than half faded.
        Host.Run(0.28f);
        Assert.True(spark.renderer.material.color.a < 0.5f);
        Assert.Null(GameObject.Find("blood_effect"));
        Assert.Null(GameObject.Find("eq"));
        Assert.NotNull(GameObject.Find("shkvark_eff"));
        Assert.Equal(3, grass.transform.childCount);
        // Blades were spawned with radius 5, so each lies within 5.5 of the spawner, leaving 0.5
        // of slack.
        foreach (Transform blade in grass.transform) Assert.InRange(Vector3.Distance(blade.position, grass.transform.position), 0, 5.5f);
        // By about 0.72 s the 0.3 s timer and the spark must both be gone.
        Host.Run(0.4f);
        Assert.Null(GameObject.Find("time_destruktor"));
        Assert.Null(GameObject.Find("shkvark_eff"));
        Host.Run(3f);
        // After three more seconds the follower sits exactly at 5 up and 10 behind the player in
        // the player's local frame.
        Assert.Equal(gm.player.transform.TransformPoint(new Vector3(0, 5, -10)), follower.transform.position);

        Transform cam = gm.player.transform.Find("Main Camera");
        cam.gameObject.AddComponent<Col_cam>();
        Collider wall = Level.Child(null, "wall", typeof(BoxCollider)).collider;
        Host.Meet(cam.collider, wall, "Stay");
        Host.Run(2f);
        // Two seconds of touching the wall must pull the camera to within 0.01 of its parent's
        // origin; two seconds after leaving, it must be back near local height 2.
        Assert.True(cam.localPosition.magnitude < 0.01f);
        Host.Meet(cam.collider, wall, "Exit");
        Host.Run(2f);
        Assert.Equal(2, cam.localPosition.y, 1);
        Assert.Empty(Host.failures);
    }
}
