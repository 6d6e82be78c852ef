/*
 * Checks the shop: the trigger prompt, E opening and closing the shop UI while the player is
 * blocked, buying into slot one with score, refilling the held gun, and the timed message.
 * EnterShop runs two frames so the level's shop exists, places the player on it, then runs one
 * more frame so the trigger reacts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    PlayerController Player => Scene.Player;
    GameObject ShopUI => Scene.Canvas.ShopUI;
    /// <summary>
    /// The shop is found by the name its spawned copy gets.
    /// </summary>
    static GameObject Shop => GameObject.Find("Shop(Clone)");

    static void EnterShop()
    {
        Frames(2);
        Scene.Player.transform.position = Shop.transform.position;
        Frames(1);
    }

    static void Click(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void ShopTriggerShowsThePromptAndLeavingHidesItAndFreesThePlayer()
    {
        EnterShop();
        Assert.Equal("E - shop", Shown("ShopPrompt"));
        // The flag is set by hand so the test can show that leaving the trigger clears it.
        Player.isBlocked = true;
        Player.transform.position = new Vector3(0, 1, -10);
        Frames(1);
        Assert.Null(Shown("ShopPrompt"));
        Assert.False(Player.isBlocked);
        Hold(1, KeyCode.E);
        Assert.False(ShopUI.activeSelf);
    }

    [Fact]
    public void EOpensTheShopAndBlocksThePlayerAndEAgainClosesIt()
    {
        EnterShop();
        Hold(1, KeyCode.E);
        Assert.True(ShopUI.activeSelf);
        Vector3 at = Player.transform.position;
        Hold(10, KeyCode.W);
        // With the shop open, held W moves the player no distance along z.
        Assert.Equal(at.z, Player.transform.position.z);
        Hold(1, KeyCode.E);
        Assert.False(ShopUI.activeSelf);
        Assert.False(Player.isBlocked);
    }

    [Fact]
    public void BuyingTheRifleEquipsItInSlotOneAndClosesTheShop()
    {
        EnterShop();
        Hold(1, KeyCode.E);
        // 250 less the price leaves 50, so the rifle costs 200. It comes with 30 in the magazine
        // and 90 in reserve.
        Player.Score = 250;
        Click("Buy1");
        Assert.Equal("Rifle", Player.FirstGun.tag);
        Assert.Equal(1, Player.ActiveGunNum);
        Assert.False(Player.SecondGun.activeSelf);
        Assert.False(ShopUI.activeSelf);
        Assert.False(Player.isBlocked);
        Assert.Equal(50, Player.Score);
        Frames(1);
        Assert.Equal("30/90", Shown("Ammo"));
    }

    [Fact]
    public void NotEnoughScoreShowsAMessageAndChangesNothing()
    {
        EnterShop();
        Hold(1, KeyCode.E);
        // 199 is one short of the 200 price.
        Player.Score = 199;
        Click("Buy1");
        Frames(1);
        Assert.Equal("Не хватает средств", Shown("Message"));
        Assert.Null(Player.FirstGun);
        Assert.Equal(199, Player.Score);
        Assert.True(ShopUI.activeSelf);
    }

    [Fact]
    public void BuyingTheHeldKindRefillsItsReserve()
    {
        EnterShop();
        Player.gunProperties.allAmmoNow = 3;
        Player.Score = 20;
        Hold(1, KeyCode.E);
        // Buy2 costs 20. Since the pistol is already held, it only sets the reserve back to 36 and
        // puts no gun in slot one.
        Click("Buy2");
        Assert.Equal(36, Player.gunProperties.allAmmoNow);
        Assert.Equal(0, Player.Score);
        Assert.Null(Player.FirstGun);
    }

    [Fact]
    public void BuyingAnotherGunReplacesTheOneHeldInSlotOne()
    {
        EnterShop();
        BuyRifle();
        GameObject rifle = Player.FirstGun;
        Player.Score = 20;
        Hold(1, KeyCode.E);
        Click("Buy2");
        // The test uses == rather than Assert.Null because UnityEngine.Object's == counts a
        // destroyed object as null even though the reference remains.
        Assert.True(rifle == null);
        Assert.Equal("Pistol", Player.FirstGun.tag);
        Assert.Same(Player.FirstGun.GetComponent<GunProperties>(), Player.gunProperties);
        Frames(1);
        Assert.Equal("12/36", Shown("Ammo"));
    }

    [Fact]
    public void ShopInterfaceShowsTheShopsLastChildAndTogglesTheShopUI()
    {
        Frames(2);
        var shopInterface = new GameObject("ShopInterface").AddComponent<ShopInterface>();
        shopInterface.triggerCanvas = Scene.Canvas;
        shopInterface.Shop = Shop.transform;
        shopInterface.PrepareForActions(true);
        Assert.Equal("E - shop", Shown("ShopPrompt"));
        Assert.True(shopInterface.ActivateInterface());
        Assert.True(ShopUI.activeSelf);
        shopInterface.PrepareForActions(false);
        Assert.Null(Shown("ShopPrompt"));
        Assert.False(ShopUI.activeSelf);
        // After leaving, one call is made and its result ignored; the call after it must return
        // false.
        shopInterface.ActivateInterface();
        Assert.False(shopInterface.ActivateInterface());
    }

    [Fact]
    public void MessageHidesThreeSecondsLater()
    {
        Frames(1);
        Scene.Canvas.someMessage("Hello");
        // The message still shows 148 frames after being set and is gone three frames later.
        Frames(148);
        Assert.Equal("Hello", Shown("Message"));
        Frames(3);
        Assert.Null(Shown("Message"));
    }
}
