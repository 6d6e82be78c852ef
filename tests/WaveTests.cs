/*
 * Checks zombies, their pools and the rounds: chasing, wind-up and bites, the clamps in
 * SetSettings, pool hand-outs and growth, the end and start of rounds, upgrades after a round,
 * shop spreading and zone lights. Several tests read or set the game logic's fields by name
 * through Scene.Get and Scene.Set. The shop test sets them before the first frame runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
    ObjectsPool Pool => Scene.Logic.GetComponent<ObjectsPool>();
    int LiveCount => (int)Scene.Get(Scene.Logic, "zombieInSceneNow");

    // Kills each zombie out until the round ends.
    static void EndRound()
    {
        // For at most 20 frames, each frame sets every active zombie's Hp to 0 until the round-end
        // message shows. The final assert fails the test if the message never shows.
        for (int i = 0; i < 20 && Shown("Message") != "Конец РАУНДА!"; i++)
        {
            Frames(1);
            foreach (Enemy_bot zombie in Zombies()) zombie.Hp = 0;
        }
        Assert.Equal("Конец РАУНДА!", Shown("Message"));
    }

    [Fact]
    public void ZombieChasesWindsUpAndAtZeroHpGoesBackToItsPool()
    {
        Frames(2);
        Enemy_bot zombie = Zombie(new Vector3(0, 1, 5));
        Frames(20);
        // Spawned at z 5, the zombie closes in past 4.5 within 20 frames. Sixty frames later its
        // agent speed is 0. Three are live: the first wave's two plus this one.
        Assert.True(zombie.transform.position.z < 4.5f);
        Frames(60);
        Assert.Equal(0, zombie.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        Assert.Equal(3, LiveCount);
        zombie.Hp = -10;
        Frames(1);
        Assert.False(zombie.gameObject.activeSelf);
        // Going back to the pool resets Hp to 100 and brings the live count down to 2.
        Assert.Equal(100, zombie.Hp);
        Assert.Equal(2, LiveCount);
    }

    [Fact]
    public void NoBiteWhenThePlayerLeftReachDuringTheWindUp()
    {
        Frames(2);
        Zombie(new Vector3(0, 1, 1.5f));
        Frames(5);
        // The player leaves five frames after the zombie appears, and no bite lands in the next 50
        // frames.
        Scene.Player.transform.position = new Vector3(-10, 1, -10);
        Frames(50);
        Assert.Equal("HP = 100", Shown("HP"));
    }

    [Fact]
    public void SetSettingsClampsSpeedAndTimings()
    {
        Frames(2);
        Enemy_bot zombie = Zombies()[0];
        // Values that are too large give the upper limits 5, 1 and 1.8. Values that are too small
        // give the lower limits 2, 0.2 and 0.2.
        zombie.SetSettings(0, 0, 5, 5, 5);
        Assert.Equal((5f, 1f, 1.8f), (zombie.speed, zombie.timeForAttack, zombie.timeAfterAttack));
        zombie.SetSettings(0, 0, -5, -5, -5);
        Assert.Equal((2f, 0.2f, 0.2f), (zombie.speed, zombie.timeForAttack, zombie.timeAfterAttack));
    }

    [Fact]
    public void PoolHandsOutInactiveCopiesAndTakesThemBack()
    {
        Frames(1);
        Assert.Equal(5, Pool.mas.Count);
        Assert.All(Pool.mas, z => Assert.Equal("Zombies(Clone)", z.transform.parent.gameObject.name));
        Objects.Object zombie = Pool.GetObject(new Vector3(3, 1, 3), Quaternion.identity);
        Assert.True(zombie.gameObject.activeSelf);
        Assert.Equal(3, zombie.transform.position.x);
        Assert.Equal(3, LiveCount);
        Pool.returnObject(zombie);
        Pool.gmLogic();
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(2, LiveCount);
    }

    [Fact]
    public void PoolGrowsByOneWhenAllCopiesAreBusy()
    {
        Frames(1);
        // The first wave already holds two copies. Four more make six, one over the five made, so
        // the pool adds just one.
        for (int i = 0; i < 4; i++) Pool.GetObject(Vector3.zero, Quaternion.identity);
        Assert.Equal(6, Pool.mas.Count);
        Assert.All(Pool.mas, z => Assert.True(z.gameObject.activeSelf));
    }

    [Fact]
    public void RoundEndsWhenAllAreDeadAndTheNextStartsSevenSecondsLater()
    {
        Frames(1);
        EndRound();
        // 340 frames after the round ends no zombie is active. Fifteen frames later the next round
        // has started with its message, Rounds is 2, and zombies are back.
        Frames(340);
        Assert.Empty(Zombies());
        Frames(15);
        Assert.Equal("Начало РАУНДА!", Shown("Message"));
        Assert.Equal(2, (int)Scene.Get(Scene.Logic, "Rounds"));
        Assert.NotEmpty(Zombies());
    }

    [Fact]
    public void ZombiesAreUpgradedAfterARound()
    {
        Frames(1);
        EndRound();
        Enemy_bot zombie = (Enemy_bot)Pool.mas[0];
        // Read from the first pooled copy: one round raises Hp from the 100 a returned zombie has
        // to 108.
        Assert.Equal((52, 108), (zombie.Damage, zombie.Hp));
        Assert.Equal(2.2f, zombie.speed, 4);
        Assert.Equal(0.7f, zombie.timeForAttack, 4);
        Assert.Equal(1.8f, zombie.timeAfterAttack, 4);
    }

    [Fact]
    public void EveryFifthRoundIsAnnouncedAsATurretRound()
    {
        Frames(1);
        // Setting Rounds to 4 makes the next round the fifth, which gets the turret-round message.
        Scene.Set(Scene.Logic, "Rounds", 4);
        EndRound();
        Frames(360);
        Assert.Equal("Турельный раунд!", Shown("Message"));
    }

    [Fact]
    public void ShopsAreSpreadOverTheShopPoints()
    {
        Transform point = new GameObject("OnlyPoint").transform;
        Scene.Set(Scene.Logic, "masForShops", new[] { point });
        // One point and four prefabs still give four shops under Shops.
        Scene.Set(Scene.Logic, "PrefabsShops", Enumerable.Repeat(Scene.ShopPrefab, 4).ToArray());
        Frames(1);
        Assert.Equal(4, GameObject.Find("Shops").transform.childCount);
    }

    [Fact]
    public void ZonesGoDarkBehindGatesAtRoundStartAndRelightAtRoundEnd()
    {
        Frames(1);
        GameObject Light(Zone z) => z.transform.GetChild(1).gameObject;
        GameObject Gate(Zone z) => z.transform.GetChild(0).gameObject;
        EndRound();
        Assert.All(Scene.Zones, z => Assert.True(Light(z).activeSelf && !Gate(z).activeSelf));
        Frames(360);
        Assert.Contains(Scene.Zones, z => !Light(z).activeSelf);
        // Once the next round starts, at least one zone is dark, and in each zone exactly one of
        // its light and its gate is active.
        Assert.All(Scene.Zones, z => Assert.NotEqual(Light(z).activeSelf, Gate(z).activeSelf));
        Zone dark = Scene.Zones.First(z => !Light(z).activeSelf);
        dark.OpenZone();
        Assert.True(Light(dark).activeSelf && !Gate(dark).activeSelf);
        dark.AddZoneToLogic();
        Assert.Equal(6, ((List<Zone>)Scene.Get(Scene.Logic, "masOfOpenedZones")).Count);
    }

    [Fact]
    public void AlternativePoolFillsFourListsAndGrowsThem()
    {
        var holder = new GameObject("Holder");
        holder.SetActive(false);
        var pool = new GameObject("AlternativePool").AddComponent<ObjectsPool_AlternativeVersion>();
        Scene.Set(pool, "parentObj", new GameObject("Container"));
        Scene.Set(pool, "SizeOfMas", 5);
        foreach (int i in new[] { 1, 2, 3, 4 })
        {
            var kind = new GameObject("Kind" + i);
            kind.transform.SetParent(holder.transform);
            // Kind 1 goes in MyObject and the others in MyObject2 to MyObject4. List i is sized i.
            Scene.Set(pool, i == 1 ? "MyObject" : "MyObject" + i, kind);
            Scene.Set(pool, "SizeOfMas" + i, i);
        }
        pool.Initialize();
        Assert.Equal(new[] { 1, 2, 3, 4 }, pool.mas.Take(4).Select(l => l.Count));
        Assert.All(pool.mas.Take(4).SelectMany(l => l), o => Assert.False(o.activeSelf));
        GameObject first = pool.GetObject(new Vector3(1, 2, 3), Quaternion.identity, 0);
        Assert.True(first.activeInHierarchy);
        Assert.Equal(2, first.transform.position.y);
        // The first list holds one copy, so a second request must give a new object and grow that
        // list to two.
        GameObject second = pool.GetObject(Vector3.zero, Quaternion.identity, 0);
        Assert.NotSame(first, second);
        Assert.Equal(2, pool.masOfProjectails1.Count);
    }
}
