// Builds the level that a scene would hold in the engine: its objects, their components and the
// values set on them, in the order that the scripts' Start methods need.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scene
{
    public static PlayerController Player;
    public static GameLogic Logic;
    public static TriggerCanvas Canvas;
    public static InterfaceUpdate Hud;
    public static GameObject Pistol, Rifle, ZombiePrefab, ShopPrefab;
    public static Zone[] Zones;
    static GameObject holder;

    public static void Build()
    {
        Engine.Reset();
        LayerMask.names[8] = "Ground";
        LayerMask.names[9] = "RayZone";
        LayerMask.names[31] = "Enemy";
        // The cursor starts a little above the middle of the screen: straight ahead of the player.
        Input.mousePosition = new Vector3(400, 450, 0);

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 12, -5);
        camera.transform.LookAt(new Vector3(0, 1, 0));

        Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100)).layer = 8;
        GameObject rayZone = Box("RayZone", null, new Vector3(0, 1, 0), new Vector3(200, 0.01f, 200));
        rayZone.layer = 9;
        rayZone.GetComponent<BoxCollider>().isTrigger = true;
        rayZone.AddComponent<RayZoneProperties>();

        var canvas = new GameObject("Canvas");
        GameObject shopUI = Child("ShopUI", canvas);
        GameObject message = Label("Message", canvas, "");
        message.SetActive(false);
        Canvas = canvas.AddComponent<TriggerCanvas>();
        Canvas.ShopUI = shopUI;
        Canvas.text_message = message;
        GameObject hud = Child("HUD", canvas);
        Hud = hud.AddComponent<InterfaceUpdate>();
        Hud.text_ammo = Label("Ammo", hud, "");
        Hud.text_reload = Label("Reload", hud, "");
        Hud.text_score = Label("Score", hud, "0");
        Hud.text_hp = Label("HP", hud, "");

        // Prefabs stay inert under an inactive holder; only their copies play.
        holder = new GameObject("Prefabs");
        holder.SetActive(false);
        GameObject bullet = Child("Bullet", holder);
        bullet.AddComponent<Projectile>().speed = 1;
        bullet.SetActive(false);
        Pistol = Gun("Pistol", 1, 60, 300, 12, 36, 1f, 20, bullet);
        Rifle = Gun("Rifle", 2, 35, 600, 30, 90, 2f, 200, bullet);
        ZombiePrefab = Child("Zombie", holder);
        ZombiePrefab.tag = "Enemy";
        ZombiePrefab.layer = 31;
        ZombiePrefab.AddComponent<Rigidbody>();
        ZombiePrefab.AddComponent<CapsuleCollider>();
        ZombiePrefab.AddComponent<NavMeshAgent>();
        ZombiePrefab.AddComponent<Enemy_bot>();
        ShopPrefab = Box("Shop", holder, Vector3.zero, new Vector3(3, 2, 3));
        ShopPrefab.tag = "Interactive";
        ShopPrefab.GetComponent<BoxCollider>().isTrigger = true;
        ShopPrefab.AddComponent<Shop>();
        Label("ShopPrompt", ShopPrefab, "E - shop").SetActive(false);

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<MainCamRotation>();
        player.AddComponent<PlayerMotor>().GroundLayer = LayerMask.GetMask("Ground");
        Player = player.AddComponent<PlayerController>();
        Player.interfaceUpdate = Hud;
        Player.triggerCanvas = Canvas;
        Player.SecondWeaponPrefab = Pistol;
        Player.RayZone = rayZone;
        Player.WeaponSpawnPoint = Child("WeaponSpawnPoint", player);
        Player.WeaponSpawnPoint.transform.localPosition = new Vector3(0.4f, 0.3f, 0.6f);

        var buttons = shopUI.AddComponent<ShopButtons>();
        buttons.player = Player;
        buttons.triggerCanvas = Canvas;
        buttons.Gun1 = Rifle;
        buttons.Gun2 = Pistol;
        Child("Buy1", shopUI).AddComponent<Button>().onClick.AddListener(() => buttons.BuyGun(1));
        Label("Buy1Label", shopUI.transform.GetChild(0).gameObject, "Rifle - 200");
        Child("Buy2", shopUI).AddComponent<Button>().onClick.AddListener(() => buttons.BuyGun(2));
        Label("Buy2Label", shopUI.transform.GetChild(1).gameObject, "Pistol - 20");

        var logic = new GameObject("GameLogic");
        var pool = logic.AddComponent<ObjectsPool>();
        pool.Size = 5;
        Set(pool, "parentObj", Child("Zombies", holder));
        Logic = logic.AddComponent<GameLogic>();
        Set(pool, "gameLogic", Logic);
        Set(Logic, "player", Player);
        Set(Logic, "triggerCanvas", Canvas);
        Set(Logic, "zombie", ZombiePrefab.GetComponent<Enemy_bot>());
        Set(Logic, "ParentForShops", new GameObject("Shops"));
        Set(Logic, "ParentForSpawnPoints", new GameObject("SpawnPoints"));
        Set(Logic, "PrefabsShops", new[] { ShopPrefab });
        Set(Logic, "masOfSpawnPoints", Points("SpawnPoint", new Vector3(-4, 1, 15), new Vector3(0, 1, 15), new Vector3(4, 1, 15)));
        Set(Logic, "masForShops", Points("ShopPoint", new Vector3(6, 1, 0), new Vector3(-6, 1, 0)));
        Set(Logic, "zombieCountOnRoundAll", 4);
        Set(Logic, "zombieCountOnRoundInOneTime", 2);

        Zones = new Zone[5];
        for (int i = 0; i < Zones.Length; i++)
        {
            var zone = new GameObject("Zone" + (i + 1));
            zone.transform.position = new Vector3(-20 + 10 * i, 0, 25);
            GameObject gate = Child("Gate" + (i + 1), zone);
            gate.SetActive(false);
            Zones[i] = zone.AddComponent<Zone>();
            Set(Zones[i], "gameLogic", Logic);
            Set(Zones[i], "pointLights", new[] { Child("Light" + (i + 1), zone) });
            Set(Zones[i], "gates", new[] { gate });
        }
        Set(Logic, "masOfOpenedZones", new List<Zone>(Zones));
    }

    // Sets a field as the editor would, private ones included.
    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    public static object Get(object target, string field) => Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        if (parent != null) child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size)
    {
        GameObject box = Child(name, parent);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject label = Child(name, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static Transform[] Points(string name, params Vector3[] positions)
    {
        var points = new Transform[positions.Length];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new GameObject(name + (i + 1)).transform;
            points[i].position = positions[i];
        }
        return points;
    }

    static GameObject Gun(string name, int mode, int damage, int rateOfFire, int magazine, int reserve, float reloadSpeed, int cost, GameObject bullet)
    {
        GameObject gun = Child(name, holder);
        gun.tag = name;
        var pool = gun.AddComponent<ObjectsPool>();
        pool.Size = 5;
        Set(pool, "parentObj", Child(name + "Bullets", holder));
        gun.AddComponent<AudioSource>();
        var properties = gun.AddComponent<GunProperties>();
        properties.shootingMode = mode;
        properties.damage = damage;
        properties.rateOfFire = rateOfFire;
        properties.ammoInMag = properties.ammoInMagNow = magazine;
        properties.allAmmo = properties.allAmmoNow = reserve;
        properties.reloadSpeed = reloadSpeed;
        properties.cost = cost;
        Set(properties, "project", bullet.GetComponent<Projectile>());
        Child("Muzzle", gun).transform.localPosition = new Vector3(0, 0, 0.5f);
        return gun;
    }
}
