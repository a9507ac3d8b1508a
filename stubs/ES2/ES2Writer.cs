// Replacement for Easy Save 2's ES2Writer: writes values into a buffer that becomes one tag of a
// save file when the writer is disposed (unless a write failed). Encoding, little-endian:
// - value types (bool, numbers, char, DateTime as ToBinary, TimeSpan as ticks, enums as int64,
//   structs field by field): the bare value;
// - anything else starts with one byte: 0 null, 1 of the declared type, 2 of another type whose
//   descriptor follows (0 name | 1 rank element | 2 generic-definition count arguments);
// - strings: BinaryWriter strings; arrays: each dimension's length, then the elements row by
//   row; lists: count, elements; dictionaries: count, key and value pairs;
// - a type with an ES2UserType_*: whatever that class writes; other classes and structs: their
//   stored fields in order (ES2Codec.Fields); an object met again inside itself is written null;
// - Unity objects: their name only (sprites and textures come back as blank ones of that name,
//   other references are left as they were); a game MonoBehaviour written by an ES2UserType or
//   saved on its own (not from inside stored fields, where it is a reference): its fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

public class ES2Writer : IDisposable
{
    public BinaryWriter writer;
    readonly MemoryStream stream = new MemoryStream();
    readonly string path;
    readonly HashSet<object> open = new HashSet<object>(ReferenceEqualityComparer.Instance);
    int depth;
    bool failed, done;

    ES2Writer(string path)
    {
        this.path = path;
        writer = new BinaryWriter(stream, Encoding.UTF8);
    }
    public static ES2Writer Create(string path) { return new ES2Writer(path); }

    public void Write<T>(T param) { Guarded(param, typeof(T)); }
    public void Write<T>(T[] param) { Guarded(param, typeof(T[])); }
    public void Write<T>(List<T> param) { Guarded(param, typeof(List<T>)); }
    public void Write<K, V>(Dictionary<K, V> param) { Guarded(param, typeof(Dictionary<K, V>)); }

    void Guarded(object v, Type t)
    {
        try { Encode(v, t); }
        catch { failed = true; throw; }
    }

    /// <summary>A value saved on its own: a type with an ES2UserType is written by it without a null marker.</summary>
    internal void WriteTop(object v, Type t)
    {
        ES2Type user = ES2Codec.UserType(t);
        if (user == null || v == null) { Guarded(v, t); return; }
        try { user.Write(v, this); }
        catch { failed = true; throw; }
    }

    public void Dispose()
    {
        if (done) return;
        done = true;
        writer.Flush();
        if (!failed) ES2File.Put(path, stream.ToArray());
    }

    void Encode(object v, Type declared)
    {
        if (ES2Codec.IsValue(declared)) { Payload(v, declared); return; }
        if (v == null || v is Delegate || (v is UnityEngine.Object u && u == null)) { writer.Write((byte)0); return; }
        Type t = Nullable.GetUnderlyingType(declared) ?? v.GetType();
        bool tracked = !t.IsValueType && !(v is string);
        if (tracked && !open.Add(v)) { writer.Write((byte)0); return; }
        if (t == declared || t == Nullable.GetUnderlyingType(declared)) writer.Write((byte)1);
        else { writer.Write((byte)2); Describe(t); }
        Payload(v, t);
        if (tracked) open.Remove(v);
    }

    void Describe(Type t)
    {
        if (t.IsArray) { writer.Write((byte)1); writer.Write(t.GetArrayRank()); Describe(t.GetElementType()); }
        else if (t.IsGenericType)
        {
            Type[] args = t.GetGenericArguments();
            writer.Write((byte)2); writer.Write(t.GetGenericTypeDefinition().FullName); writer.Write(args.Length);
            foreach (Type a in args) Describe(a);
        }
        else { writer.Write((byte)0); writer.Write(t.FullName); }
    }

    void Payload(object v, Type t)
    {
        switch (ES2Codec.Kind(t))
        {
            case ES2Kind.Bool: writer.Write((bool)v); break;
            case ES2Kind.Byte: writer.Write((byte)v); break;
            case ES2Kind.SByte: writer.Write((sbyte)v); break;
            case ES2Kind.Char: writer.Write((ushort)(char)v); break;
            case ES2Kind.Int16: writer.Write((short)v); break;
            case ES2Kind.UInt16: writer.Write((ushort)v); break;
            case ES2Kind.Int32: writer.Write((int)v); break;
            case ES2Kind.UInt32: writer.Write((uint)v); break;
            case ES2Kind.Int64: writer.Write((long)v); break;
            case ES2Kind.UInt64: writer.Write((ulong)v); break;
            case ES2Kind.Single: writer.Write((float)v); break;
            case ES2Kind.Double: writer.Write((double)v); break;
            case ES2Kind.Decimal: writer.Write((decimal)v); break;
            case ES2Kind.String: writer.Write((string)v); break;
            case ES2Kind.DateTime: writer.Write(((DateTime)v).ToBinary()); break;
            case ES2Kind.TimeSpan: writer.Write(((TimeSpan)v).Ticks); break;
            case ES2Kind.Enum:
                writer.Write(Enum.GetUnderlyingType(t) == typeof(ulong) ? unchecked((long)Convert.ToUInt64(v)) : Convert.ToInt64(v));
                break;
            case ES2Kind.Array:
            {
                var a = (Array)v;
                Type e = t.GetElementType();
                for (int d = 0; d < a.Rank; d++) writer.Write(a.GetLength(d));
                foreach (object x in a) Encode(x, e);
                break;
            }
            case ES2Kind.List:
            {
                var l = (IList)v;
                Type e = ES2Codec.Generic(t, typeof(List<>))[0];
                writer.Write(l.Count);
                foreach (object x in l) Encode(x, e);
                break;
            }
            case ES2Kind.Dictionary:
            {
                var d = (IDictionary)v;
                Type[] kv = ES2Codec.Generic(t, typeof(Dictionary<,>));
                writer.Write(d.Count);
                foreach (DictionaryEntry x in d) { Encode(x.Key, kv[0]); Encode(x.Value, kv[1]); }
                break;
            }
            case ES2Kind.User: ES2Codec.UserType(t).Write(v, this); break;
            case ES2Kind.Behaviour when depth == 0: Fields(v, t); break;
            case ES2Kind.Behaviour:
            case ES2Kind.UnityObject: writer.Write(((UnityEngine.Object)v).name ?? ""); break;
            case ES2Kind.Fields: Fields(v, t); break;
            default: throw new IOException("ES2: cannot write a value of type " + t);
        }
    }

    void Fields(object v, Type t)
    {
        depth++;
        try { foreach (FieldInfo f in ES2Codec.Fields(t)) Encode(f.GetValue(v), f.FieldType); }
        finally { depth--; }
    }
}
