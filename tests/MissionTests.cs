/*
 * Builds levels with a mission manager and one active mission, then checks how each mission kind
 * is won or lost: a kill, a kill count, trigger points, waiting, repairs, a timer and a treasure
 * drop. Missions creates all six mission children under one root and activates only the chosen
 * one. Catch and Points add the mission's own objects, with Mission_Manager added to the root
 * last. Tests advance frames with Host.Run or Host.Step and report contacts with Host.Meet. They
 * read the outcome from gm.menu_state, the win and lose windows, or the Mission pref.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
    // The level's missions under their manager; only the one named is on. 
    static GameObject Missions(string on)
    {
        // All six children are created even when inactive, and Transform.Find still reaches
        // inactive children, so the helpers can look each one up by name.
        GameObject root = Level.Child(null, "missions", typeof(AudioSource));
        foreach (string name in new[] { "repair", "collect", "waiting", "going", "kills", "kill_some" })
            Level.Child(root, name).SetActive(name == on);
        // Only collect gets a nums text. The collect test reads it with GameObject.Find, which
        // finds only active objects, so it works there because collect is the active mission.
        Level.Child(root.transform.Find("collect").gameObject, "nums", typeof(GUIText));
        foreach (string waits in new[] { "waiting", "repair" })
        {
            // waiting and repair each get a bar and an empty bar, both starting inactive; the
            // waiting test checks that bar is not left shown after the player leaves.
            Level.Child(root.transform.Find(waits).gameObject, "bar", typeof(GUITexture)).SetActive(false);
            Level.Child(root.transform.Find(waits).gameObject, "bar_empty", typeof(GUITexture)).SetActive(false);
        }
        return root.transform.Find(on).gameObject;
    }

    // A level whose mission manager runs the catch mission: the runner must be killed before it escapes.
    static Canibal_II_fat Catch(out gamemanager gm)
    {
        Canibal_II_fat runner = null;
        // gm is an out parameter and C# lambdas cannot capture out parameters, so gm is assigned
        // from Level.Play's result while the runner leaves the lambda through the captured local.
        gm = Level.Play(() =>
        {
            GameObject mission = Missions("kill_some");
            Level.Child(mission, "bar", typeof(GUITexture));
            GameObject body = Level.Body(mission, "enemy_runer");
            // The runner starts 100 units along z; the escape test later moves it to 600 instead
            // of killing it.
            body.transform.position = new Vector3(0, 0, 100);
            runner = body.AddComponent<Canibal_II_fat>();
            runner.health = 100;
            runner.need_do_on_dead = true;
            runner.obj = mission;
            // One shared one-clip array serves as the die, headshot and hit sounds.
            runner.die_sounds = runner.headshoot_sounds = runner.hit_sounds = new[] { new AudioClip() };
            // hit_colliders holds the body collider whose enemy_colliders component the win test
            // damages.
            runner.hit_colliders = new[] { body.transform.Find("body").collider };
            mission.AddComponent<kill_some>();
            mission.transform.root.gameObject.AddComponent<Mission_Manager>();
        });
        return runner;
    }

    [Fact]
    public void KillingTheRunnerWinsTheCatchMission()
    {
        gamemanager gm;
        Canibal_II_fat runner = Catch(out gm);
        Host.Run(0.6f);
        enemy_colliders head = runner.transform.Find("body").GetComponent<enemy_colliders>();
        // head is set before the 100 damage is sent, and the test then expects exactly one
        // headshot.
        head.head = true;
        head.SendMessage("AddDemage", 100f);
        Host.Run(1.5f);
        Assert.Equal(1, gm.headshots);
        Assert.True(gm.transform.Find("window_win").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheRunnerEscapingLosesTheCatchMission()
    {
        gamemanager gm;
        Canibal_II_fat runner = Catch(out gm);
        Host.Run(0.6f);
        runner.transform.position = new Vector3(0, 0, 600);
        Host.Run(1.5f);
        Assert.True(gm.transform.Find("window_lose").gameObject.activeSelf);
        Assert.False(gm.transform.Find("window_win").gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void KillingEnoughEnemiesWinsTheKillsMissionAndPaysTheTally()
    {
        Canibal_II near = null, far = null;
        gamemanager gm = Level.Play(() =>
        {
            GameObject mission = Missions("kills");
            mission.tag = "killsmanager";
            Level.Child(mission, "nums", typeof(GUIText));
            // need_kills is 2 and exactly two enemies of health 10 are placed. Only the near one
            // has its body flagged as a head, so the test expects kills 2 but headshots 1.
            mission.AddComponent<kills_manager>().need_kills = 2;
            mission.transform.root.gameObject.AddComponent<Mission_Manager>();
            near = Level.Enemy(new Vector3(0, 0, 30), 10);
            near.transform.Find("body").GetComponent<enemy_colliders>().head = true;
            far = Level.Enemy(new Vector3(0, 0, 60), 10);
        });
        Host.Run(3f);
        Assert.True(near.dead && far.dead);
        Assert.Equal(2, gm.kills);
        Assert.Equal(1, gm.headshots);
        // The stored baks pref is expected to be the money earned in the level plus 10.
        Assert.Equal(10 + gm.money, PlayerPrefs.GetInt("baks"));
        Assert.True(gm.transform.Find("window_win").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.Empty(Host.failures);
    }

    // A mission whose objectives are trigger points the player walks into, in order.
    static gamemanager Points(string on, int count, System.Action<triggered> kind, out Collider[] points)
    {
        // made is a local because the lambda cannot capture the out parameter points; it is copied
        // to points only after Level.Play returns.
        Collider[] made = new Collider[count];
        gamemanager gm = Level.Play(() =>
        {
            GameObject mission = Missions(on);
            for (int i = 0; i < count; i++)
            {
                // Points are named after the mission plus their index, for example collect0 and
                // collect1, each with a Rigidbody and a SphereCollider made a trigger below.
                GameObject point = Level.Child(mission, on + i, typeof(Rigidbody), typeof(SphereCollider));
                made[i] = point.collider;
                made[i].isTrigger = true;
                triggered t = point.AddComponent<triggered>();
                t.objects = new GameObject[0];
                // kind runs after the defaults, so it can replace objects, as the repair test does
                // with its fan.
                kind(t);
            }
            mission.transform.root.gameObject.AddComponent<Mission_Manager>();
        });
        points = made;
        return gm;
    }

    [Fact]
    public void CollectingEveryItemOrReachingEveryPointWinsItsMission()
    {
        Collider[] items;
        gamemanager gm = Points("collect", 2, t => t.collect = true, out items);
        GUIText left = GameObject.Find("nums").guiText;
        // nums shows how many items remain: "2" at first and "1" after one item is met and a frame
        // is stepped.
        Assert.Equal("2", left.text);
        Host.Meet(items[0], gm.player.collider);
        Host.Step(0.02f);
        Assert.Equal("1", left.text);
        Host.Meet(items[1], gm.player.collider);
        Host.Run(1.1f);
        Assert.Equal("win", gm.menu_state);

        Collider[] way;
        gm = Points("going", 2, t => t.going = true, out way);
        // Going points appear one at a time: way[1] is inactive until way[0] is reached, and
        // reaching way[0] alone does not win.
        Assert.False(way[1].gameObject.activeSelf);
        Host.Meet(way[0], gm.player.collider);
        Host.Step(0.02f);
        Assert.True(way[1].gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.NotEqual("win", gm.menu_state);
        Host.Meet(way[1], gm.player.collider);
        Host.Run(1.1f);
        Assert.Equal("win", gm.menu_state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void WaitingInsideThePointFillsTheBarAndWinsAndLeavingEmptiesIt()
    {
        Collider[] point;
        gamemanager gm = Points("waiting", 1, t => t.wait = true, out point);
        Host.Meet(point[0], gm.player.collider);
        Host.Run(1.5f);
        // Enter, stay 1.5 s, leave with "Exit", then wait 2 s. The mission must not be won and bar
        // must not be active; the Find check also passes when no active bar exists.
        Host.Meet(point[0], gm.player.collider, "Exit");
        Host.Run(2f);
        Assert.False(GameObject.Find("bar") != null && GameObject.Find("bar").activeSelf);
        Assert.NotEqual("win", gm.menu_state);
        Host.Meet(point[0], gm.player.collider);
        // A full 6 s stay inside the point wins.
        Host.Run(6f);
        Assert.Equal("win", gm.menu_state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void RepairingEachMachineInTurnStartsItAndWinsTheRepairMission()
    {
        fan_doing[] fans = new fan_doing[2];
        int made = 0;
        Collider[] machines;
        gamemanager gm = Points("repair", 2, t =>
        {
            t.wait = t.need_ready = true;
            // Each repair point's objects is one fan, under a machine with a ParticleEmitter, with
            // light and rays children. kind runs in index order, so fans[i] belongs to
            // machines[i].
            GameObject fan = Level.Child(Level.Child(null, "machine", typeof(ParticleEmitter)), "fan", typeof(AudioSource));
            Level.Child(fan, "light");
            Level.Child(fan, "rays");
            fans[made] = fan.AddComponent<fan_doing>();
            fans[made++].fan_start_sound = new AudioClip();
            t.objects = new[] { fan };
        }, out machines);
        Assert.False(machines[1].gameObject.activeSelf);
        Host.Meet(machines[0], gm.player.collider);
        Host.Run(5f);
        // 5 s at the first machine must start fan 0 spinning and show the second machine, without
        // winning yet.
        Assert.True(fans[0].rotationSpeed.x > 0);
        Assert.True(machines[1].gameObject.activeSelf);
        Assert.NotEqual("win", gm.menu_state);
        Host.Meet(machines[1], gm.player.collider);
        Host.Run(6f);
        Assert.True(fans[1].rotationSpeed.x > 0);
        Assert.Equal("win", gm.menu_state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheMissionTimerCountsDownOnlyInPlayAndItsEndWinsTheMission()
    {
        GUIText clock = null, longer = null;
        gamemanager gm = Level.Play(() =>
        {
            GameObject mission = Missions("kills");
            mission.tag = "killsmanager";
            Level.Child(mission, "nums", typeof(GUIText));
            // need_kills is 5 and no enemies are placed, so the kill count cannot win; only the
            // end of the mission's timer can.
            mission.AddComponent<kills_manager>().need_kills = 5;
            GameObject timer = Level.Child(mission, "time_limit");
            clock = Level.Child(timer, "timer", typeof(GUIText)).guiText;
            timer.AddComponent<ff>().sec = 3;
            // A second time_limit object outside the mission, with min and sec both 1; its text is
            // checked only once, after the first run.
            GameObject other = Level.Child(null, "time_limit");
            longer = Level.Child(other, "timer", typeof(GUIText)).guiText;
            ff minute = other.AddComponent<ff>();
            minute.min = minute.sec = 1;
            mission.transform.root.gameObject.AddComponent<Mission_Manager>();
        });
        Host.Run(0.5f);
        Assert.Equal("0 : 2", clock.text);
        Assert.Equal("1 : 0", longer.text);
        // While paused, 2 s of frames leave the mission clock at "0 : 2"; after continue, 2 s
        // bring it to "0 : 0" and 1.1 s more give the win.
        Level.Tap(gm.transform.Find("pause_button"));
        Host.Run(2f);
        Assert.Equal("0 : 2", clock.text);
        Level.Tap(gm.transform.Find("window_pause/continue"));
        Host.Run(2f);
        Assert.Equal("0 : 0", clock.text);
        Host.Run(1.1f);
        Assert.Equal("win", gm.menu_state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheTreasureDropsGoldAroundItselfOrMoneyAroundTheLevel()
    {
        foreach (bool gold in new[] { true, false })
        {
            // Each pass resets, so the tag counts below see only this pass's objects.
            Host.Reset();
            Host.Scene(() =>
            {
                inst_gold drop = Level.Child(null, "treasure", typeof(inst_gold)).GetComponent<inst_gold>();
                drop.transform.position = new Vector3(100, 0, 0);
                drop.goldb = gold;
                // osn 3 and coins 2 match the three drops and two coins the asserts count.
                drop.osn = 3;
                drop.gold = Host.Prefab(() => Level.Child(null, "gold"));
                drop.money = Host.Prefab(() => Level.Child(null, "money"));
                // gold and money share the drop tag so one count covers whichever was made; the
                // name check tells which.
                drop.gold.tag = drop.money.tag = "drop";
                drop.coins = 2;
                drop.coin = Host.Prefab(() => Level.Child(null, "coin"));
                drop.coin.tag = "coin";
            });
            Host.Run(1f);
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("coin").Length);
            GameObject[] drops = GameObject.FindGameObjectsWithTag("drop");
            Assert.Equal(3, drops.Length);
            Vector3 centre = gold ? new Vector3(100, 0, 0) : Vector3.zero;
            foreach (GameObject d in drops)
            {
                Assert.Equal(gold ? "gold(Clone)" : "money(Clone)", d.name);
                // Gold drops must lie within 1.01 of the treasure at (100, 0, 0); money drops
                // within 10.1 of the world origin.
                Assert.InRange(Vector3.Distance(d.transform.position, centre), 0, gold ? 1.01f : 10.1f);
            }
        }
    }
}
