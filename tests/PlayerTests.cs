/*
 * Drives the player with held keys, the mouse position and whole frames, then checks movement,
 * aiming, shots, reloads, gun switching, the HUD texts and death. Each test starts on a freshly
 * built level. Most run two frames before any input. Hold releases its keys after its own frames,
 * so the frames that follow run with no key down.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    Transform Player => Scene.Player.transform;

    [Fact]
    public void WasdMovesAndTheDriftStopsWithNoKey()
    {
        Frames(2);
        Hold(10, KeyCode.D);
        float x = Player.position.x;
        Assert.True(x > 1);
        // After D is released, five frames may carry the player at most half a unit further, and
        // the body's velocity must then be exactly zero.
        Frames(5);
        Assert.InRange(Player.position.x, x, x + 0.5f);
        Assert.Equal(0, Scene.Player.GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void PlayerTurnsToTheCursorOnTheAimPlaneAndTheCameraLeans()
    {
        Frames(2);
        Hold(10, KeyCode.W);
        // This cursor position must turn the player almost straight along negative x and put the
        // camera more than a unit to the player's left.
        Input.mousePosition = new Vector3(100, 300, 0);
        Frames(5);
        Assert.True(Player.forward.x < -0.9f);
        Assert.True(Camera.main.transform.position.x < Player.position.x - 1);
        // The RayZone aim plane follows the player's x and z and stays at height 1.
        Vector3 plane = GameObject.Find("RayZone").transform.position;
        Assert.Equal((Player.position.x, 1f, Player.position.z), (plane.x, plane.y, plane.z));
    }

    [Fact]
    public void PistolShotHitsScoresAndItsBulletGoesBackToThePool()
    {
        // Aimed behind, away from the wave.
        Input.mousePosition = new Vector3(400, 100, 0);
        Frames(5);
        Enemy_bot zombie = Zombie(new Vector3(-0.4f, 1, -5));
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(1);
        // After one frame exactly one bullet is active, and it is already past z -1 on its way to
        // the zombie.
        Projectile bullet = Object.FindObjectsOfType<Projectile>(false).Single();
        Assert.True(bullet.transform.position.z < -1);
        Frames(30);
        Input.SetKey(KeyCode.Mouse0, false);
        // Holding the button for 30 frames still spends one round. 12/36 becomes 11/36, the zombie
        // loses 60 Hp and the score gains 60.
        Assert.Equal(40, zombie.Hp);
        Assert.Equal("11/36", Shown("Ammo"));
        Assert.Equal("60", Shown("Score"));
        Assert.False(bullet.gameObject.activeSelf);
    }

    // Far from the world's origin the aim point no longer lies in the shot's direction from it.
    [Theory]
    [InlineData(0f)]
    [InlineData(-150f)]
    public void ShotPiercesZombiesInALineWith25LessDamageEach(float z)
    {
        Player.position = new Vector3(0, 1, z);
        Frames(2);
        Enemy_bot[] line = { Zombie(new Vector3(0.4f, 1, z + 4)), Zombie(new Vector3(0.4f, 1, z + 6)), Zombie(new Vector3(0.4f, 1, z + 8)) };
        Hold(1, KeyCode.Mouse0);
        // Each zombie in the line takes 25 less than the one before. Damage of 60, 35 and 10
        // leaves 40, 65 and 90 Hp, and the score is their sum, 105.
        Assert.Equal(new[] { 40, 65, 90 }, line.Select(zombie => zombie.Hp));
        Assert.Equal(105, Scene.Player.Score);
    }

    [Fact]
    public void NoShotWhileReloadingOrInsideTheFireInterval()
    {
        Frames(2);
        Hold(1, KeyCode.Mouse0);
        Hold(1, KeyCode.Mouse0);
        // Two one-frame clicks in a row fire only once, leaving 11 of 12. Ten frames into the
        // reload, a click neither fires nor ends it.
        Assert.Equal(11, Gun.ammoInMagNow);
        Hold(1, KeyCode.R);
        Frames(10);
        Hold(1, KeyCode.Mouse0);
        Assert.Equal(11, Gun.ammoInMagNow);
        Assert.True(Gun.reloadState);
    }

    [Fact]
    public void ReloadShowsProgressAndRefillsFromTheReserve()
    {
        Frames(2);
        Hold(1, KeyCode.Mouse0);
        Hold(10, KeyCode.R);
        Assert.Equal(0.2f, float.Parse(Shown("Reload")), 3);
        Frames(45);
        // One round is spent, then the reload completes: 12 in the magazine and 36 - 1 = 35 in
        // reserve.
        Assert.Equal("12/35", Shown("Ammo"));
    }

    /// <summary>
    /// An empty magazine with 20 in reserve fills to 12 and leaves 8. With only 5 in reserve it
    /// takes all 5. An empty reserve leaves 3 as it is, and a full magazine takes nothing.
    /// </summary>
    [Theory]
    [InlineData(0, 20, 12, 8)]
    [InlineData(0, 5, 5, 0)]
    [InlineData(3, 0, 3, 0)]
    [InlineData(12, 20, 12, 20)]
    public void ReloadTakesWhatTheReserveCanGive(int magazine, int reserve, int magazineAfter, int reserveAfter)
    {
        Frames(2);
        Gun.ammoInMagNow = magazine;
        Gun.allAmmoNow = reserve;
        Hold(1, KeyCode.R);
        Frames(60);
        Assert.Equal((magazineAfter, reserveAfter), (Gun.ammoInMagNow, Gun.allAmmoNow));
    }

    [Fact]
    public void KeysSwitchGunsStoppingAReloadAndThreeIsMelee()
    {
        Frames(2);
        BuyRifle();
        Hold(30, KeyCode.Mouse0);
        // Thirty frames of held fire spend five or six of the rifle's 30 rounds.
        Assert.InRange(Gun.ammoInMagNow, 24, 25);
        Hold(1, KeyCode.R);
        GunProperties rifle = Gun;
        // Key 2 ends the rifle's reload and hides the rifle. The HUD then shows the pistol's own
        // 12/36.
        Hold(1, KeyCode.Alpha2);
        Assert.False(rifle.reloadState);
        Assert.False(rifle.gameObject.activeSelf);
        Assert.Equal("12/36", Shown("Ammo"));
        Hold(1, KeyCode.Alpha1);
        Assert.Same(rifle, Gun);
        var output = new StringWriter();
        // Console output is captured to see that key 3 writes Melee, then set back to standard
        // output.
        System.Console.SetOut(output);
        Hold(1, KeyCode.Alpha3);
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Melee", output.ToString());
    }

    [Fact]
    public void AmmoTurnsRedUnderAFifthAndBlackWhenFull()
    {
        Frames(2);
        Gun.ammoInMagNow = 3;
        Hold(1, KeyCode.Mouse0);
        Text ammo = GameObject.Find("Ammo").GetComponent<Text>();
        // 2 left of 12 is under a fifth (2.4), so the text is red. The reload then takes 10 of the
        // 36, leaving the magazine full and the text black.
        Assert.Equal(("2/36", Color.red), (ammo.text, ammo.color));
        Hold(1, KeyCode.R);
        Frames(60);
        Assert.Equal(("12/26", Color.black), (ammo.text, ammo.color));
    }

    [Fact]
    public void BitesLowerHpAndAtZeroThePlayerIsDeadAndStill()
    {
        Frames(2);
        Zombie(new Vector3(0, 1, 1.5f));
        Frames(50);
        Assert.Equal("HP = 50", Shown("HP"));
        Frames(150);
        Assert.Equal("You Are DEAD", Shown("Message"));
        Vector3 at = Player.position;
        // Once the player is dead, holding D and fire neither moves the player nor spends a round.
        Hold(10, KeyCode.D, KeyCode.Mouse0);
        Assert.Equal(at.x, Player.position.x);
        Assert.Equal(12, Gun.ammoInMagNow);
    }
}
