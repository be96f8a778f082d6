// The start: plays Unity's part. It builds the objects of the "Main Menu" scene, types the world name and
// presses Create World; when "Game" loads it builds that scene's objects, then holds Fire1 with a touch on
// the block ahead for a few seconds and prints what the scripts did each second.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

static class Program
{
    static Builder builder;
    static healthSystem health;
    static AclikSistemi hunger;
    static GorevSistemi quests;

    static void Main(string[] args)
    {
        Host.Reset("Main Menu");
        Host.sceneBuilt = scene => { if (scene == "Game") Game(); };
        WorldManager menu = MainMenu();
        Host.Step();
        menu.worldName.text = args.Length > 0 ? args[0] : "MyWorld";
        menu.CreateWorld();
        Host.Step();

        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Host.buttons.Add("Fire1");
        Host.keys.Add(KeyCode.Mouse0);
        Host.touches = new[] { new Touch { position = centre } };
        Host.mousePosition = centre;
        Host.Step();
        string ahead = Cursor();
        for (int second = 1; second <= 4; second++)
        {
            Host.Run(1);
            Console.WriteLine("[{0}s] scene: {1}, world: {2}, cursor: {3}, health: {4:0.0}, hunger: {5:0.00}, quest {6}: {7}",
                second, SceneManager.GetActiveScene().name, PauseGUI.worldName, Cursor(), health._can, hunger._aclik,
                quests.suankigorev, quests.gorevler[quests.suankigorev].gorevismi);
        }
        Console.WriteLine("first block aimed at: {0}, now: {1}; drops lying: {2}", ahead, Cursor(ahead), GameObject.FindGameObjectsWithTag("drop").Length);
    }

    /// <summary>The cell under Builder's cursor highlight, with its block.</summary>
    static string Cursor(string cell = null)
    {
        if (cell == null)
        {
            if (!builder.cursor.activeSelf) return "nothing";
            Vector3 p = builder.cursor.transform.position;
            cell = Mathf.FloorToInt(p.x) + " " + Mathf.FloorToInt(p.y) + " " + Mathf.FloorToInt(p.z);
        }
        string[] c = cell.Split(' ');
        Block b = Map.instance.GetBlock(new Vector3i(int.Parse(c[0]), int.Parse(c[1]), int.Parse(c[2]))).block;
        return c[0] + " " + c[1] + " " + c[2] + " " + (b == null ? "empty" : b.name);
    }

