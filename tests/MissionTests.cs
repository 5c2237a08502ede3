using UnityEngine;
using Xunit;

public class MissionTests
{
    // A level whose mission manager runs the catch mission: the runner must be killed before it escapes.
    static Canibal_II_fat Catch(out gamemanager gm)
    {
        Canibal_II_fat runner = null;
        gm = Level.Play(() =>
        {
            GameObject root = Level.Child(null, "missions", typeof(AudioSource));
            foreach (string name in new[] { "repair", "collect", "waiting", "going", "kills" })
                Level.Child(root, name).SetActive(false);
            Level.Child(root.transform.Find("collect").gameObject, "nums", typeof(GUIText));
            GameObject mission = Level.Child(root, "kill_some");
            Level.Child(mission, "bar", typeof(GUITexture));
            GameObject body = Level.Body(mission, "enemy_runer");
            body.transform.position = new Vector3(0, 0, 100);
            runner = body.AddComponent<Canibal_II_fat>();
            runner.health = 100;
            runner.need_do_on_dead = true;
            runner.obj = mission;
            runner.die_sounds = runner.headshoot_sounds = runner.hit_sounds = new[] { new AudioClip() };
            runner.hit_colliders = new[] { body.transform.Find("body").collider };
            mission.AddComponent<kill_some>();
            root.AddComponent<Mission_Manager>();
        });
        return runner;
    }

    [Fact]
    public void KillingTheRunnerWinsTheCatchMission()
    {
        gamemanager gm;
        Canibal_II_fat runner = Catch(out gm);
        Host.Run(0.6f);
        runner.SendMessage("AddDemageRoot", 100);
        Host.Run(1.5f);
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
}
