using System;
using System.Reflection;
using UnityEngine;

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
}
