// Replacement of the voxel engine, written from its callers here: the IMGUI screen base and layout scopes,
// the pause screen's world name, the chunk builder (a renderer: plain stand-in) and the character's box.
using System;
using UnityEngine;

public class GUIScreen : MonoBehaviour
{
    /// <summary>Switches this screen off and screen T on, on the same object, adding it when missing.</summary>
    public void SetScreen<T>() where T : GUIScreen
    {
        enabled = false;
        T next = GetComponent<T>() ?? gameObject.AddComponent<T>();
        next.enabled = true;
    }
}

// Layout scopes: nothing is drawn here.
public class AreaLayout : IDisposable { public AreaLayout(Rect rect) { } public void Dispose() { } }
public class HorizontalLayout : IDisposable { public HorizontalLayout(float before, float after) { } public void Dispose() { } }
public class VerticalLayout : IDisposable { public VerticalLayout(float before, float after) { } public void Dispose() { } }

public class PauseGUI
{
    /// <summary>The world being played.</summary>
    public static string worldName;
}

/// <summary>Builds the chunk meshes for the renderer: plain stand-in, nothing is built.</summary>
public class RuntimeBuilder : MonoBehaviour { }

public class CharacterCollider : MonoBehaviour
{
    /// <summary>The centre of the character's box.</summary>
    public Vector3 pos;
}

public class Contact { }

public static class BoxCollision
{
    const float HalfWidth = 0.3f, HalfHeight = 1;

    /// <summary>A contact when the unit cell at that corner overlaps the character's box, null when not.</summary>
    public static Contact GetContactBoxCharacter(Vector3 blockPos, CharacterCollider collider)
    {
        Vector3 p = collider.pos;
        bool overlap = blockPos.x < p.x + HalfWidth && p.x - HalfWidth < blockPos.x + 1
            && blockPos.y < p.y + HalfHeight && p.y - HalfHeight < blockPos.y + 1
            && blockPos.z < p.z + HalfWidth && p.z - HalfWidth < blockPos.z + 1;
        return overlap ? new Contact() : null;
    }
}
