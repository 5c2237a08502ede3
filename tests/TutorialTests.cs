/*
 * Walks the tutorial from its first help texture to the map. Continue taps advance the help
 * texture and reveal the door arrow. Reaching the arrows opens the door and raises the target, and
 * reaching the end trigger stores Tuorial and loads the map. Trigger builds each trigger box with
 * its audio clip, and Host.Meet reports the player entering it.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static GameObject Trigger(string name, AudioClip clip)
    {
        GameObject g = Level.Child(null, name, typeof(BoxCollider), typeof(AudioSource));
        // Each trigger is a BoxCollider made a trigger, plus an AudioSource holding the given
        // clip.
        g.collider.isTrigger = true;
        g.audio.clip = clip;
        return g;
    }

    [Fact]
    public void TheTutorialStepsOnByContinueAndByReachingItsArrowsAndEndsInTheMap()
    {
        tutorial tut = null;
        arrow_tutorial door = null, ready = null;
        tutor_end end = null;
        target aim = null;
        AudioClip clip = new AudioClip("clip", 0.5f);
        gamemanager gm = Level.Play(() =>
        {
            GameObject t = Level.Child(null, "tutorial", typeof(AudioSource));
            Level.Children(t, typeof(GUITexture), "continue");
            Level.Child(t, "help", typeof(GUITexture), typeof(GUICorrection));
            GameObject w = Level.Child(t, "sensitivity", typeof(GUITexture));
            Level.Children(w, typeof(GUITexture), "min", "max");
            Level.Children(w, typeof(GUIText), "secvensety");
            Level.Children(Level.Child(t, "autoshot"), typeof(GUITexture), "auto_shot", "manual_shot");
            Level.Flat(t);
            // Every tutorial child starts inactive.
            foreach (Transform c in t.transform) c.gameObject.SetActive(false);
            tut = t.AddComponent<tutorial>();
            tut.tutor_textures = new Texture[14];
            for (int i = 0; i < 14; i++) tut.tutor_textures[i] = new Texture();
            tut.targets = Level.Child(null, "targets", typeof(tutorial_targets));
            aim = Level.Child(Level.Child(tut.targets, "stand"), "target", typeof(AudioSource), typeof(target)).GetComponent<target>();
            // The target starts down; reaching the ready arrow is expected to raise it.
            aim.down = true;
            door = Trigger("arrow", clip).AddComponent<arrow_tutorial>();
            door.door = Level.Child(null, "door").transform;
            door.dust = Level.Child(null, "dust");
            door.dust.SetActive(false);
            ready = Trigger("arrow2", clip).AddComponent<arrow_tutorial>();
            ready.only_ready = true;
            door.tutorial = ready.tutorial = t;
            tut.arrow = door.transform;
            tut.arrow2 = ready.transform;
            // Both arrows start inactive; the door arrow must be active once help reaches texture
            // 5.
            door.gameObject.SetActive(false);
            ready.gameObject.SetActive(false);
            end = Trigger("end", clip).AddComponent<tutor_end>();
            end.tut = t;
            end.guiTextur = Level.Child(null, "end_screen", typeof(GUITexture)).guiTexture;
            end.loading_texture = new Texture();
        }, "tutorial");
        Transform help = tut.transform.Find("help"), next = tut.transform.Find("continue");
        Collider player = gm.player.collider;
        Host.Run(3.1f);
        Assert.Same(tut.tutor_textures[0], help.guiTexture.texture);
        Level.Tap(next);
        Level.Tap(next);
        // After 3.1 s help shows texture 0; two continue taps and a frame bring it to texture 3.
        Host.Step(0.02f);
        Assert.Same(tut.tutor_textures[3], help.guiTexture.texture);
        Level.Tap(tut.transform.Find("sensitivity/max"));
        // Tapping max stores a sensitivity of 0.6 and shows "6".
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("sec"), 3);
        Assert.Equal("6", tut.transform.Find("sensitivity/secvensety").guiText.text);
        Level.Tap(next);
        Level.Tap(next);
        Level.Tap(next);
        Assert.Same(tut.tutor_textures[5], help.guiTexture.texture);
        Assert.True(door.gameObject.activeSelf);

        Host.Meet(player, door.collider);
        Host.Run(2.5f);
        // Within 2.5 s of entering the door arrow, the door's forward must point straight up or
        // down (|y| about 1), the dust must show and the arrow must hide.
        Assert.Equal(1, Mathf.Abs(door.door.forward.y), 2);
        Assert.True(door.dust.activeSelf);
        Assert.False(door.gameObject.activeSelf);
        // The test turns on the ready arrow itself before meeting it.
        ready.gameObject.SetActive(true);
        Host.Meet(player, ready.collider);
        Host.Step(0.02f);
        Assert.Same(tut.tutor_textures[6], help.guiTexture.texture);
        Assert.False(aim.down);

        Host.Meet(player, end.collider);
        Host.Run(1.2f);
        // 1.2 s after reaching the end, Tuorial is 1 and the map is loaded.
        Assert.Equal(1, PlayerPrefs.GetInt("Tuorial"));
        Assert.Equal("MainMenuMap", Application.loadedLevelName);
        Assert.Empty(Host.failures);
    }
}
