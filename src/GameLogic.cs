/*
 * Runs the wave loop. It spawns pooled enemies at random spawn points until the round's total is
 * reached, then waits for the scene count to reach zero. After that it pauses, upgrades enemies
 * through the pool and grows the next wave. Update calls ZombieSpawn only while roundStatus is
 * true, and EndOfRound clears that flag before yielding, so the coroutine starts once per round.
 * The live enemy count arrives only through UpdateZmInScNow, and zones are added for darkening
 * through AddZone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(ObjectsPool))]
public class GameLogic : MonoBehaviour
{
    [SerializeField] PlayerController player;
    [SerializeField] TriggerCanvas triggerCanvas;
    [SerializeField] ObjectsPool zombiePool;
    [SerializeField] int Rounds = 1;
    [SerializeField] int numOfEnemy = 10;
    [SerializeField] Enemy_bot zombie;
    [SerializeField] GameObject ParentForShops;
    [SerializeField] GameObject ParentForSpawnPoints;
    [SerializeField] GameObject[] PrefabsShops;
    [SerializeField] Transform[] masOfSpawnPoints;
    [SerializeField] Transform[] masForShops;
    [SerializeField] int zombieInSceneWas;
    [SerializeField] int zombieInSceneNow;

    [SerializeField] int zombieCountOnRoundAll = 10;
    [SerializeField] int zombieCountOnRoundInOneTime = 5;

    [SerializeField] GameObject turretShop;
    

    System.Random rand = new System.Random();
    int TurretRound = 5;
    bool roundStatus = true;

    [SerializeField] List<Zone> masOfOpenedZones;
    private void Start()
    {
        masOfOpenedZones.Capacity = 10;
        for (int i = 0; i < PrefabsShops.Length; i++)
        {
            // Each shop prefab goes to a random shop point. Points are drawn independently, so two
            // shops can land on the same point.
            int s = rand.Next(0, masForShops.Length);
            Instantiate(PrefabsShops[i], masForShops[s].position, masForShops[s].rotation, ParentForShops.transform);
        }
        zombie.player = player;
        zombiePool = GetComponent<ObjectsPool>();
        zombiePool.Initialize(zombie);
        for (int i = 0; i < masOfSpawnPoints.Length; i++)
        {
            masOfSpawnPoints[i].SetParent(ParentForSpawnPoints.transform);
        }
    }
    private void Update()
    {
        if(roundStatus)
        ZombieSpawn();
        

    }
    void ZombieSpawn()
    {

        if(zombieInSceneWas < zombieCountOnRoundAll)
        {
            
            // The loop ends when zombieInSceneNow reaches the limit or the round's total is spawned.
            // That field is written only by UpdateZmInScNow, so the loop depends on the count
            // being updated during GetObject.
            while (zombieInSceneNow < zombieCountOnRoundInOneTime && zombieInSceneWas < zombieCountOnRoundAll)
            {
                int spawnPoint = rand.Next(0, masOfSpawnPoints.Length);

                zombiePool.GetObject(masOfSpawnPoints[spawnPoint].position, masOfSpawnPoints[spawnPoint].rotation);
                zombieInSceneWas++;
            }
            
        }
        else
        {
            if (zombieInSceneNow == 0)
            {
                StartCoroutine(EndOfRound(7));

            }
        }
        

    }
    IEnumerator EndOfRound(int N)
    {
        UnsetDarkZones();
        roundStatus = false;
        triggerCanvas.someMessage("Конец РАУНДА!");
        zombiePool.SetSettings(2, 8, -0.1f, -0.1f, 0.2f, zombieCountOnRoundInOneTime);
        yield return new WaitForSeconds(N);
        Rounds++;
       
        zombieInSceneWas = 0;

        // r is 0 to 6, and the per-time limit then grows by 0 to r-1. For example, r = 4 turns
        // limits of 10 and 5 into 14 and somewhere from 5 to 8.
        int r = rand.Next(0, 7);

        zombieCountOnRoundAll += r;
        zombieCountOnRoundInOneTime += rand.Next(0, r);

        SetDarkZones();
        roundStatus = true;
        triggerCanvas.someMessage("Начало РАУНДА!");
        CheckRound();
    }
    void CheckRound()
    {
        // Rounds starts at 1 and rises after each pause, so this message shows at rounds 5, 10 and
        // so on.
        if (Rounds % TurretRound == 0)
        {
            triggerCanvas.someMessage("Турельный раунд!");
        }
    }
    void SetDarkZones()
    {
        if(masOfOpenedZones.Count > 4)
        {
            // With more than 4 zones, Count/2 random picks are made; for example, 6 zones give 3
            // picks. Picks may repeat, so fewer zones can end up dark.
            for(int i = 0; i < masOfOpenedZones.Count/2; i++)
            {
                
                int n = rand.Next(0, masOfOpenedZones.Count);
                masOfOpenedZones[n].SetDark();
                masOfOpenedZones[n].CloseGates();
            }
        }
        
    }
    void UnsetDarkZones()
    {
        // Uses the same more-than-4 threshold as SetDarkZones, so zones are relit only when they
        // could have been darkened.
        if (masOfOpenedZones.Count > 4)
        {
            foreach (Zone zone in masOfOpenedZones)
            {
                zone.UnsetDark();
                zone.OpenGates();
            }
        }
    }

    public void UpdateZmInScNow(int num)
    {
        zombieInSceneNow = num;
    }

    public void AddZone(Zone zone)
    {
        masOfOpenedZones.Add(zone);
    }
}
