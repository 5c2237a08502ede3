/*
 * Checks the player's fighting, pickups and perks in full levels built by Level.Play. Tests fire
 * with touches, tap GUI buttons, report contacts with Host.Meet and damage objects through
 * SendMessage("AddDemage"). The results are read from enemy health and dead flags, gm counters,
 * prefs and which objects remain. Every test ends by asserting Host.failures is empty.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void ThePlayerShootsAnEnemyAndDiesIntoTheLoseWindow()
    {
        Canibal_II enemy = null;
        // One enemy 40 units ahead with 1000 health, enough to survive the 1.5 s of shooting.
        gamemanager gm = Level.Play(() => enemy = Level.Enemy(new Vector3(0, 0, 40), 1000));
        Host.Run(1.5f);
        Assert.True(enemy.health < 1000);
        // 100 damage to the player, then 1.5 s, must open the lose window.
        gm.player.SendMessage("AddDemage", 100);
        Host.Run(1.5f);
        Assert.True(gm.transform.Find("window_lose").gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void ThePlayerPicksUpMoneyAndWeapons()
    {
        Collider cash = null, gun = null;
        gamemanager gm = Level.Play(() =>
        {
            cash = Level.Child(Level.Child(null, "money", typeof(Rigidbody)), "coin", typeof(SphereCollider), typeof(money)).collider;
            gun = Level.Child(Level.Child(null, "pickup", typeof(Rigidbody)), "gun", typeof(SphereCollider), typeof(pickup_weapon)).collider;
        });
        // Both are set to triggers only after Level.Play, once the lambda has assigned the
        // collider references.
        cash.isTrigger = gun.isTrigger = true;
        Host.Meet(cash, gm.player.collider);
        Host.Meet(gun, gm.player.collider);
        Host.Step(0.02f);
        // Money must land between 5 and 99, and the money and pickup roots themselves must be
        // gone, not only their children.
        Assert.InRange(gm.money, 5, 99);
        Assert.Null(GameObject.Find("money"));
        Assert.Null(GameObject.Find("pickup"));
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheKillAllPerkKillsEveryEnemyAtOnceForADoubleKill()
    {
        Canibal_II left = null, right = null;
        gamemanager gm = Level.Play(() =>
        {
            left = Level.Enemy(new Vector3(-60, 0, 0), 100);
            right = Level.Enemy(new Vector3(60, 0, 0), 100);
        });
        // The perk count and the perc2 pref are both set to 1 before the 0.6 s run, after which
        // the kill_all button is expected to be active.
        gm.perks_kill_all = 1;
        PlayerPrefs.SetInt("perc2", 1);
        Host.Run(0.6f);
        Transform perk = GameObject.Find("GUI").transform.Find("kill_all");
        Assert.True(perk.gameObject.activeSelf);
        Level.Tap(perk);
        Host.Run(0.1f);
        Assert.True(left.dead && right.dead);
        Assert.Equal(2, gm.kills);
        Assert.NotNull(GameObject.Find("double kill(Clone)"));
        // Using the perk drops perc2 to 0 and hides its button.
        Assert.Equal(0, PlayerPrefs.GetInt("perc2"));
        Assert.False(perk.gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void AWeaponSwitchedInHasTheUsedPerkAndTheAutoaimTarget()
    {
        Canibal_II enemy = null;
        gamemanager gm = Level.Play(() =>
        {
            PlayerPrefs.SetString("tupe_control", "manual");
            enemy = Level.Enemy(new Vector3(0, -5, 40), 1000);
            // Inside the builder gm has not been returned yet, so the manager is found by tag to
            // fill weapon slot 1.
            GameObject.FindGameObjectWithTag("manager").GetComponent<gamemanager>().weapon_equpe[1] = Level.Weapon(10);
        });
        gm.perks_max_demage = 1;
        Host.Run(0.6f);
        Transform gui = GameObject.Find("GUI").transform;
        // The camera's collider meeting the enemy body is what gives the autoaim target.
        Host.Meet(Camera.main.collider, enemy.transform.Find("body").collider);
        Host.Step(0.02f);
        // The perk is used before the weapon switch, so a kill within 0.2 s shows the switched-in
        // weapon carries both the perk and the target.
        Level.Tap(gui.Find("max_demage"));
        Level.Tap(gui.Find("change_weapon"));
        Host.Touch(Level.Spot(gui.Find("fire")), TouchPhase.Stationary);
        Host.Run(0.2f);
        Assert.True(enemy.dead);
        Assert.Empty(Host.failures);
    }
}
