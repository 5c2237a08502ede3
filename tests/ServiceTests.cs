/*
 * Checks the game's use of the Google Play, ad, analytics and sharing singletons, whose state the
 * tests read directly. The arena test reaches its result window through a player death. The other
 * tests build the persistent services object with Services and move between levels with
 * Application.LoadLevel and one Host.Step each. Counters such as interstitialsShown and
 * leaderBoardsShown are read before acting, so the asserts check increases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void TheArenaResultSubmitsBetterScoresOnceConnectedShowsTheLeaderboardsAndSharesTheRecord()
    {
        gamemanager gm = Level.Play(() => { }, "arena");
        PlayerPrefs.SetInt("Arena_Kills", 5);
        gm.kills = 3;
        gm.headshots = 1;
        gm.player.SendMessage("AddDemage", 100);
        Host.Run(4f);
        // The share window, with kills, headshots and total texts, is built after the 4 s run.
        // ArenaGPS is added and gets one frame before the tap.
        GameObject window = Level.Child(gm.gameObject, "result_arena_share");
        Level.Children(window, typeof(GUIText), "kills", "headshots", "total");
        gm.gameObject.AddComponent<ArenaGPS>();
        Host.Step(0.02f);
        // Forced disconnected so that tapping GPS_button must connect it.
        GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
        GooglePlayManager play = SA_Singleton<GooglePlayManager>.instance;
        play.scores.Clear();
        // The achievement count may already exist, so its value before the tap is the baseline, or
        // 0 when absent.
        int shown = play.leaderBoardsShown, headshots = play.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_10_HEADSHOTS") ? play.achievements["YOUR_ACHIEVEMENT_ID_10_HEADSHOTS"] : 0;
        Transform result = gm.transform.Find("window_win_arena");
        Level.Tap(result.Find("GPS_button"));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        // Only the headshots and points boards are submitted. The kills board is absent, which
        // matches the stored Arena_Kills of 5 being above this run's 3.
        Assert.Equal(new[] { "leaderboard_arena_headshots", "leaderboard_arena_points" }, play.scores.Keys.OrderBy(k => k));
        // 25 points are both submitted and stored as Arena_Points.
        Assert.Equal(25, play.scores["leaderboard_arena_points"]);
        Assert.Equal(25, PlayerPrefs.GetInt("Arena_Points"));
        Assert.Equal(headshots + 1, play.achievements["YOUR_ACHIEVEMENT_ID_10_HEADSHOTS"]);
        Assert.Equal(shown + 1, play.leaderBoardsShown);

        Level.Tap(result.Find("share"));
        // The share window shows the stored best, "Kills 5", not this run's 3.
        Assert.Equal("Kills 5", window.transform.Find("kills").guiText.text);
        Assert.True(window.activeSelf);
        Host.Run(1.1f);
        // After 1.1 s the record is shared with a screen-wide image, no ReadPixels error is
        // logged, and the window is hidden again.
        Assert.Equal("Share My Record", AndroidSocialGate.caption);
        Assert.Equal(Screen.width, AndroidSocialGate.image.width);
        Assert.DoesNotContain(Debug.errors, e => e.StartsWith("ReadPixels"));
        Assert.False(window.activeSelf);
        Assert.Empty(Host.failures);
    }

    // The object the start-up scene keeps across levels with the ad and analytics scripts.
    static GameObject Services()
    {
        Host.Reset("load_menu", "MainMenuMap", "level2");
        GameObject services = null;
        Host.Scene(() =>
        {
            services = Level.Child(null, "services", typeof(AudioSource), typeof(adcontrol), typeof(unity_ads), typeof(analitics));
            // The rewarded-ad banner starts inactive.
            Level.Child(services, "unity_ads", typeof(GUITexture)).SetActive(false);
            Level.Flat(services);
        });
        return services;
    }

    [Fact]
    public void TheMapShowsAnInterstitialOnceOneIsLoadedAndTheRewardedAdGivesOneGoldOnce()
    {
        Transform banner = Services().transform.Find("unity_ads");
        AndroidAdMobController admob = SA_Singleton<AndroidAdMobController>.instance;
        int shown = admob.interstitialsShown;
        Application.LoadLevel("MainMenuMap");
        Host.Step(0.02f);
        // The first map load shows no interstitial but activates the banner; two taps give only 1
        // gold and hide it.
        Assert.Equal(shown, admob.interstitialsShown);
        Assert.True(banner.gameObject.activeSelf);
        Level.Tap(banner);
        Level.Tap(banner);
        Assert.Equal(1, PlayerPrefs.GetInt("gold"));
        Assert.False(banner.gameObject.activeSelf);
        Application.LoadLevel("level2");
        Host.Step(0.02f);
        Application.LoadLevel("MainMenuMap");
        Host.Step(0.02f);
        // After a trip to level2 and back, one interstitial has been shown and the banner stays
        // hidden.
        Assert.Equal(shown + 1, admob.interstitialsShown);
        Assert.False(banner.gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void AnalyticsReportsEventsUnderTheirCategoryAndEachLevelLoad()
    {
        GameObject services = Services();
        AndroidGoogleAnalytics analytics = SA_Singleton<AndroidGoogleAnalytics>.instance;
        Assert.True(analytics.tracking);
        services.SendMessage("SetCategory", "Main Menu");
        services.SendMessage("SendEventMy", "Button Open Shoop");
        // Events are sent as category/Action/event, and a level load uses LevelLoaded as the
        // category with the level name as the event.
        Assert.Equal("Main Menu/Action/Button Open Shoop", analytics.sent.Last());
        Application.LoadLevel("level2");
        Host.Step(0.02f);
        Assert.Equal("LevelLoaded/Action/level2", analytics.sent.Last());
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void ThePlusOneButtonGivesFiveGoldOnce()
    {
        Host.Reset();
        Host.Scene(() => Level.Child(null, "plus", typeof(Gpluse)));
        Host.Step(0.02f);
        AN_PlusButton button = AN_PlusButton.buttons.Last();
        button.Click();
        // The second click adds nothing: gold stays 5 and the last message is the reward text.
        button.Click();
        Assert.Equal(5, PlayerPrefs.GetInt("gold"));
        Assert.Equal("Congratulations: You earn 5 G", AndroidMessage.shown.Last());
        Assert.Empty(Host.failures);
    }
}
