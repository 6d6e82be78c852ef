/*
 * Drives the player. FixedUpdate forwards movement, aim rotation, ray-zone tracking and camera
 * follow to PlayerMotor and RayZoneProperties. Update handles firing, reloading and weapon
 * switching. All of these are skipped while isBlocked is true. Interaction is always polled: a
 * trigger tagged "Interactive" stores its collider, and pressing E there stops the player and sets
 * isBlocked from that object's Action result. Start spawns only the second weapon. gunProperties
 * points at the active one of gunProp1 or gunProp2, and every fire, reload and switch goes through
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMotor))]
public class PlayerController : MonoBehaviour
{
    private float X_pos;                           //Сохраняем прошлую позицию
    private float Y_pos;
    private float Z_pos;

    [SerializeField]
    private int HP = 100;
    public int Score = 0;

    private bool hit = false;
    [HideInInspector]
    public GameObject FirstGun;
    [HideInInspector]
    public int ActiveGunNum = 2;
    [HideInInspector]
    public GameObject SecondGun;
    [HideInInspector]
    public GameObject Melee;
    public InterfaceUpdate interfaceUpdate;
    public TriggerCanvas triggerCanvas;
    [HideInInspector]
    public bool isBlocked = false;
    public GameObject FirstWeaponPrefab;
    public GameObject SecondWeaponPrefab;
    public GameObject RayZone;          //магия

    public GameObject WeaponSpawnPoint;
    private Collider triggerCollider;
    private PlayerMotor playerMotor;
    private RayZoneProperties rayZoneProperties;

    [HideInInspector]
    public GunProperties gunProperties;
    [HideInInspector]
    public GunProperties gunProp1;
    [HideInInspector]
    public GunProperties gunProp2;

    public Texture2D cursorTexture;
    private void Awake()
    {
    }

    void Start()
    {
        playerMotor = GetComponent<PlayerMotor>();
        rayZoneProperties = RayZone.GetComponent<RayZoneProperties>();

        SecondGun = GameObject.Instantiate(SecondWeaponPrefab, WeaponSpawnPoint.transform.position, this.transform.rotation, this.transform);


        gunProp2 = SecondGun.GetComponent<GunProperties>();

        gunProperties = gunProp2;

        // gunProperties must already be set for this call, hence the order after gunProp2 is
        // assigned.
        interfaceUpdate.AllFunctionsAtWork(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow, gunProperties.reloadTime, HP);
    }

    void FixedUpdate()
    {
        if (!isBlocked)
        {
            playerMotor.Movement();
            rayZoneProperties.RayZonePosAndRot(transform.position);
            playerMotor.PlayerRotate();
            playerMotor.CamPosAndRot();
        }
    }
    private void Update()
    {
        if (!isBlocked)
        {

            Shoot();
            Reload();
            ChangeWeapon();
        }
        Interact();
    }

    public void CursoreSetTexture()
    {
        // The hotspot (15, 5) is the pixel in cursorTexture that acts as the click point.
        Cursor.SetCursor(cursorTexture, new Vector2(15, 5), CursorMode.Auto );
    }

    // Используется для атаки
    private void Shoot()
    {
        // Mode 2 fires every frame while the button is held, and mode 1 below fires once per
        // press. Other modes never fire.
        if ((Input.GetButton("Fire1")) && (gunProperties.shootingMode == 2))
        {
            // Aims at a point 100 units ahead of the muzzle along the player's facing. Shoot may
            // change Score and hit through the ref arguments.
            gunProperties.Shoot(transform.forward * 100 + gunProperties.gunMussle.position, ref Score, ref hit);
            interfaceUpdate.ammoCondition(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow);
            if (hit)
            {
                interfaceUpdate.ScoreUpdate(Score);
                // hit is cleared, so the score display refreshes once per scoring shot.
                hit = false;
            }
        }
        else
        {
            if ((Input.GetButtonDown("Fire1")) && (gunProperties.shootingMode == 1))
            {
                gunProperties.Shoot(transform.forward * 100 + gunProperties.gunMussle.position, ref Score, ref hit);

                interfaceUpdate.ammoCondition(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow);
                if (hit)
                {
                    interfaceUpdate.ScoreUpdate(Score);
                    hit = false;
                }
            }
        }
    }


    private void Reload()
    {
        // An empty magazine calls Reload every frame until it refills, and the R key calls it too.
        if (Input.GetKeyDown(KeyCode.R) || gunProperties.ammoInMagNow <= 0)
        {
            gunProperties.Reload(interfaceUpdate);

        }
    }

    private void ChangeWeapon()
    {
        // A switch is skipped when that slot is already active or its gun is null. Key 3 only
        // prints, so ActiveGunNum never becomes 3 here.
        if ((Input.GetKeyDown(KeyCode.Alpha1))&&(ActiveGunNum!= 1))
        {
            if (FirstGun != null)
            {
                takeFirstWeapon();
            }
        }
        else
        {
            if ((Input.GetKeyDown(KeyCode.Alpha2) && (ActiveGunNum != 2)))
            {
                if (SecondGun != null)
                {
                    takeSecondWeapon();
                }
            }
            else
            {
                if ((Input.GetKeyDown(KeyCode.Alpha3)) && (ActiveGunNum != 3))
                {
                    print("Melee");
                }
            }
        }

    }

    private void Interact()
    {
        if ((Input.GetKeyDown(KeyCode.E))&& (triggerCollider!=null ))
        {
            if (triggerCollider.tag == "Interactive")
            {
                playerMotor.StopPlayer();
                // isBlocked takes the Action result, so an action that returns true freezes
                // movement and shooting until something clears it.
                isBlocked = triggerCollider.GetComponent<Interactive>().Action(triggerCanvas);
            }         
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;
        switch (tag)
        {
            case "Interactive":
                // Entering a second interactive trigger overwrites the first, and leaving either
                // one clears the stored collider.
                triggerCollider = other;
                    print("AGA");
                break;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        string tag = other.gameObject.tag;
        switch (tag)
        {
            case "Interactive":
                isBlocked = false;
                // With no stored collider, E does nothing until another interactive trigger is
                // entered.
                triggerCollider = null;
                break;
        }
    }

    public void getDamage(int Damage)
    {
        // HP can drop below zero, and every hit at or below zero calls Death again, e.g. HP 10 and
        // damage 25 give -15.
        HP -= Damage;

        interfaceUpdate.HpUpdate(HP);
       
        if (HP <= 0)
        {
            Death();
        }
    }

    private void Death()
    {
        // Death blocks input and halts the rigidbody; nothing here restores HP.
        isBlocked = true;
        playerMotor.StopPlayer();
        triggerCanvas.someMessage("You Are DEAD");
    }

    public void updateInterface()
    {
        interfaceUpdate.AllFunctionsAtWork(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow, gunProperties.reloadTime, HP);
    }

    public void takeFirstWeapon()
    {
        print("1");
        ActiveGunNum = 1;
        // The outgoing gun's reload is stopped before gunProperties changes, because afterwards
        // that gun can no longer be reached through gunProperties.
        gunProperties.ReloadStop();
        gunProperties = gunProp1;
        FirstGun.SetActive(true);
        SecondGun.SetActive(false);
        interfaceUpdate.ammoCondition(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow);
        interfaceUpdate.reloadTimeCondition(gunProperties.reloadTime);
    }

    public void takeSecondWeapon()
    {
        print("2");
        ActiveGunNum = 2;
        gunProperties.ReloadStop();
        gunProperties = gunProp2;
        SecondGun.SetActive(true);
        // When called from ChangeWeapon, slot 1 is active, and takeFirstWeapon sets slot 1 only
        // after FirstGun exists.
        FirstGun.SetActive(false);
        interfaceUpdate.ammoCondition(gunProperties.ammoInMagNow, gunProperties.ammoInMag, gunProperties.allAmmoNow);
        interfaceUpdate.reloadTimeCondition(gunProperties.reloadTime);
    }
}
