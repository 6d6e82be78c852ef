using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the level as the program builds it.
public abstract class GameTest
{
    protected GameTest() => Scene.Build();

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    protected static void Hold(int frames, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.SetKey(key, true);
        Frames(frames);
        foreach (KeyCode key in keys) Input.SetKey(key, false);
    }

    protected static string Shown(string name)
    {
        GameObject o = GameObject.Find(name);
        return o == null ? null : o.GetComponent<Text>().text;
    }

    protected static Enemy_bot[] Zombies() => Object.FindObjectsOfType<Enemy_bot>(false);

    // A zombie handed out by the game's own pool.
    protected static Enemy_bot Zombie(Vector3 at) =>
        (Enemy_bot)Scene.Logic.GetComponent<ObjectsPool>().GetObject(at, Quaternion.identity);

    protected static GunProperties Gun => Scene.Player.gunProperties;

    protected static void BuyRifle()
    {
        Scene.Player.Score = 200;
        Object.FindObjectsOfType<ShopButtons>(true)[0].BuyGun(1);
        Frames(1);
    }
}