    static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name) { return Host.Prefab(new GameObject(name)); }

    static WorldManager MainMenu()
    {
        GameObject events = Obj("EventManager", "eventManager", active: false);
        var analytics = events.AddComponent<GoogleAnalyticsV4>();
        events.AddComponent<levelReporter>().googleAnalytics = analytics;
        events.SetActive(true);

        GameObject ads = Obj("Ads", active: false);
        var heyzap = ads.AddComponent<heyzapManager>();
        heyzap.youTubeButton = Obj("YoutubeButton");
        heyzap._odulPanel = Obj("RewardPanel", active: false);
        heyzap._odulPanel.AddComponent<EMOpenCloseMotion>();
        heyzap.googleAnalytics = analytics;
        ads.SetActive(true);

        GameObject go = Obj("WorldManager", active: false);
        var menu = go.AddComponent<WorldManager>();
        menu.worldName = go.AddComponent<InputField>();
        GameObject warning = Obj("Warning");
        warning.AddComponent<CanvasGroup>().alpha = 0;
        menu.warningText = warning.AddComponent<Text>();
        menu.island = go.AddComponent<FlatMapGenerator>();
        menu.loadingPanel = Obj("LoadingPanel", active: false);
        go.SetActive(true);
        return menu;
    }

    static void Game()
    {
        GameObject events = Obj("EventManager", "eventManager", active: false);
        events.AddComponent<levelReporter>().googleAnalytics = events.AddComponent<GoogleAnalyticsV4>();
        events.SetActive(true);

        // Quests: one row per quest, made from the row prefab under the list.
        GameObject row = Prefab("QuestRow");
        var rowQuest = row.AddComponent<GorevObje>();
        rowQuest.gorevicon = Obj("Icon", parent: row).AddComponent<Image>();
        rowQuest.gorevismi = Obj("Name", parent: row).AddComponent<Text>();
        rowQuest.gorevbilgisi = Obj("Info", parent: row).AddComponent<Text>();
        rowQuest.bittiIcon = Obj("Done", parent: row);
        GameObject questObject = Obj("Quests", active: false);
        quests = questObject.AddComponent<GorevSistemi>();
        quests.gorevler = new List<GorevItem>();
        foreach (string q in new[] { "Open the menu", "Break a brick", "Build a shelter", "Hunt an animal" })
            quests.gorevler.Add(new GorevItem { gorevismi = q, gorevbilgisi = q + "." });
        quests.gorevParent = new GameObject("QuestList", typeof(RectTransform));
        quests.gorevObj = row;
        quests.bildirimPanel = Obj("QuestNotice");
        quests.bildirimPanel.AddComponent<Animator>();
        questObject.SetActive(true);

        // Crafting: a plank from wood, one slot group whose grandchild text is tagged slotText.
        Obj("Plank").AddComponent<Button>().gameObject.AddComponent<CanvasGroup>().alpha = 0;
        GameObject slot = Obj("Slot");
        slot.AddComponent<SlotGroup>();
        Obj("Text", "slotText", Obj("Frame", parent: slot)).AddComponent<Text>();
        GameObject craftObject = Obj("Craft", active: false);
        var craft = craftObject.AddComponent<CraftSystemNew>();
        var plank = new CraftSystemNew.CraftData { craftName = "Plank", craftStyle = CraftSystemNew.CraftData.CraftStyle.Single };
        plank.craftNeedItem.Add(5);
        craft.craftData.Add(plank);
        craftObject.SetActive(true);

        GameObject spawns = Obj("Spawner", active: false);
        spawns.AddComponent<spawner>().spawns = new GameObject[14];
        for (int i = 0; i < 14; i++) spawns.GetComponent<spawner>().spawns[i] = Prefab("Spawn" + i);
        spawns.SetActive(true);

        GameObject slider = Obj("DeleteSlider", "DeleteSlider");
        slider.AddComponent<Slider>();
        slider.AddComponent<CanvasGroup>().alpha = 0;

        // The player stands on a small platform, on top of the map's grass (y 3), looking down at the ground ahead.
        Obj("Platform").AddComponent<Collider>().transform.position = new Vector3(16.5f, 3.5f, 16.5f);
        GameObject player = Obj("Player", "Player", active: false);
        player.transform.position = new Vector3(16.5f, 5, 16.5f);
        GameObject fps = Obj("FpsCamera", "MainCamera", player);
        fps.transform.localPosition = new Vector3(0, 0.6f, 0);
        fps.transform.localEulerAngles = new Vector3(30, 0, 0);
        fps.AddComponent<BlurOptimized>().enabled = false;
        fps.AddComponent<CameraShake>();
        GameObject tpsCamera = Obj("TpsCamera", parent: player);
        tpsCamera.transform.localPosition = new Vector3(0, 2, -3);
        var anim = player.AddComponent<Animator>();
        var tps = player.AddComponent<TPSModu>();
        tps.fpsKamera = fps.AddComponent<Camera>();
        tps.tpsKamera = tpsCamera.AddComponent<Camera>();
        tps.anim = anim;
        player.AddComponent<CharacterController>();
        player.AddComponent<CharacterMotor>();
        player.AddComponent<CharacterMotorSwimming>();
        player.AddComponent<CharacterCollider>();
        player.AddComponent<AudioSource>();

        health = player.AddComponent<healthSystem>();
        health._canObject = Bar("HealthBar");
        health._anim = anim;
        health._blood = Obj("Blood").AddComponent<Animator>();
        health._deathPanel = Obj("DeathPanel", active: false);
        health._deathPanel.AddComponent<EMOpenCloseMotion>();
        health._sayac = Obj("Countdown").AddComponent<Text>();
        health._bogulmaParticle = Obj("Bubbles", active: false);
        hunger = player.AddComponent<AclikSistemi>();
        hunger._amim = anim;
        hunger._canObject = Bar("HungerBar");
        hunger._effect = new AudioClip();
        hunger._debug = Obj("DebugText", "debug").AddComponent<Text>();
        var cubes = player.AddComponent<SetActiveCube>();
        cubes.fpsParent = Hand("FpsHand", fps);
        cubes.tpsParent = Hand("TpsHand", player);

        builder = player.AddComponent<Builder>();
        builder.cursor = Prefab("Cursor");
        builder._tnt = Prefab("TNT");
        builder.anim = anim;
        builder.kirmaSes = Obj("BreakSound");
        builder.kirmaSes.AddComponent<AudioSource>();
        builder.kirmaAudioClip = new AudioClip[7];
        GameObject drop = Prefab("Drop");
        drop.tag = "drop";
        drop.AddComponent<PickUpItem>();
        var effects = drop.AddComponent<setEffecs>();
        effects._effect = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            builder.kirmaAudioClip[i] = new AudioClip();
            effects._effect[i] = Obj("Effect" + i, parent: drop, active: false);
        }
        builder.kirEfekt = drop;
        builder._icon = Obj("ItemIcon");
        builder.HasarCanvas = Prefab("DamageNumber");
        builder.HasarCanvas.AddComponent<HasarCanvas>();
        Obj("Text", parent: builder.HasarCanvas).AddComponent<Text>();
        builder.binekinbuton = Obj("DismountButton");
        player.SetActive(true);
    }

    static GameObject Bar(string name)
    {
        GameObject bar = Obj(name);
        bar.AddComponent<Image>();
        bar.AddComponent<Animator>();
        return bar;
    }

    /// <summary>A hand holding the block meshes that SetActiveCube switches by name.</summary>
    static GameObject Hand(string name, GameObject parent)
    {
        GameObject hand = Obj(name, parent: parent);
        foreach (string id in new[] { "300", "301" }) Obj(id, parent: hand).AddComponent<MeshRenderer>();
        return hand;
    }
}
