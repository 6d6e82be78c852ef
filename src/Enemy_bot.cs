/*
 * Drives a pooled enemy that chases the player with a NavMeshAgent and attacks when close. When
 * its health reaches zero, it restores its stats and hands itself back to its pool. Update steers
 * every frame and checks health, and DistanceCheck starts at most one Attack coroutine at a time.
 * SetSettings lets the pool raise its stats between waves. The player field must be set before the
 * first Update, since it is read without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Object = Objects.Object;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(NavMeshAgent))]
public class Enemy_bot : Object
{
    private ObjectsPool myPapaPool;
    [SerializeField] public int Hp = 100;
    
    [SerializeField] public float timeForAttack = 0.8f;
    [SerializeField] public float timeAfterAttack = 2.0f;
    [SerializeField] public float attackDistance = 2f;
    [SerializeField] public int Damage = 50;
    [SerializeField] public float speed = 2.0f;
    
    /// <summary>
    /// Full health to restore on reuse. SetSettings refreshes it, so upgrades survive a return to
    /// the pool.
    /// </summary>
    private int Hp_store;
    [SerializeField] public float angularSpeed = 120.0f;
    [SerializeField] public float acceleration = 10;
    
    public PlayerController player;
    [NonSerialized] Rigidbody rb;
    /// <summary>
    /// Movement speed to restore after an attack has paused the agent by setting its speed to zero.
    /// </summary>
    [NonSerialized] float buffer;

    [NonSerialized] NavMeshAgent Agent;

    private LayerMask mask;
    private RaycastHit hitInfo;
    bool isAttacking = false;

    private void Start()
    {
        Hp_store = Hp;
        Agent = GetComponent<NavMeshAgent>();
        Agent.speed = speed;
        Agent.angularSpeed = angularSpeed;
        Agent.acceleration = acceleration;
        Agent.radius = 0.5f;
        buffer = speed;
    }

    private void Update()
    {
        Agent.destination = player.transform.position;
        if (Hp <= 0)
        {
            // Resetting health, speed and the attack flag here lets the same instance re-enter
            // play fresh when the pool hands it out again.
            Hp = Hp_store;
            Agent.speed = buffer;
            isAttacking = false;
            myPapaPool.gmLogic();
            myPapaPool.returnObject(this);
            
        }
        
        DistanceCheck();

    }
    void DistanceCheck()
    {
        if (Vector3.Distance(transform.position, player.transform.position) <= attackDistance)
        {
            // isAttacking stops a new coroutine from starting each frame while an attack is still
            // winding up or cooling down.
            if (!isAttacking)
                StartCoroutine(Attack());
        }
    }
    IEnumerator Attack()
    {
        isAttacking = true;
        Agent.speed = 0;
        yield return new WaitForSeconds(timeForAttack);
        print("Attack!");
        // Range is checked again after the wind-up with 0.8 units of slack, so a player who moves
        // away during timeForAttack takes no damage.
        if (Vector3.Distance(transform.position, player.transform.position) < attackDistance + 0.8f)
        {
            print("GetGamage");
            player.getDamage(Damage);
        }
        yield return new WaitForSeconds(timeAfterAttack);
        Agent.speed = buffer;
        isAttacking = false;
    }
    public override void Active(bool parametr)
    {
        transform.gameObject.SetActive(parametr);
        myPapaPool.gmLogic();

    }
    public override void SetPool(ObjectsPool Pool)
    {
        myPapaPool = Pool;
        transform.gameObject.SetActive(false);
    }
    public override void SetSettings(int damage, int hp, float TimeForAttack, float Speed, float TimeAfterAttack)
    {
        // Damage and Hp grow additively on every call, while speed and the attack timings are
        // clamped. For example, speed 2.0 plus 0.2 gives 2.2, and timeAfterAttack 2.0 minus 0.1
        // is clamped to 1.8.
        Damage +=damage;
        Hp +=hp;
        Hp_store = Hp;
        speed = Mathf.Clamp(speed + Speed, 2f, 5f);
        buffer = speed;
     


        timeForAttack = Mathf.Clamp(timeForAttack + TimeForAttack, 0.2f, 1f);
        timeAfterAttack = Mathf.Clamp(timeAfterAttack + TimeAfterAttack, 0.2f, 1.8f);
        

    }
 
}
