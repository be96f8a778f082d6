// The host's part: builds the objects of the scenes that the scripts expect, with the inspector values they
// read (scenes are not written). The start uses it, and so do the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>A scene object; made inactive, it takes its inspector values before it wakes on SetActive(true).</summary>
    public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static GameObject Prefab(string name) { return Host.Prefab(new GameObject(name)); }

    /// <summary>The object tagged eventManager with levelReporter and the analytics stand-in, kept through scene loads.</summary>
    public static GoogleAnalyticsV4 Events()
    {
        GameObject events = Obj("EventManager", "eventManager");
        var analytics = events.AddComponent<GoogleAnalyticsV4>();
        events.AddComponent<levelReporter>().googleAnalytics = analytics;
        Object.DontDestroyOnLoad(events);
        return analytics;
    }

    public static WorldManager MainMenu()
    {
        GameObject ads = Obj("Ads", active: false);
        var heyzap = ads.AddComponent<heyzapManager>();
        heyzap.youTubeButton = Obj("YoutubeButton");
        heyzap._odulPanel = Obj("RewardPanel", active: false);
        heyzap._odulPanel.AddComponent<EMOpenCloseMotion>();
        heyzap.googleAnalytics = Events();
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

    /// <summary>The Game scene; the player stands on the map's grass, looking down at the ground ahead.</summary>
    public static GameObject Game()
    {
        Quests("Open the menu", "Break a brick", "Build a shelter", "Hunt an animal");

        // Crafting: a plank from wood. An item for each block that a drop carries (ids as in the block set) and for
        // the plank, each with a slot group whose grandchild text is tagged slotText.
        Obj("Plank").AddComponent<Button>().gameObject.AddComponent<CanvasGroup>().alpha = 0;
        GameObject craftObject = Obj("Craft", active: false);
        var craft = craftObject.AddComponent<CraftSystemNew>();
        string[] items = { "Grass", "Dirt", "Stone", "Sand", "Wood", "Leaves", "Brick", "Magma", "TNT", "Water", "Plant", "Plank" };
        for (int id = 1; id <= items.Length; id++)
        {
            GameObject slot = Obj("Slot");
            slot.AddComponent<SlotGroup>();
            Obj("Text", "slotText", Obj("Frame", parent: slot)).AddComponent<Text>();
            var item = new CraftSystemNew.MyItems { itemName = items[id - 1], itemID = id, itemCount = 1 };
            craft.itemDatabase.Add(new CraftSystemNew.ItemDatabase { itemName = item.itemName, itemID = id, item = item });
        }
        var plank = new CraftSystemNew.CraftData { craftName = "Plank", craftStyle = CraftSystemNew.CraftData.CraftStyle.Single };
        plank.craftNeedItem.Add(5);
        craft.craftData.Add(plank);
        craftObject.SetActive(true);

        GameObject spawns = Obj("Spawner", active: false);
        spawns.AddComponent<spawner>().spawns = Enumerable.Range(0, 14).Select(i => Prefab("Spawn" + i)).ToArray();
        spawns.SetActive(true);

        return Player(new Vector3(16.5f, 5, 16.5f), 30, walks: true);
    }

    /// <summary>The quest system: one row per quest, made from the row prefab under the list.</summary>
    public static GorevSistemi Quests(params string[] names)
    {
        GameObject row = Prefab("QuestRow");
        var rowQuest = row.AddComponent<GorevObje>();
        rowQuest.gorevicon = Obj("Icon", parent: row).AddComponent<Image>();
        rowQuest.gorevismi = Obj("Name", parent: row).AddComponent<Text>();
        rowQuest.gorevbilgisi = Obj("Info", parent: row).AddComponent<Text>();
        rowQuest.bittiIcon = Obj("Done", parent: row);
        GameObject go = Obj("Quests", active: false);
        var quests = go.AddComponent<GorevSistemi>();
        quests.gorevler = names.Select(q => new GorevItem { gorevismi = q, gorevbilgisi = q + ".", gorevicon = new Sprite() }).ToList();
        quests.gorevParent = new GameObject("QuestList", typeof(RectTransform));
        quests.gorevObj = row;
        quests.bildirimPanel = Obj("QuestNotice");
        quests.bildirimPanel.AddComponent<Animator>();
        go.SetActive(true);
        return quests;
    }

    /// <summary>
    /// The player, tagged Player at pos: its camera (the main camera, with the blur and CameraShake) 0.6 above with the
    /// given pitch, health and hunger with their bars, the hands, and Builder with the prefabs it uses; walks adds the
    /// controller and motor. The delete slider (and a quest system, when there is none) come first, as Builder looks
    /// them up when it wakes.
    /// </summary>
    public static GameObject Player(Vector3 pos, float pitch = 0, bool builder = true, bool walks = false)
    {
        GameObject slider = Obj("DeleteSlider", "DeleteSlider");
        slider.AddComponent<Slider>();
        slider.AddComponent<CanvasGroup>().alpha = 0;
        if (!Object.FindObjectOfType<GorevSistemi>()) Quests();

        GameObject player = Obj("Player", "Player", active: false);
        player.transform.position = pos;
        GameObject fps = Obj("FpsCamera", "MainCamera", player);
        fps.transform.localPosition = new Vector3(0, 0.6f, 0);
        fps.transform.localEulerAngles = new Vector3(pitch, 0, 0);
        fps.AddComponent<BlurOptimized>().enabled = false;
        fps.AddComponent<CameraShake>();
        GameObject tpsCamera = Obj("TpsCamera", "MainCamera", player);
        tpsCamera.transform.localPosition = new Vector3(0, 2, -3);
        var anim = player.AddComponent<Animator>();
        var tps = player.AddComponent<TPSModu>();
        tps.fpsKamera = fps.AddComponent<Camera>();
        tps.tpsKamera = tpsCamera.AddComponent<Camera>();
        tps.anim = anim;
        if (walks)
        {
            player.AddComponent<CharacterController>();
            player.AddComponent<CharacterMotor>();
        }
        player.AddComponent<CharacterMotorSwimming>();
        player.AddComponent<CharacterCollider>();
        player.AddComponent<AudioSource>();

        var health = player.AddComponent<healthSystem>();
        health._canObject = Bar("HealthBar");
        health._anim = anim;
        health._blood = Obj("Blood").AddComponent<Animator>();
        health._deathPanel = Obj("DeathPanel", active: false);
        health._deathPanel.AddComponent<EMOpenCloseMotion>();
        health._sayac = Obj("Countdown").AddComponent<Text>();
        health._bogulmaParticle = Obj("Bubbles", active: false);
        var hunger = player.AddComponent<AclikSistemi>();
        hunger._amim = anim;
        hunger._canObject = Bar("HungerBar");
        hunger._effect = new AudioClip();
        hunger._debug = Obj("DebugText", "debug").AddComponent<Text>();
        var cubes = player.AddComponent<SetActiveCube>();
        cubes.fpsParent = Hand("FpsHand", fps);
        cubes.tpsParent = Hand("TpsHand", player);

        if (builder)
        {
            var b = player.AddComponent<Builder>();
            b.cursor = Prefab("Cursor");
            b._tnt = Prefab("TNT");
            b.anim = anim;
            b.kirmaSes = Obj("BreakSound");
            b.kirmaSes.AddComponent<AudioSource>();
            b.kirmaAudioClip = new AudioClip[7];
            b.kirEfekt = Prefab("Drop");
            b.kirEfekt.tag = "drop";
            b.kirEfekt.AddComponent<PickUpItem>();
            var effects = b.kirEfekt.AddComponent<setEffecs>();
            effects._effect = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                b.kirmaAudioClip[i] = new AudioClip();
                effects._effect[i] = Obj("Effect" + i, parent: b.kirEfekt, active: false);
            }
            b._icon = Obj("ItemIcon");
            b.HasarCanvas = Prefab("DamageNumber");
            b.HasarCanvas.AddComponent<HasarCanvas>();
            Obj("Text", parent: b.HasarCanvas).AddComponent<Text>();
            b.pozdeger = 2;
            b.binekinbuton = Obj("DismountButton");
        }
        player.SetActive(true);
        return player;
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
