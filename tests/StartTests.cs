/*
 * Three frames into a fresh level show a full pistol at 12/36, 100 HP, a wave of two zombies, and
 * the shop at x 6 or -6.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstFramesShowTheHudTheWaveAndTheShop()
    {
        Frames(3);
        Assert.Equal("12/36", Shown("Ammo"));
        Assert.Equal("HP = 100", Shown("HP"));
        Assert.Equal(2, Zombies().Length);
        Vector3 shop = GameObject.Find("Shop(Clone)").transform.position;
        Assert.Contains(shop.x, new[] { 6f, -6f });
    }
}
