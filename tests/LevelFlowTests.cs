/*
 * Plays a level through the menu and drives the in-game windows by tapping their buttons. It
 * covers help and the pause settings, the reanimate and buy-a-defibrillator loop, and deaths in a
 * normal level and in the arena. Each test starts with Level.Play, checks window states, manager
 * fields and PlayerPrefs, and ends by checking that Host recorded no failures.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests
{
    [Fact]
    public void HelpClosesAndThePauseWindowSetsSensitivityControlAndAutoaim()
    {
        gamemanager gm = Level.Play(() => { }, help: true);
        Transform pause = gm.transform.Find("window_pause");
        Assert.True(gm.transform.Find("window_help").gameObject.activeSelf);
        // With help on, the help window is open when the level starts, and its next button closes
        // it.
        Level.Tap(gm.transform.Find("window_help/next_help_button"));
        Assert.False(gm.transform.Find("window_help").gameObject.activeSelf);
        Level.Tap(gm.transform.Find("pause_button"));
        Assert.True(pause.gameObject.activeSelf);
        Level.Tap(pause.Find("max"));
        Level.Tap(pause.Find("max"));
        // Two taps on max leave 0.7, which secvensety shows as 7, the value times ten.
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("sec"), 3);
        Assert.Equal("7", pause.Find("secvensety").guiText.text);
        // Twelve taps on min bring the value to 0.1.
        for (int i = 0; i < 12; i++) Level.Tap(pause.Find("min"));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("sec"), 3);
        Level.Tap(pause.Find("manual_shot"));
        Assert.Equal("manual", PlayerPrefs.GetString("tupe_control"));
        Level.Tap(pause.Find("autoaim"));
        // Tapping autoaim turns it from on to off, which is stored as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("autoaim"));
        Level.Tap(pause.Find("continue"));
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal("game", gm.menu_state);
        // Pausing the application reopens the pause window and sets menu_state back to "pause".
        gm.OnApplicationPause(true);
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal("pause", gm.menu_state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void ReanimateTakesADefibrillatorOrOffersToBuyOne()
    {
        gamemanager gm = Level.Play(() => { });
        Transform lose = gm.transform.Find("window_lose"), buy = gm.transform.Find("window_buy_defibrillator");
        player_control player = gm.player.GetComponent<player_control>();
        player.AddDemage(100);
        // The lose window opens only after a delay, and 1.5 seconds is enough for it.
        Host.Run(1.5f);
        Level.Tap(lose.Find("reanimate"));
        // With no defibrillator, reanimate opens the buy window, and no_thanks goes back to the
        // lose window.
        Assert.True(buy.gameObject.activeSelf);
        Level.Tap(buy.Find("no_thanks"));
        Assert.True(lose.gameObject.activeSelf);
        PlayerPrefs.SetInt("gold", 50);
        Level.Tap(lose.Find("reanimate"));
        Level.Tap(buy.Find("buy"));
        Assert.True(lose.gameObject.activeSelf);
        // With 50 gold, buying costs 5 and returns to the lose window. The next reanimate spends
        // the bought defibrillator, so perc1 drops to 0 and the player is back at 100 health.
        Assert.Equal(45, PlayerPrefs.GetInt("gold"));
        Level.Tap(lose.Find("reanimate"));
        Assert.False(lose.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("perc1"));
        Assert.Equal(100, player.health);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void AfterATrapDeathTheNextDeathOffersReanimateAgain()
    {
        gamemanager gm = Level.Play(() => { });
        Transform reanimate = gm.transform.Find("window_lose/reanimate");
        // A Dead message sent straight to the player ends the run with the reanimate button
        // hidden. After a replay, a death from AddDemage shows the button again.
        gm.player.SendMessage("Dead");
        Host.Run(1.5f);
        Assert.False(reanimate.gameObject.activeSelf);
        Level.Tap(gm.transform.Find("window_lose/replay"));
        Host.Run(0.2f);
        gm.player.SendMessage("AddDemage", 100);
        Host.Run(1.5f);
        Assert.True(reanimate.gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void DeathInTheArenaCountsUpTheArenaResult()
    {
        gamemanager gm = Level.Play(() => { }, "arena");
        gm.kills = 3;
        gm.headshots = 1;
        gm.player.SendMessage("AddDemage", 100);
        // Four seconds cover the death delay and the counting up of the arena result, which shows
        // in place of the lose window.
        Host.Run(4f);
        Transform result = gm.transform.Find("window_win_arena");
        Assert.True(result.gameObject.activeSelf);
        Assert.False(gm.transform.Find("window_lose").gameObject.activeSelf);
        Assert.EndsWith(" 3", result.Find("kills").guiText.text);
        // Three kills and one headshot come to an arena total of 25.
        Assert.EndsWith(" 25", result.Find("arena_total").guiText.text);
        Assert.Empty(Host.failures);
    }
}
