/*
 * Checks enemy_instantiater: where it places enemies, how it refills them, how pausing stops it
 * and how arena waves change its settings. Point makes tagged spawn points. Spawner adds a point
 * hidden behind a wall and a five-element prefab array that holds one shared enemy prefab. Tests
 * count spawned enemies by their enemy_man tag after running frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests
{
    static GameObject Point(string name, Vector3 position)
    {
        GameObject point = Level.Child(null, name);
        // Every spawn point carries the spawm_point tag.
        point.tag = "spawm_point";
        point.transform.position = position;
        return point;
    }

    // A spawner with one spawn point hidden from the player behind a wall.
    static enemy_instantiater Spawner()
    {
        Point("hidden", new Vector3(100, 0, 0));
        // The wall at x 50 stands between the origin and the hidden point at x 100.
        Level.Child(null, "wall", typeof(BoxCollider)).transform.position = new Vector3(50, 0, 0);
        GameObject spawner = Level.Child(null, "instantiater");
        spawner.tag = "instantiater";
        enemy_instantiater inst = spawner.AddComponent<enemy_instantiater>();
        GameObject enemy = Host.Prefab(() => Level.Enemy(Vector3.zero, 100).gameObject);
        // All five elements reference one prefab, so renaming element 0 in the arena test renames
        // every element.
        inst.enemy_prefab = Enumerable.Repeat(enemy, 5).ToArray();
        return inst;
    }

    [Fact]
    public void EnemiesSpawnOnlyWhereThePlayerCannotSeeAndStopOnPause()
    {
        gamemanager gm = Level.Play(() =>
        {
            Point("open", new Vector3(0, 0, 50));
            enemy_instantiater inst = Spawner();
            inst.enemy_count = 3;
            inst.EnemyHealth = 150;
        });
        Host.Run(0.9f);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("enemy_man"));
        // The open point at z 50 is never used: every enemy spawned early stands at x 100.
        Assert.All(GameObject.FindGameObjectsWithTag("enemy_man"), e => Assert.Equal(100, e.transform.position.x));
        Host.Run(4f);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_man");
        Assert.Equal(3, enemies.Length);
        Assert.All(enemies, e => Assert.Equal(150, e.GetComponent<Canibal_II>().health));
        // While paused, a destroyed enemy is not replaced in 3 s; after play resumes, 2 s bring
        // the count back to 3.
        gm.Set_Pause();
        Object.Destroy(enemies[0]);
        Host.Run(3f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy_man").Length);
        gm.Set_Play();
        Host.Run(2f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy_man").Length);
        Assert.Empty(Host.failures);

        // a spawn point farther than the look reaches is out of the player's sight too
        Level.Play(() =>
        {
            Spawner().enemy_count = 1;
            // The only point is moved to z 2000, with no wall in the way, and one enemy still
            // appears there.
            GameObject.Find("hidden").transform.position = new Vector3(0, 0, 2000);
        });
        Host.Run(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy_man"));
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void ArenaWavesRaiseHealthSpeedAndCountWhileABowlManKeepsItsOwn()
    {
        enemy_instantiater inst = null;
        Level.Play(() =>
        {
            inst = Spawner();
            inst.enemy_prefab[0].name = "enemy_with_bowl";
        }, "arena");
        Host.Run(1f);
        // The arena starts at 4 enemies and health 100. After 400 s in 0.5 s steps the settings
        // reach 5 enemies, health 270 and speed 40.
        Assert.Equal(4, inst.enemy_count);
        Assert.Equal(100, inst.EnemyHealth);
        Host.Run(400f, 0.5f);
        Assert.Equal(5, inst.enemy_count);
        Assert.Equal(270, inst.EnemyHealth);
        Assert.Equal(40, inst.EnemySpeed);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_man");
        Assert.Equal(5, enemies.Length);
        // a bowl man keeps its own health and speed
        Assert.All(enemies, e => Assert.Equal(100, e.GetComponent<Canibal_II>().health));
        Assert.Empty(Host.failures);
    }
}
