// Replacement of the Easy Save 2 asset, written from its callers here: values are kept in files under
// Application.persistentDataPath. An identifier is "file" or "file?tag=name"; a file holds one
// "tag=value" line per tag (the untagged value under the empty tag).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class ES2
{
    public static bool Exists(string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        return tag == null ? File.Exists(file) : Read(file).ContainsKey(tag);
    }

    public static T Load<T>(string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        return (T)Decode(Read(file)[tag ?? ""], typeof(T));
    }

    public static T[] LoadArray<T>(string identifier) { return Load<T[]>(identifier); }

    public static void Save<T>(T param, string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        Dictionary<string, string> values = Read(file);
        values[tag ?? ""] = Encode(param);
        // Each save rewrites the file as plain "tag=value" text lines, while Easy Save 2 writes
        // its own binary format.
        File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    static void Split(string identifier, out string file, out string tag)
    {
        int q = identifier.IndexOf("?tag=");
        file = Path.Combine(Application.persistentDataPath, q < 0 ? identifier : identifier.Substring(0, q));
        tag = q < 0 ? null : identifier.Substring(q + 5);
    }

    static Dictionary<string, string> Read(string file)
    {
        var values = new Dictionary<string, string>();
        if (File.Exists(file))
            foreach (string line in File.ReadAllLines(file))
            {
                int i = line.IndexOf('=');
                values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        return values;
    }

    /// <summary>
    /// Only byte arrays, Vector3 and formattable values such as numbers are encoded here, while
    /// Easy Save 2 also saves lists, dictionaries and many Unity types.
    /// </summary>
    static string Encode(object value)
    {
        if (value is byte[]) return Convert.ToBase64String((byte[])value);
        if (value is Vector3)
        {
            Vector3 v = (Vector3)value;
            return string.Join(" ", new[] { v.x, v.y, v.z }.Select(f => f.ToString(CultureInfo.InvariantCulture)));
        }
        return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
    }

    static object Decode(string text, Type type)
    {
        if (type == typeof(byte[])) return Convert.FromBase64String(text);
        if (type != typeof(Vector3)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        float[] f = text.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(f[0], f[1], f[2]);
    }
}
