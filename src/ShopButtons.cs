/*
 * Handles shop purchases. BuyGun maps the numbers 1 and 2 to Gun1 and Gun2, and any other number
 * does nothing. Shopping checks Score against the prefab's GunProperties cost and acts on the
 * active slot. A gun with a different tag replaces that slot's instance, while a matching tag
 * refills allAmmoNow. After a purchase the shop closes, input unblocks, the cost is deducted and
 * the HUD refreshes; without enough Score a message shows instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtons : MonoBehaviour
{
    public PlayerController player;
    public TriggerCanvas triggerCanvas;
    public Button shopButton;
    public GameObject Gun1;
    public GameObject Gun2;
    public GameObject Gun3;
    public GameObject Gun4;

    public void BuyGun(int gunNum)
    {
        switch (gunNum)
        {
            case 1:
                {
                    Shopping(Gun1);
                    break;
                }
            case 2:
                {
                    Shopping(Gun2);
                    break;
                }
        }
    }

    public void Shopping(GameObject gun)
    {
        print("buy");
        if (player.Score >= gun.GetComponent<GunProperties>().cost)
        {
            switch (player.ActiveGunNum)
            {
                case 1:
                    {
                        // Guns count as the same when their tags match.
                        if (player.FirstGun.tag != gun.tag)
                        {
                            // The pool reference is read before Destroy and given to the new
                            // instance, so the replacement fires from the same ObjectsPool.
                            ObjectsPool savePool = player.FirstGun.GetComponent<GunProperties>().objPool;
                            Destroy(player.FirstGun);
                            player.FirstGun = Instantiate(gun, player.WeaponSpawnPoint.transform.position, player.transform.rotation, player.transform);
                            player.gunProp1 = player.FirstGun.GetComponent<GunProperties>();
                            player.gunProperties = player.gunProp1;
                            player.gunProperties.objPool = savePool;
                        }
                        else
                        {
                            player.gunProperties.allAmmoNow = player.gunProperties.allAmmo;
                        }

                        triggerCanvas.shopUi(false);
                        player.isBlocked = false;
                        player.Score -= gun.GetComponent<GunProperties>().cost;
                        break;
                    }
                case 2:
                    {
                        if (player.SecondGun.tag != gun.tag)
                        {
                            // With slot 2 active and no first gun, the bought gun fills slot 1 and
                            // is equipped, and the second gun is kept.
                            if (player.FirstGun == null)
                            {
                                player.FirstGun = Instantiate(gun, player.WeaponSpawnPoint.transform.position, player.transform.rotation, player.transform);
                                player.gunProp1 = player.FirstGun.GetComponent<GunProperties>();
                                // takeFirstWeapon stops the current reload, switches gunProperties
                                // and hides SecondGun.
                                player.takeFirstWeapon();
                            }
                            else
                            {
                                // Otherwise the second gun is replaced in place, so once both guns
                                // exist a purchase replaces the active one.
                                ObjectsPool savePool = player.SecondGun.GetComponent<GunProperties>().objPool;
                                Destroy(player.SecondGun);
                                player.SecondGun = Instantiate(gun, player.WeaponSpawnPoint.transform.position, player.transform.rotation, player.transform);
                                player.gunProp2 = player.SecondGun.GetComponent<GunProperties>();
                                player.gunProperties = player.gunProp2;
                                player.gunProperties.objPool = savePool;
                            }
                        }
                        else
                        {
                            player.gunProperties.allAmmoNow = player.gunProperties.allAmmo;
                        }

                        triggerCanvas.shopUi(false);
                        player.isBlocked = false;
                        // The cost is read from the prefab, e.g. Score 500 and cost 300 leave 200,
                        // and refills are charged the same.
                        player.Score -= gun.GetComponent<GunProperties>().cost;
                        break;
                    }
            }
            // Pushes the current gun's ammo and the player's HP to the HUD.
            player.updateInterface();
        }
        else
        {
            triggerCanvas.someMessage("Не хватает средств");
        }
    }
}
