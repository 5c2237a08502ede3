/*
 * Two tests of enemy attacks on the player in a played level. An enemy placed 60 units away at
 * speed 30 must close to under 15 on x within 7 s and land exactly one hit for its strength. A
 * trigger rock at height 6 and distance 100 must move toward the player in 1.1 s, take 20 health
 * on contact and be destroyed.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AnEnemyChasesThePlayerAndHitsIt()
    {
        Canibal_II enemy = null;
        gamemanager gm = Level.Play(() => enemy = Level.Enemy(new Vector3(60, 0, 0), 100));
        enemy.GetComponent<NavMeshAgent>().speed = 30;
        enemy.GetComponent<Animator>().Play("Base Layer.hit1", 0);
        player_control player = gm.player.GetComponent<player_control>();
        Host.Run(7f);
        Assert.True(enemy.transform.position.x < 15);
        // Health equal to 100 minus the enemy's strength means exactly one hit landed in the 7 s,
        // with the player starting at 100.
        Assert.Equal(100 - enemy.strong, player.health);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void AThrownRockFliesAtThePlayerAndHurtsItOnceArmed()
    {
        Collider rock = null;
        gamemanager gm = Level.Play(() =>
        {
            GameObject r = Level.Child(null, "rock", typeof(SphereCollider));
            r.transform.position = new Vector3(0, 6, 100);
            r.AddComponent<rock_fly>();
            rock = r.collider;
            rock.isTrigger = true;
        });
        Host.Run(1.1f);
        Assert.True(rock.transform.position.z < 100);
        Host.Meet(rock, gm.player.collider);
        Host.Step(0.02f);
        // 80 means one hit of 20 against the same starting health of 100, and the rock is expected
        // to remove itself on that hit.
        Assert.Equal(80, gm.player.GetComponent<player_control>().health);
        Assert.Null(GameObject.Find("rock"));
        Assert.Empty(Host.failures);
    }
}
