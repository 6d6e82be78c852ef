/*
 * Holds a gun's ammunition and timing state, fires hitscan shots that pierce several enemies, and
 * reloads over time while reporting progress to the interface. Shoot checks fire rate, magazine
 * and reload flag, takes a projectile from the pool for the visual, and casts rays from the muzzle
 * toward the target. reloadCoroutine runs for reloadSpeed seconds and then refills the magazine
 * from the reserve. The muzzle is taken as the last child of this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunProperties : MonoBehaviour
{
    public LayerMask mask = 1 << 31;
    public int allAmmo;
    public int allAmmoNow;
    public int ammoInMag;
    public int ammoInMagNow;
    public int cost;
    public int damage;
    public int rateOfFire = 600;
    public int shootingMode;
    public float reloadSpeed;
    [SerializeField] Projectile project;
    float timeForShot;
    [HideInInspector] public float reloadTime;
    public bool reloadState;
    AudioSource audioSource;
    [HideInInspector] public Transform gunMussle;
    [HideInInspector] public ObjectsPool objPool;
    
    RaycastHit hitInfoShot;
    Coroutine reloadRoutine;

    void Start()
    {
        // Starting at the 2-second cap lets the first shot fire at once.
        timeForShot = 2.0f;
        reloadTime = reloadSpeed;
        audioSource = GetComponent<AudioSource>();

        if (objPool == null)
        {
            objPool = GetComponent<ObjectsPool>();
            objPool.Initialize(project);
        }

        
        gunMussle = transform.GetChild(transform.childCount - 1);
        print(gunMussle.position);
    }

    private void FixedUpdate()
    {
        // Counting stops at 2 seconds, which already exceeds the shot interval for any rate of
        // fire above 30 per minute.
        if(timeForShot < 2.0f)
        {
            timeForShot += Time.deltaTime;
        }
    }

    public void Shoot(Vector3 Target, ref int Score, ref bool hit)
    {
        // The shot interval is 60 / rateOfFire seconds; for example, 600 per minute gives 0.1 s.
        if (timeForShot >= 1f / (rateOfFire / 60f) && ammoInMagNow > 0 && !reloadState)
        {

                ammoInMagNow -= 1;
                timeForShot = 0.0f;
                bool isHit = false;


                int buffer = damage;

                float dist = 0;

                Vector3 originPoint = gunMussle.position;

        project = objPool.GetObject(gunMussle.position, gunMussle.rotation).GetComponent<Projectile>();

        // The aim is flattened to the muzzle height. Each cast reaches up to 200 units and starts
        // again just past the last enemy hit.
        while (Physics.Raycast(originPoint, new Vector3(Target.x, gunMussle.position.y, Target.z) - gunMussle.position,
                    out hitInfoShot, 200, mask, QueryTriggerInteraction.Ignore))
                {
                    isHit = true;
                    dist += hitInfoShot.distance;
                    if (hitInfoShot.collider.tag == "Enemy")
                    {

                        hitInfoShot.transform.gameObject.GetComponent<Enemy_bot>().Hp -= buffer;
                        print(hitInfoShot.transform.gameObject.GetComponent<Enemy_bot>().Hp);
                        Score += buffer;
                        // Each enemy pierced cuts damage by 25. For example, 60 deals 60, 35 and
                        // 10 to three enemies and then stops, and Score grows by the same amounts.
                        buffer -= 25;
                        hit = true;
                        originPoint = hitInfoShot.point + (new Vector3(Target.x, gunMussle.position.y, Target.z) - gunMussle.position).normalized * 0.01f;
                        if (buffer <= 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Any non-enemy collider ends the shot.
                        break;
                    }

                }

                if (isHit)
                {
                    
                    // The pooled projectile's setTime is derived from the total distance travelled
                    // up to the last hit.
                    project.setTime = dist / (100f * project.speed);
                }
            
        }
    }

    public void Reload(InterfaceUpdate interfaceUpdate)
    {
        // No new reload starts while one is running, when the magazine is full, or when the
        // reserve is empty.
        if (!reloadState && ammoInMagNow < ammoInMag && allAmmoNow > 0)
        {
            reloadRoutine = StartCoroutine(reloadCoroutine(interfaceUpdate));
        }

    }

    public void ReloadStop()
    {
        // Cancelling leaves ammunition unchanged and only clears the reload state and timer.
        if (reloadState == true)
        {
            if (reloadRoutine != null)
                StopCoroutine(reloadRoutine);
            reloadState = false;
            reloadTime = 0.0f;
        }
    }

    IEnumerator reloadCoroutine(InterfaceUpdate interfaceUpdate)
    {
        reloadState = true;
        reloadTime = 0.0f;
        while (reloadTime < reloadSpeed)
        {
            // Progress is pushed to the interface on every fixed step until reloadSpeed seconds
            // have passed.
            reloadTime += Time.deltaTime;
            interfaceUpdate.reloadTimeCondition(reloadTime);
            yield return new WaitForFixedUpdate();

        }

        // Missing rounds come out of the reserve. For example, a 30-round magazine holding 10 with
        // 50 in reserve leaves 30 in reserve and a full magazine; with 5 in reserve the shortfall
        // is 15, so the magazine holds 15 and the reserve is empty.
        allAmmoNow = allAmmoNow - (ammoInMag - ammoInMagNow);
        if (allAmmoNow < 0)
        {
            ammoInMagNow = ammoInMag - Mathf.Abs(allAmmoNow);
            allAmmoNow = 0;
        }
        else
        {
            ammoInMagNow = ammoInMag;
            
        }
        interfaceUpdate.ammoCondition(ammoInMagNow, ammoInMag, allAmmoNow);
        reloadState = false;
    }

    private void Tracer(Vector3 Target)
    {
        
        project = objPool.GetObject(gunMussle.position, gunMussle.rotation).GetComponent<Projectile>();
        project.Target = Target;
    }

    public void ChangeProjectile()
    {
        
    }
}
