// Replacement of the voxel engine, written from its callers here: cells, blocks and the block set, which is
// read from Resources/BlockSet.txt (one block a line: name, id, type, break power, kind).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public struct Vector3i
{
    public int x, y, z;
    public Vector3i(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3i operator +(Vector3i a, Vector3i b) { return new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z); }
    /// <summary>The cell's lower corner.</summary>
    public static explicit operator Vector3(Vector3i v) { return new Vector3(v.x, v.y, v.z); }
}

public enum BlockDirection { FORWARD, BACKWARD, RIGHT, LEFT }

public class Block
{
    public string name;
    public int blockID;
    public int _type;
    public float _power;
    /// <summary>Liquids (water) fill a cell without being solid.</summary>
    internal bool liquid;
    public virtual bool IsSolid() { return !liquid; }
}

/// <summary>A plant: drawn as two crossed quads, never solid.</summary>
public class CrossBlock : Block
{
    public override bool IsSolid() { return false; }
}

/// <summary>One cell's content; the default value is the empty cell.</summary>
public struct DataBlock
{
    public Block block;
    public BlockDirection direction;
    public DataBlock(Block block, BlockDirection direction) { this.block = block; this.direction = direction; }
    public int blockID { get { return block == null ? 0 : block.blockID; } }
    internal bool IsEmpty() { return block == null; }
}

public class BlockSet : MonoBehaviour
{
    static BlockSet _instance;
    readonly List<Block> blocks = new List<Block>();

    /// <summary>Made on first use, on its own object.</summary>
    public static BlockSet instance
    {
        get
        {
            if (!_instance)
            {
                _instance = new GameObject("BlockSet").AddComponent<BlockSet>();
                foreach (string line in Encoding.UTF8.GetString(Resources.Load<TextAsset>("BlockSet").bytes).Split('\n'))
                {
                    string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length < 5 || f[0].StartsWith("#")) continue;
                    Block b = f[4] == "cross" ? new CrossBlock() : new Block { liquid = f[4] == "liquid" };
                    b.name = f[0];
                    b.blockID = int.Parse(f[1]);
                    b._type = int.Parse(f[2]);
                    b._power = float.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture);
                    _instance.blocks.Add(b);
                }
            }
            return _instance;
        }
    }

    public Block GetBlock(string name) { return blocks.Find(b => b.name == name); }
}
