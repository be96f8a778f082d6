global using static Scenes;
using System;
using System.Reflection;
using UnityEngine;

// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and the game's static state as a new run has it, and fails when a script threw.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset("Game");
        mainMenuManager._gameMode = 0;
        PanelActivator.canMove = true;
        BlokManager.sira = 0;
        UseButtonBridge._obj = null;
        PauseGUI.worldName = "World";
        Builder._isAvaible = true;
        Builder._isAlet = false;
        healthSystem._isDeath = false;
        silahlar._silahPower = 1;
        CameraShake.started = CameraShake._canDus = false;
    }

    public void Dispose() { Xunit.Assert.Empty(Host.errors); }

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

    /// <summary>A creature standing at pos with its controller, motor, swimming check, animator and voice.</summary>
    protected static T Creature<T>(Vector3 pos, Action<T> setup, bool motor = true) where T : MonoBehaviour
    {
        GameObject go = Obj(typeof(T).Name, "inek", active: false);
        go.transform.position = pos;
        go.AddComponent<CharacterController>();
        if (motor) go.AddComponent<CharacterMotor>();
        go.AddComponent<CharacterMotorSwimming>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        GameObject ray = Obj("RayPoint", parent: go);
        ray.transform.localPosition = new Vector3(0, 0, 0.4f);
        T ai = go.AddComponent<T>();
        foreach (string f in new[] { "rayPoint", "_et", "ses" })
            if (ai.GetType().GetField(f) != null) Set(ai, f, f == "rayPoint" ? ray.transform : f == "_et" ? (object)Prefab("Meat").transform : new AudioClip());
        setup(ai);
        go.SetActive(true);
        return ai;
    }

    /// <summary>A resting animal tagged "inek": its AI and motor are switched off, messages still reach it.</summary>
    protected static GameObject Cow(Vector3 pos)
    {
        return Creature<animalsAI>(pos, a => { a.enabled = false; a._renders = new Renderer[0]; a.GetComponent<CharacterMotor>().enabled = false; }).gameObject;
    }
}
