// Replacement for Easy Save 2's ES2 class (own code, own file format): ES2.Init/Save/Load/
// Exists/Delete on "file?tag=name" paths. A relative file name lives under
// UnityEngine.Application.persistentDataPath. A path without a tag uses the tag "".
//
// On-disk format (ES2File): "ES2R", int32 format version (1), int32 tag count, then for each
// tag: its name (BinaryWriter string), int32 length and that many bytes, the bytes being what an
// ES2Writer produced for the tag (see ES2Writer for the value encoding). Saving a tag rewrites
// the file through a temporary file, replacing that tag and keeping the others.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public static class ES2
{
    public static void Init() { ES2Codec.Init(); }

    public static void Save<T>(T data, string path) { Save(data, typeof(T), path); }
    public static void Save<T>(T[] data, string path) { Save(data, typeof(T[]), path); }
    public static void Save<T>(List<T> data, string path) { Save(data, typeof(List<T>), path); }
    public static void Save<K, V>(Dictionary<K, V> data, string path) { Save(data, typeof(Dictionary<K, V>), path); }
    static void Save(object data, Type type, string path)
    {
        using (ES2Writer w = ES2Writer.Create(path)) w.WriteTop(data, type);
    }

    /// <summary>Throws when the file or the tag is missing, as Easy Save does.</summary>
    public static T Load<T>(string path)
    {
        using (ES2Reader r = ES2Reader.Open(path)) return (T)ES2Reader.Plain(r.ReadTop(typeof(T)));
    }

    public static bool Exists(string path)
    {
        ES2File.Split(path, out string file, out string tag, out bool tagged);
        if (!File.Exists(file)) return false;
        return !tagged || ES2File.Load(file).ContainsKey(tag);
    }

    public static void Delete(string path)
    {
        ES2File.Split(path, out string file, out string tag, out bool tagged);
        if (!File.Exists(file)) return;
        if (!tagged) { File.Delete(file); return; }
        Dictionary<string, byte[]> tags = ES2File.Load(file);
        if (tags.Remove(tag)) ES2File.Store(file, tags);
    }
}

/// <summary>The file of tagged sections described at the top of ES2.cs.</summary>
static class ES2File
{
    const string Magic = "ES2R";
    const int Version = 1;

    internal static void Split(string path, out string file, out string tag, out bool tagged)
    {
        int q = path.IndexOf('?');
        file = Path.Combine(UnityEngine.Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
        tag = "";
        tagged = false;
        if (q < 0) return;
        foreach (string p in path.Substring(q + 1).Split('&'))
            if (p.StartsWith("tag=")) { tag = Uri.UnescapeDataString(p.Substring(4)); tagged = true; }
    }

    internal static Dictionary<string, byte[]> Load(string file)
    {
        var tags = new Dictionary<string, byte[]>();
        using (var r = new BinaryReader(File.OpenRead(file), Encoding.UTF8))
        {
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != Magic || r.ReadInt32() != Version)
                throw new IOException("ES2: " + file + " is not a save file of this format");
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                string tag = r.ReadString();
                tags[tag] = r.ReadBytes(r.ReadInt32());
            }
        }
        return tags;
    }

    internal static byte[] Get(string path)
    {
        Split(path, out string file, out string tag, out _);
        if (!File.Exists(file)) throw new FileNotFoundException("ES2: no file " + file, file);
        if (!Load(file).TryGetValue(tag, out byte[] data)) throw new IOException("ES2: no tag '" + tag + "' in " + file);
        return data;
    }

    internal static void Put(string path, byte[] data)
    {
        Split(path, out string file, out string tag, out _);
        Dictionary<string, byte[]> tags = File.Exists(file) ? Load(file) : new Dictionary<string, byte[]>();
        tags[tag] = data;
        Store(file, tags);
    }

    internal static void Store(string file, Dictionary<string, byte[]> tags)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        string tmp = file + ".tmp";
        using (var w = new BinaryWriter(File.Create(tmp), Encoding.UTF8))
        {
            w.Write(Encoding.ASCII.GetBytes(Magic));
            w.Write(Version);
            w.Write(tags.Count);
            foreach (KeyValuePair<string, byte[]> t in tags) { w.Write(t.Key); w.Write(t.Value.Length); w.Write(t.Value); }
        }
        File.Move(tmp, file, true);
    }
}
