/*
 * Drives the start-up speed check and the level menu through scripted frames and taps, then
 * asserts on textures, active children, loaded level names and stored prefs. SpeedCheck and Screen
 * build the objects the scripts look up by child name. Each test then advances frames with Host
 * and taps with Level. Both tests end by asserting Host.failures is empty, so any failure recorded
 * while frames ran fails the test.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static fpstest SpeedCheck()
    {
        fpstest check = null;
        Host.Reset("fpstest", "mainmenu_beta");
        Host.Scene(() =>
        {
            // fade, quit and yes start inactive with zero scale; the asserts later read their
            // activeSelf to tell which outcome the check chose.
            GameObject g = Level.Child(null, "fpstest", typeof(GUITexture));
            foreach (string name in new[] { "fade", "quit", "yes" })
            {
                GameObject b = Level.Child(g, name, typeof(GUITexture));
                b.transform.localScale = Vector3.zero;
                b.SetActive(false);
            }
            // check is assigned inside the lambda, so it is only non-null once Host.Scene has run
            // the builder.
            check = g.AddComponent<fpstest>();
            check.center = new float[50];
            check.not_support_texture = new Texture();
        });
        return check;
    }

    [Fact]
    public void TheSpeedCheckTurnsASlowDeviceAwayAndLetsAFastOneIn()
    {
        fpstest check = SpeedCheck();
        // The two passes differ only in the second argument to Host.Run, 0.05 here and 0.02 below.
        // This pass must end on not_support_texture with yes and quit shown and the level still
        // fpstest.
        Host.Run(5.5f, 0.05f);
        Assert.Same(check.not_support_texture, check.guiTexture.texture);
        Transform yes = check.transform.Find("yes");
        Assert.True(yes.gameObject.activeSelf && check.transform.Find("quit").gameObject.activeSelf);
        Assert.Equal("fpstest", Application.loadedLevelName);
        // Tapping yes is what loads mainmenu_beta here, and it also stores support as 1.
        Level.Tap(yes);
        Assert.Equal("mainmenu_beta", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("support"));

        // A fresh scene, so the second pass does not reuse the first pass's check object.
        check = SpeedCheck();
        Host.Run(5.5f, 0.02f);
        Assert.Null(check.guiTexture.texture);
        Assert.True(check.transform.Find("fade").gameObject.activeSelf);
        // After the fade is shown, a further 2.5 s run is needed before the menu level is loaded.
        Host.Run(2.5f, 0.02f);
        Assert.Equal("mainmenu_beta", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("support"));
        Assert.Empty(Host.failures);
    }

    static GameObject Screen(string tag, params string[] buttons)
    {
        // The screen object is tagged with its own name, and each button is a GUITexture child
        // with zero scale.
        GameObject g = Level.Child(null, tag);
        g.tag = tag;
        foreach (string name in buttons) Level.Child(g, name, typeof(GUITexture)).transform.localScale = Vector3.zero;
        return g;
    }

    [Fact]
    public void TheLevelMenuCyclesLevelsTwoToSevenAndPlaysTheChosenOne()
    {
        Host.Reset("fpstest", "mainmenu_beta", "level2", "level3", "level4", "level5", "level6", "level7");
        mainmenu menu = null;
        GameObject start = null, levels = null;
        Host.Scene(() =>
        {
            start = Screen("menu_splash", "enter", "splash_screen", "loading");
            levels = Screen("menu_levels", "level1", "arrow_right", "arrow_left", "play");
            menu = Level.Child(null, "menu", typeof(AudioSource)).AddComponent<mainmenu>();
            menu.levelTextures = new Texture[6];
            for (int i = 0; i < 6; i++) menu.levelTextures[i] = new Texture();
        });
        Transform level = levels.transform.Find("level1");
        // Enter needs a 4.5 s run before the levels screen has replaced the start screen.
        Level.Tap(start.transform.Find("enter"));
        Host.Run(4.5f);
        Assert.True(levels.activeSelf && !start.activeSelf);
        // The first Escape goes back to the "first" state and the start screen without quitting;
        // only the second Escape sets Application.quit.
        Host.Press(KeyCode.Escape);
        Assert.Equal("first", menu.menu_state);
        Assert.True(start.activeSelf && !levels.activeSelf);
        Assert.False(Application.quit);
        Host.Press(KeyCode.Escape);
        Assert.True(Application.quit);

        Level.Tap(start.transform.Find("enter"));
        Host.Run(4.5f);
        // Worked trace: the level shown starts at index 0. arrow_left wraps it to 5, two
        // arrow_right taps go 5 to 0 to 1, and play then loads level3, so index i stands for level
        // i+2.
        Level.Tap(levels.transform.Find("arrow_left"));
        Assert.Same(menu.levelTextures[5], level.guiTexture.texture);
        Level.Tap(levels.transform.Find("arrow_right"));
        Level.Tap(levels.transform.Find("arrow_right"));
        Assert.Same(menu.levelTextures[1], level.guiTexture.texture);
        Level.Tap(levels.transform.Find("play"));
        Host.Run(3f);
        Assert.Equal("level3", Application.loadedLevelName);
        Assert.Empty(Host.failures);
    }
}
