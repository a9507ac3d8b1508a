// Replacement for Easy Save 2's ES2Reader: reads back, in the same order, what ES2Writer wrote
// (encoding described in ES2Writer.cs). `reader` is the BinaryReader over one tag's bytes; its
// stream positions are the same each time the same tag is opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

public class ES2Reader : IDisposable
{
    public BinaryReader reader;
    /// <summary>Read in place of a Unity object reference that is not stored: the field keeps its value.</summary>
    internal static readonly object Keep = new object();
    int depth;

    ES2Reader(byte[] data) { reader = new BinaryReader(new MemoryStream(data, false), Encoding.UTF8); }
    internal static ES2Reader Open(string path) { return new ES2Reader(ES2File.Get(path)); }

    public T Read<T>() { return (T)Plain(Decode(typeof(T))); }
    public T[] ReadArray<T>() { return (T[])Decode(typeof(T[])); }
    public T[,] Read2DArray<T>() { return (T[,])Decode(typeof(T[,])); }
    public T[,,] Read3DArray<T>() { return (T[,,])Decode(typeof(T[,,])); }
    public List<T> ReadList<T>() { return (List<T>)Decode(typeof(List<T>)); }
    public Dictionary<K, V> ReadDictionary<K, V>() { return (Dictionary<K, V>)Decode(typeof(Dictionary<K, V>)); }

    public void Dispose() { reader.Dispose(); }

    internal static object Plain(object v) { return v == Keep ? null : v; }

    internal object ReadTop(Type t)
    {
        ES2Type user = ES2Codec.UserType(t);
        return user != null ? user.Read(this) : Decode(t);
    }

    object Decode(Type declared)
    {
        if (ES2Codec.IsValue(declared)) return Payload(declared);
        byte flag = reader.ReadByte();
        if (flag == 0) return null;
        if (flag == 2) return Payload(Describe());
        if (flag != 1) throw new IOException("ES2: bad value marker " + flag + " at " + (reader.BaseStream.Position - 1));
        return Payload(Nullable.GetUnderlyingType(declared) ?? declared);
    }

    Type Describe()
    {
        switch (reader.ReadByte())
        {
            case 0: return ES2Codec.Resolve(reader.ReadString());
            case 1:
            {
                int rank = reader.ReadInt32();
                Type e = Describe();
                return rank == 1 ? e.MakeArrayType() : e.MakeArrayType(rank);
            }
            default:
            {
                Type def = ES2Codec.Resolve(reader.ReadString());
                var args = new Type[reader.ReadInt32()];
                for (int i = 0; i < args.Length; i++) args[i] = Describe();
                return def.MakeGenericType(args);
            }
        }
    }

    object Payload(Type t)
    {
        switch (ES2Codec.Kind(t))
        {
            case ES2Kind.Bool: return reader.ReadBoolean();
            case ES2Kind.Byte: return reader.ReadByte();
            case ES2Kind.SByte: return reader.ReadSByte();
            case ES2Kind.Char: return (char)reader.ReadUInt16();
            case ES2Kind.Int16: return reader.ReadInt16();
            case ES2Kind.UInt16: return reader.ReadUInt16();
            case ES2Kind.Int32: return reader.ReadInt32();
            case ES2Kind.UInt32: return reader.ReadUInt32();
            case ES2Kind.Int64: return reader.ReadInt64();
            case ES2Kind.UInt64: return reader.ReadUInt64();
            case ES2Kind.Single: return reader.ReadSingle();
            case ES2Kind.Double: return reader.ReadDouble();
            case ES2Kind.Decimal: return reader.ReadDecimal();
            case ES2Kind.String: return reader.ReadString();
            case ES2Kind.DateTime: return DateTime.FromBinary(reader.ReadInt64());
            case ES2Kind.TimeSpan: return new TimeSpan(reader.ReadInt64());
            case ES2Kind.Enum: return Enum.ToObject(t, reader.ReadInt64());
            case ES2Kind.Array:
            {
                var lengths = new int[t.GetArrayRank()];
                for (int d = 0; d < lengths.Length; d++) lengths[d] = reader.ReadInt32();
                Type e = t.GetElementType();
                Array a = Array.CreateInstance(e, lengths);
                var index = new int[lengths.Length];
                for (int n = 0; n < a.Length; n++)
                {
                    a.SetValue(Plain(Decode(e)), index);
                    for (int d = index.Length - 1; d >= 0 && ++index[d] == lengths[d]; d--) if (d > 0) index[d] = 0;
                }
                return a;
            }
            case ES2Kind.List:
            {
                var l = (IList)ES2Codec.Create(t);
                Type e = ES2Codec.Generic(t, typeof(List<>))[0];
                for (int n = reader.ReadInt32(); n > 0; n--) l.Add(Plain(Decode(e)));
                return l;
            }
            case ES2Kind.Dictionary:
            {
                var d = (IDictionary)ES2Codec.Create(t);
                Type[] kv = ES2Codec.Generic(t, typeof(Dictionary<,>));
                for (int n = reader.ReadInt32(); n > 0; n--)
                {
                    object k = Plain(Decode(kv[0]));
                    d[k] = Plain(Decode(kv[1]));
                }
                return d;
            }
            case ES2Kind.User: return ES2Codec.UserType(t).Read(this);
            case ES2Kind.Behaviour when depth == 0:
            {
                // A game component is not created from a save: its stored fields go into the loaded one.
                object target = UnityEngine.Object.FindObjectOfType(t) ?? UnityEngine.Engine.SceneObjects()
                    .SelectMany(g => g.GetComponents<UnityEngine.Component>()).FirstOrDefault(c => t.IsInstanceOfType(c));
                Fields(target, t);
                return target ?? Keep;
            }
            case ES2Kind.Behaviour:
            case ES2Kind.UnityObject:
            {
                string name = reader.ReadString();
                // Only a name comes back here: a sprite or texture is rebuilt as a blank 4 by 4
                // texture with that name, whereas Easy Save 2 stores a texture's pixels and
                // restores them.
                if (t == typeof(UnityEngine.Sprite))
                    return UnityEngine.Sprite.Create(new UnityEngine.Texture2D(4, 4) { name = name }, new UnityEngine.Rect(0, 0, 4, 4), new UnityEngine.Vector2(0.5f, 0.5f));
                if (t == typeof(UnityEngine.Texture2D) || t == typeof(UnityEngine.Texture)) return new UnityEngine.Texture2D(4, 4) { name = name };
                return Keep;
            }
            // A type with no ES2Type is built and filled field by field through reflection in this
            // stub; Easy Save 2 loads such a type only through an ES2Type made for it.
            case ES2Kind.Fields:
            {
                object o = ES2Codec.Create(t);
                Fields(o, t);
                return o;
            }
            default: throw new IOException("ES2: cannot read a value of type " + t);
        }
    }

    void Fields(object o, Type t)
    {
        depth++;
        try
        {
            foreach (FieldInfo f in ES2Codec.Fields(t))
            {
                object v = Decode(f.FieldType);
                if (o != null && v != Keep) f.SetValue(o, v);
            }
        }
        finally { depth--; }
    }
}
