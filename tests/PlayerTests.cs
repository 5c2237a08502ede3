using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void ThePlayerShootsAnEnemyAndDiesIntoTheLoseWindow()
    {
        Host.Reset("load_menu", "MainMenuMap", "level2");
        gamemanager gm = null;
        player_control player = null;
        Canibal_II enemy = null;
        Host.Scene(() => gm = Level.Manager());
        gm.weapon_equpe[0] = Level.Weapon(10);
        Host.onLoadLevel = name =>
        {
            player = Level.Player();
            enemy = Level.Enemy(new Vector3(0, 0, 40), 1000);
        };
        Application.LoadLevel("level2");
        Host.Run(1.5f);
        Assert.True(enemy.health < 1000);
        player.SendMessage("AddDemage", 100);
        Host.Run(1.5f);
        Assert.True(gm.transform.Find("window_lose").gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }
}
