// Replacement of the voxel engine, written from its callers here: the map of cells, the ray walk through
// them, sunlight, map files and the flat map generator. Meshes belong to the renderer and are not built.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Map : MonoBehaviour
{
    static Map _instance;
    readonly Dictionary<Vector3i, DataBlock> cells = new Dictionary<Vector3i, DataBlock>();
    internal readonly SunLightmap sunlight = new SunLightmap();

    /// <summary>Made on first use, on its own object.</summary>
    public static Map instance { get { return _instance ? _instance : (_instance = new GameObject("Map").AddComponent<Map>()); } }

    /// <summary>Characters stand on the solid cells and are stopped by them, as by the chunks' colliders.</summary>
    static Map() { Physics.cells = (min, max) => _instance ? _instance.Solids(min, max) : Enumerable.Empty<(Vector3, Vector3)>(); }

    /// <summary>The unit boxes of the solid cells that overlap the region.</summary>
    IEnumerable<(Vector3, Vector3)> Solids(Vector3 min, Vector3 max)
    {
        for (int x = Mathf.FloorToInt(min.x); x < max.x; x++)
            for (int y = Mathf.FloorToInt(min.y); y < max.y; y++)
                for (int z = Mathf.FloorToInt(min.z); z < max.z; z++)
                {
                    Block b = GetBlock(new Vector3i(x, y, z)).block;
                    if (b != null && b.IsSolid()) yield return (new Vector3(x, y, z), new Vector3(x + 1, y + 1, z + 1));
                }
    }

    public DataBlock GetBlock(Vector3i pos) { DataBlock b; cells.TryGetValue(pos, out b); return b; }
    internal void SetBlock(Vector3i pos, DataBlock block) { if (block.IsEmpty()) cells.Remove(pos); else cells[pos] = block; }
    internal void SetBlock(int x, int y, int z, string name) { SetBlock(new Vector3i(x, y, z), new DataBlock(BlockSet.instance.GetBlock(name), BlockDirection.FORWARD)); }
    internal IEnumerable<KeyValuePair<Vector3i, DataBlock>> Cells { get { return cells; } }
    internal void Clear() { cells.Clear(); }
}

public static class MapBuilder
{
    /// <summary>Sets the cell and recomputes its column's sunlight.</summary>
    public static void SetBlockAndRebuild(Map map, Vector3i pos, DataBlock block)
    {
        map.SetBlock(pos, block);
        map.sunlight.raymap.Compute(map, pos.x, pos.z);
    }
}

public static class MapRayIntersection
{
    /// <summary>Walks the cells along the ray up to the distance: the first non-empty cell is hit, the one before it adjacent.</summary>
    public static bool Raycast(Map map, Ray ray, float distance, out Vector3i hit, out Vector3i adjacent)
    {
        float[] p = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
        int[] cell = new int[3], step = new int[3];
        float[] next = new float[3], delta = new float[3];
        for (int i = 0; i < 3; i++)
        {
            cell[i] = Mathf.FloorToInt(p[i]);
            step[i] = d[i] > 0 ? 1 : -1;
            delta[i] = d[i] == 0 ? float.PositiveInfinity : Math.Abs(1 / d[i]);
            next[i] = d[i] == 0 ? float.PositiveInfinity : (d[i] > 0 ? cell[i] + 1 - p[i] : p[i] - cell[i]) * delta[i];
        }
        hit = adjacent = new Vector3i(cell[0], cell[1], cell[2]);
        for (float t = 0; t <= distance;)
        {
            hit = new Vector3i(cell[0], cell[1], cell[2]);
            if (!map.GetBlock(hit).IsEmpty()) return true;
            adjacent = hit;
            int a = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
            t = next[a];
            next[a] += delta[a];
            cell[a] += step[a];
        }
        return false;
    }
}

