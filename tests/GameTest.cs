using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and the game's static state as a new run has it.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset("Game");
        mainMenuManager._gameMode = 0;
        PanelActivator.canMove = true;
        BlokManager.sira = 0;
        UseButtonBridge._obj = null;
        PauseGUI.worldName = null;
        Builder._isAvaible = true;
        Builder._isAlet = false;
        healthSystem._isDeath = false;
        silahlar._silahPower = 1;
        CameraShake.started = CameraShake._canDus = false;
    }

    /// <summary>A scene object; pass active false to set inspector values before it wakes, then SetActive(true).</summary>
    protected static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    protected static T Get<T>(object target, string field) { return (T)Field(target, field).GetValue(target); }
    protected static void Set(object target, string field, object value) { Field(target, field).SetValue(target, value); }
    static FieldInfo Field(object target, string field) { return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

    protected static Block B(string name) { return BlockSet.instance.GetBlock(name); }
    protected static void Put(int x, int y, int z, string block) { MapBuilder.SetBlockAndRebuild(Map.instance, new Vector3i(x, y, z), new DataBlock(B(block), BlockDirection.FORWARD)); }
    protected static string At(int x, int y, int z) { Block b = Map.instance.GetBlock(new Vector3i(x, y, z)).block; return b == null ? null : b.name; }

    protected static Vector2 Centre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    /// <summary>Fire1 held with one touch at the screen centre, as on the phone; false lifts both.</summary>
    protected static void Fire(bool held)
    {
        Host.mousePosition = Centre;
        if (held) Host.buttons.Add("Fire1"); else Host.buttons.Remove("Fire1");
        Host.touches = held ? new[] { new Touch { position = Centre } } : new Touch[0];
    }

    /// <summary>A short tap on the screen centre: the touch goes down for one frame and up the next.</summary>
    protected static void Tap()
    {
        Host.mousePosition = Centre;
        Host.keys.Add(KeyCode.Mouse0);
        Host.Step();
        Host.keys.Remove(KeyCode.Mouse0);
        Host.Step();
    }

    protected static GameObject Prefab(string name) { return Host.Prefab(new GameObject(name)); }

    /// <summary>
    /// The Game scene's player: tagged Player at pos, its camera (the main camera, with the blur and CameraShake) 0.6
    /// above with the given pitch, health and hunger with their bars, and Builder with the prefabs it uses. The delete
    /// slider and a quest system without rows are made first, as Builder looks them up when it wakes.
    /// </summary>
    protected static GameObject Player(Vector3 pos, float pitch = 0, bool builder = true)
    {
        GameObject slider = Obj("DeleteSlider", "DeleteSlider");
        slider.AddComponent<Slider>();
        slider.AddComponent<CanvasGroup>().alpha = 0;
        GameObject questObject = Obj("Quests", active: false);
        var quests = questObject.AddComponent<GorevSistemi>();
        quests.gorevler = new List<GorevItem>();
        quests.gorevParent = new GameObject("QuestList", typeof(RectTransform));
        quests.bildirimPanel = Obj("QuestNotice");
        quests.bildirimPanel.AddComponent<Animator>();
        questObject.SetActive(true);

        GameObject player = Obj("Player", "Player", active: false);
        player.transform.position = pos;
        GameObject cam = Obj("Camera", "MainCamera", player);
        cam.transform.localPosition = new Vector3(0, 0.6f, 0);
        cam.transform.localEulerAngles = new Vector3(pitch, 0, 0);
        cam.AddComponent<BlurOptimized>().enabled = false;
        cam.AddComponent<CameraShake>();
        var anim = player.AddComponent<Animator>();
        var tps = player.AddComponent<TPSModu>();
        tps.fpsKamera = cam.AddComponent<Camera>();
        tps.tpsKamera = Obj("TpsCamera", parent: player).AddComponent<Camera>();
        tps.anim = anim;
        player.AddComponent<AudioSource>();
        player.AddComponent<CharacterMotorSwimming>();
        player.AddComponent<CharacterCollider>();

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

    /// <summary>A resting animal tagged "inek": its AI and motor are switched off, messages still reach it.</summary>
    protected static GameObject Cow(Vector3 pos)
    {
        GameObject cow = Obj("Cow", "inek", active: false);
        cow.transform.position = pos;
        cow.AddComponent<CharacterController>();
        cow.AddComponent<CharacterMotor>().enabled = false;
        var ai = cow.AddComponent<animalsAI>();
        ai.enabled = false;
        ai._et = Prefab("Meat").transform;
        ai._renders = new Renderer[0];
        cow.SetActive(true);
        return cow;
    }
}
