using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void InManualControlAutoaimTurnsTheShotsOntoTheEnemyInTheCentre()
    {
        Canibal_II enemy = null;
        gamemanager gm = Level.Play(() => enemy = Level.Enemy(new Vector3(3, 0, 60), 1000));
        Transform pause = gm.transform.Find("window_pause");
        Host.Run(0.6f);
        Level.Tap(gm.transform.Find("pause_button"));
        Level.Tap(pause.Find("manual_shot"));
        Level.Tap(pause.Find("continue"));
        Vector2 fire = Level.Spot(GameObject.Find("GUI").transform.Find("fire"));
        Host.Touch(fire, TouchPhase.Stationary);
        Host.Run(0.5f);
        Assert.Equal(1000, enemy.health);
        Host.Meet(enemy.transform.Find("body").collider, Camera.main.collider);
        for (int i = 0; i < 25; i++) Host.Touch(fire, TouchPhase.Stationary);
        Assert.True(enemy.health < 1000);
        Assert.Empty(Host.failures);
    }
}