/// <summary>Sunlight: in each column the cells above the highest solid block are lit and are ray cells; those below get none.</summary>
public class SunLightmap
{
    public static SunLightmap instance { get { return Map.instance.sunlight; } }
    public readonly SunRayMap raymap = new SunRayMap();
    public int GetLight(Vector3i pos) { return raymap.IsRay(pos) ? 15 : 0; }
}

public class SunRayMap
{
    readonly Dictionary<(int, int), int> tops = new Dictionary<(int, int), int>();

    public bool IsRay(Vector3i pos) { int top; return !tops.TryGetValue((pos.x, pos.z), out top) || pos.y > top; }

    internal void Compute(Map map, int x, int z)
    {
        var ys = map.Cells.Where(c => c.Key.x == x && c.Key.z == z && c.Value.block.IsSolid()).Select(c => c.Key.y).ToList();
        if (ys.Count > 0) tops[(x, z)] = ys.Max();
        else tops.Remove((x, z));
    }

    internal void ComputeAll(Map map)
    {
        tops.Clear();
        foreach (var c in map.Cells)
        {
            int top;
            if (c.Value.block.IsSolid() && (!tops.TryGetValue((c.Key.x, c.Key.z), out top) || c.Key.y > top)) tops[(c.Key.x, c.Key.z)] = c.Key.y;
        }
    }
}

/// <summary>Light given off by blocks; no block of the set glows, so it is dark everywhere.</summary>
public class GlowLightmap
{
    public static readonly GlowLightmap instance = new GlowLightmap();
    public int GetLight(Vector3i pos) { return 0; }
}

public static class MapLightComputer
{
    public static void ComputeSunLight(SunLightmap lightmap, Map map) { lightmap.raymap.ComputeAll(map); }
}

public static class MapLoader
{
    /// <summary>Clears the map and fills it from a map file: one block a line, "x y z BlockName".</summary>
    public static void Import(byte[] data, string path)
    {
        Map map = Map.instance;
        map.Clear();
        foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < 4) continue;
            if (BlockSet.instance.GetBlock(f[3]) == null) throw new FormatException(path + ": unknown block " + f[3]);
            map.SetBlock(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]), f[3]);
        }
    }
}

public static class IOUtils
{
    /// <summary>The map files in Application.persistentDataPath/Saves, sorted.</summary>
    public static string[] GetSaves()
    {
        string dir = Path.Combine(Application.persistentDataPath, "Saves");
        return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
    }
}

public class FlatMapGenerator : MonoBehaviour
{
    public int size = 32, depth = 4, trees = 3;
    public float plantChance = 0.1f;

    /// <summary>Clears the map and lays a flat size x size square: stone, two layers of dirt, grass on top.</summary>
    public void GenerateTerrain(Map map)
    {
        map.Clear();
        for (int x = 0; x < size; x++)
            for (int z = 0; z < size; z++)
                for (int y = 0; y < depth; y++)
                    map.SetBlock(x, y, z, y == depth - 1 ? "Grass" : y >= depth - 3 ? "Dirt" : "Stone");
    }

    public void GeneratePlants(Map map)
    {
        for (int x = 0; x < size; x++)
            for (int z = 0; z < size; z++)
                if (UnityEngine.Random.Range(0f, 1f) < plantChance && map.GetBlock(new Vector3i(x, depth, z)).IsEmpty()) map.SetBlock(x, depth, z, "Plant");
    }

    /// <summary>A few trunks of four blocks, each under a layer of leaves.</summary>
    public void GenerateTrees(Map map)
    {
        for (int i = 0; i < trees; i++)
        {
            int x = UnityEngine.Random.Range(2, size - 2), z = UnityEngine.Random.Range(2, size - 2);
            for (int y = depth; y < depth + 4; y++) map.SetBlock(x, y, z, "Wood");
            for (int dx = -1; dx <= 1; dx++)
                for (int dz = -1; dz <= 1; dz++)
                    map.SetBlock(x + dx, depth + 4, z + dz, "Leaves");
        }
    }
}
