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
            GameObject g = Level.Child(null, "fpstest", typeof(GUITexture));
            foreach (string name in new[] { "fade", "quit", "yes" })
            {
                GameObject b = Level.Child(g, name, typeof(GUITexture));
                b.transform.localScale = Vector3.zero;
                b.SetActive(false);
            }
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
        Host.Run(5.5f, 0.05f);
        Assert.Same(check.not_support_texture, check.guiTexture.texture);
        Transform yes = check.transform.Find("yes");
        Assert.True(yes.gameObject.activeSelf && check.transform.Find("quit").gameObject.activeSelf);
        Assert.Equal("fpstest", Application.loadedLevelName);
        Level.Tap(yes);
        Assert.Equal("mainmenu_beta", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("support"));

        check = SpeedCheck();
        Host.Run(5.5f, 0.02f);
        Assert.Null(check.guiTexture.texture);
        Assert.True(check.transform.Find("fade").gameObject.activeSelf);
        Host.Run(2.5f, 0.02f);
        Assert.Equal("mainmenu_beta", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("support"));
        Assert.Empty(Host.failures);
    }
}
