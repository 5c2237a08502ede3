/*
 * Builds one GUI object for each correction script, steps the host at 960x640 and then at 480x320,
 * and checks the insets and font sizes each script produces and how each answers its message. The
 * finally block puts the screen back to 960x640.
 */
using UnityEngine;
using Xunit;

public class LayoutTests
{
    static T Gui<T>(string name) where T : Component
    {
        // Each object gets a GUITexture, a GUIText and the script under test, so any script finds
        // whichever component it drives.
        return Level.Child(null, name, typeof(GUITexture), typeof(GUIText), typeof(T)).GetComponent<T>();
    }

    [Fact]
    public void InsetsAndFontSizesFollowTheScreenAndTheirMessages()
    {
        Host.Reset();
        GUICorrection button = null, square = null, pinned = null;
        GUICorrection_for_bars bar = null;
        GUICorrection_sized label = null;
        GUICorrectionText text = null;
        Host.Scene(() =>
        {
            GameObject cam = Level.Child(null, "Main Camera", typeof(Camera));
            cam.tag = "MainCamera";
            button = Gui<GUICorrection>("button");
            button.xp = 1; button.yp = 2; button.xs = 3; button.ys = 4;
            square = Gui<GUICorrection>("square");
            square.xp = 5; square.yp = 5; square.xs = 2; square.ys = 2;
            // Here both sides follow the screen height: 0.2 of 640 is 128, and centring on
            // (480,320) puts the corner at (416,256).
            square.fixedsize = square.center = true;
            // kept where it was put, centred on that spot once and sized by the screen
            pinned = Gui<GUICorrection>("pinned");
            pinned.update_pos = false;
            pinned.center = true;
            pinned.xs = pinned.ys = 1;
            pinned.guiTexture.pixelInset = new Rect(200, 200, 96, 64);
            bar = Gui<GUICorrection_for_bars>("bar");
            bar.ys = 1;
            label = Gui<GUICorrection_sized>("headshot");
            label.WorldPosition = label.timer_need = true;
            label.xs = label.ys = 1;
            label.time_des = 0.5f;
            text = Gui<GUICorrectionText>("kills");
            text.ned_resize = true;
        });
        try
        {
            Host.Step(0.02f);
            // The four values read as tenths of the screen: 1, 2, 3 and 4 tenths of 960x640 give
            // (96,128,288,256), and at 480x320 the values halve to (48,64,144,128).
            Assert.Equal(new Rect(96, 128, 288, 256), button.guiTexture.pixelInset);
            Assert.Equal(new Rect(416, 256, 128, 128), square.guiTexture.pixelInset);
            Assert.Equal(160, text.guiText.fontSize);
            Screen.SetResolution(480, 320, true);
            Host.Step(0.02f);
            Assert.Equal(new Rect(48, 64, 144, 128), button.guiTexture.pixelInset);
            // The first step centred the 96x64 inset on (200,200), giving the corner (152,168).
            // The second step keeps that corner and only rescales the size to 48x32.
            Assert.Equal(new Rect(152, 168, 48, 32), pinned.guiTexture.pixelInset);

            bar.SendMessage("AddSize", 50f);
            Host.Step(0.02f);
            Assert.Equal(48 * 1.2f, bar.guiTexture.pixelInset.width, 3);
            bar.SendMessage("AddSize", 500f);
            Host.Step(0.02f);
            Assert.Equal(48 * 2.4f, bar.guiTexture.pixelInset.width, 3);

            label.SendMessage("NewSize", new Vector4(0, 0, 10, 2));
            Host.Step(0.02f);
            Assert.Equal(new Rect(-16, 0, 16, 16), label.guiTexture.pixelInset);

            text.SendMessage("Naezd");
            Host.Run(0.45f);
            Assert.Equal(0.5f, text.sizet, 3);
            Assert.Equal(1, text.guiText.color.a, 3);
            Assert.Equal(16, text.guiText.fontSize);
            // Five steps of 0.02 plus 0.45 seconds make 0.55, which is past the label's 0.5-second
            // timer.
            Assert.Null(GameObject.Find("headshot"));
        }
        finally { Screen.SetResolution(960, 640, true); }
        Assert.Empty(Host.failures);
    }
}
