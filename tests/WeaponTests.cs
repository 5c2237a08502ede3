/*
 * Checks weapon behaviour in levels built by Level.Play: autoaim in manual control, the hit
 * crosshair, reloading, and the electro, flame and plasma guns and a gas balloon. The weapon in
 * slot 0 of gm.weapon_equpe is set up before frames run, and the held copy under the camera is
 * read afterwards. Firing uses touches on the GUI fire button, and contacts are reported with
 * Host.Meet or SendMessage. Results are read from enemy health, index_anim, dead, kills and the
 * objects left in the scene.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void InManualControlAutoaimTurnsTheShotsOntoTheEnemyInTheCentre()
    {
        Canibal_II enemy = null;
        // The enemy stands at (6, 0, 120), off the centre line.
        gamemanager gm = Level.Play(() => enemy = Level.Enemy(new Vector3(6, 0, 120), 1000));
        Transform pause = gm.transform.Find("window_pause");
        Host.Run(0.6f);
        Level.Tap(gm.transform.Find("pause_button"));
        // Manual shooting is chosen through the pause window.
        Level.Tap(pause.Find("manual_shot"));
        Level.Tap(pause.Find("continue"));
        Vector2 fire = Level.Spot(GameObject.Find("GUI").transform.Find("fire"));
        Host.Touch(fire, TouchPhase.Stationary);
        Host.Run(0.5f);
        // Holding fire for 0.5 s with no autoaim target leaves health at 1000.
        Assert.Equal(1000, enemy.health);
        // The enemy body meeting the camera collider gives the autoaim target, after which 25
        // touches must draw blood.
        Host.Meet(enemy.transform.Find("body").collider, Camera.main.collider);
        for (int i = 0; i < 25; i++) Host.Touch(fire, TouchPhase.Stationary);
        Assert.True(enemy.health < 1000);
        GUITexture cross = GameObject.FindGameObjectWithTag("croos_hit").guiTexture;
        Assert.Equal(1, cross.color.a);
        // The crosshair alpha is 1 after hits; cross_hit_eff is added only now and must bring it
        // to 0 within 0.25 s.
        cross.gameObject.AddComponent<cross_hit_eff>();
        Host.Run(0.25f);
        Assert.Equal(0, cross.color.a);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void AnEmptyWeaponReloadsAndAnElectroGunShocksTheEnemy()
    {
        Canibal_II enemy = null;
        gamemanager gm = Level.Play(() => enemy = Level.Enemy(new Vector3(0, 0, 40), 100000));
        // Slot 0 gets 3 bullets before the run so it empties within a few frames.
        gm.weapon_equpe[0].GetComponent<weapon>().bullets = 3;
        Host.Run(0.55f);
        weapon gun = Camera.main.GetComponentInChildren<weapon>();
        bool emptied = false;
        // Up to 100 frames, stopping once the bullets have been seen at 0 and are back at 3;
        // emptied stays true once set.
        for (int i = 0; i < 100 && !(emptied && gun.bullets == 3); i++)
        {
            Host.Step(0.02f);
            emptied |= gun.bullets == 0;
        }
        Assert.True(emptied);
        Assert.Equal(3, gun.bullets);
        // One more frame before the label under the player is expected to show "3".
        Host.Step(0.02f);
        Assert.Equal("3", gm.player.transform.Find("bullets").GetComponent<TextMesh>().text);

        gm = Level.Play(() => enemy = Level.Enemy(new Vector3(0, 0, 40), 100000));
        // The player gets a lightning LineRenderer before electrogun is turned on.
        Level.Child(gm.player, "lightning", typeof(LineRenderer));
        weapon electro = gm.weapon_equpe[0].GetComponent<weapon>();
        electro.electrogun = true;
        Host.Run(1f);
        Assert.True(enemy.health < 100000);
        // A second of fire must hurt the enemy and leave index_anim at 6.
        Assert.Equal(6f, enemy.index_anim);
        Assert.Empty(Host.failures);

        // a flame thrower's burst under the infinite bullets perk uses none
        gm = Level.Play(() => PlayerPrefs.SetString("tupe_control", "manual"));
        Level.Child(gm.player, "flame", typeof(ParticleEmitter));
        weapon flamer = gm.weapon_equpe[0].GetComponent<weapon>();
        flamer.firegun = flamer.spec_sound = true;
        flamer.start_sound = flamer.stop_sound = new AudioClip("burst", 0.1f);
        gm.perks_inf_bulets = 1;
        Host.Run(0.6f);
        Transform gui = GameObject.Find("GUI").transform;
        Level.Tap(gui.Find("inf_bullets"));
        Host.Touch(Level.Spot(gui.Find("fire")), TouchPhase.Stationary);
        Host.Run(0.5f);
        // The held weapon under the camera must still have as many bullets as the slot-0 weapon
        // after the burst.
        Assert.Equal(flamer.bullets, Camera.main.GetComponentInChildren<weapon>().bullets);
        Assert.Empty(Host.failures);
    }

    // The flame thrower burns what its flame touches; the plasma gun leaves a skeleton.
    [Fact]
    public void FlameSetsTheEnemyOnFireAndPlasmaTurnsItToBones()
    {
        foreach (bool plazma in new[] { false, true })
        {
            Canibal_II enemy = null;
            gamemanager gm = Level.Play(() =>
            {
                enemy = Level.Enemy(new Vector3(0, 0, 40), 1000);
                enemy.fire_particles = Host.Prefab(() => Level.Child(null, "fire", typeof(ParticleEmitter)));
                // The skeleton prefab has one bone child with its renderer hidden; the parent, not
                // the bone, is returned as the prefab.
                enemy.skelet = Host.Prefab(() => Level.Child(Level.Child(null, "skeleton", typeof(ParticleEmitter), typeof(skeleton)), "bone", typeof(Rigidbody), typeof(Renderer), typeof(BoxCollider)).transform.parent.gameObject);
                enemy.skelet.transform.Find("bone").renderer.enabled = false;
                GameObject spawn = Level.Child(null, "spawn");
                spawn.tag = "spawm_point";
                spawn.transform.position = new Vector3(0, 0, 45);
            });
            Level.Child(gm.player, "flame", typeof(ParticleEmitter));
            weapon flamer = gm.weapon_equpe[0].GetComponent<weapon>();
            flamer.firegun = true;
            flamer.plazma = plazma;
            // A trigger BoxCollider on the weapon lets Host.Meet report the flame touching the
            // body with "Stay".
            flamer.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Host.Run(0.6f);
            // The collider is read from the held copy under the camera, not from the slot-0
            // weapon.
            Collider flame = Camera.main.GetComponentInChildren<weapon>().collider;
            Host.Meet(flame, enemy.transform.Find("body").collider, "Stay");
            Host.Run(4f);
            if (plazma)
            {
                GameObject bones = GameObject.Find("skeleton(Clone)");
                // enemy == null uses Unity's equality for destroyed objects, so it holds once the
                // plasma has removed the enemy.
                Assert.True(enemy == null && bones != null && gm.kills == 1);
                Host.Run(2f);
                // 2 s later the bones show and the emitter has stopped; 5.5 s after that the
                // skeleton is gone.
                Assert.True(bones.transform.Find("bone").renderer.enabled && !bones.particleEmitter.emit);
                Host.Run(5.5f);
                Assert.Null(GameObject.Find("skeleton(Clone)"));
            }
            else Assert.True(enemy.dead && gm.kills == 1);
            Assert.Empty(Host.failures);
        }
    }

    [Fact]
    public void AShotGasBalloonSpoutsFlameThatBurnsTheEnemiesItReaches()
    {
        Canibal_II enemy = null;
        fire_gas_balon balloon = null;
        gamemanager gm = Level.Play(() =>
        {
            PlayerPrefs.SetString("tupe_control", "manual");
            enemy = Level.Enemy(new Vector3(0, 0, 40), 100);
            enemy.fire_particles = Host.Prefab(() => Level.Child(null, "fire", typeof(ParticleEmitter)));
            Level.Child(null, "spawn").tag = "spawm_point";
            // The balloon hangs at (0, 2, 20), with a flame child carrying a ParticleEmitter and
            // Fire.
            balloon = Level.Child(null, "balloon", typeof(Rigidbody), typeof(BoxCollider), typeof(fire_gas_balon)).GetComponent<fire_gas_balon>();
            balloon.transform.position = new Vector3(0, 2, 20);
            Level.Child(balloon.gameObject, "flame", typeof(ParticleEmitter), typeof(Fire));
        });
        Host.Run(0.6f);
        Vector2 fire = Level.Spot(GameObject.Find("GUI").transform.Find("fire"));
        Host.Touch(fire, TouchPhase.Stationary);
        // No flame while the touch is held; the shot goes off when the touch ends after 0.25 s.
        Assert.False(balloon.flame.particleEmitter.emit);
        Host.Run(0.25f);
        Host.Touch(fire, TouchPhase.Ended);
        Assert.True(balloon.flame.particleEmitter.emit);
        // the flame comes out where the shot hit the balloon
        Assert.Equal(19.5f, balloon.flame.transform.position.z, 2);
        // The engine reports the flame's particles reaching the enemy's body.
        balloon.flame.SendMessage("OnParticleCollision", enemy.transform.Find("body").gameObject);
        Host.Run(0.3f);
        // 0.3 s of burning takes health from 100 to 40 and spawns a fire clone, and within 3.5 s
        // more the enemy is dead and counted as a kill.
        Assert.Equal(40, enemy.health);
        Assert.NotNull(GameObject.Find("fire(Clone)"));
        Host.Run(3.5f);
        Assert.True(enemy.dead);
        Assert.Equal(1, gm.kills);
        Assert.Empty(Host.failures);
    }
}
