// Replacement for Easy Save 2's ES2Type, the base of the game's ES2UserType_* serializers, and
// for its type lookup: ES2Codec finds, by reflection, the ES2Type subclass whose base
// constructor names a type, and keeps one instance per type (ES2UserType_Game keeps its load
// stage in its instance). It also says how every other type is encoded (see ES2Writer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public abstract class ES2Type
{
    public Type type;
    protected ES2Type(Type type) { this.type = type; }
    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public virtual void Read(ES2Reader reader, object c) { }
}

enum ES2Kind
{
    Bool, Byte, SByte, Char, Int16, UInt16, Int32, UInt32, Int64, UInt64, Single, Double, Decimal,
    String, DateTime, TimeSpan, Enum, Nullable, Array, List, Dictionary, User, UnityObject, Behaviour,
    Fields, Abstract
}

static class ES2Codec
{
    static Dictionary<Type, ES2Type> userTypes;
    static readonly Dictionary<Type, ES2Kind> kinds = new Dictionary<Type, ES2Kind>();
    static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
    static readonly Dictionary<string, Type> names = new Dictionary<string, Type>();
    static readonly Dictionary<Type, ES2Kind> simple = new Dictionary<Type, ES2Kind>
    {
        { typeof(bool), ES2Kind.Bool }, { typeof(byte), ES2Kind.Byte }, { typeof(sbyte), ES2Kind.SByte },
        { typeof(char), ES2Kind.Char }, { typeof(short), ES2Kind.Int16 }, { typeof(ushort), ES2Kind.UInt16 },
        { typeof(int), ES2Kind.Int32 }, { typeof(uint), ES2Kind.UInt32 }, { typeof(long), ES2Kind.Int64 },
        { typeof(ulong), ES2Kind.UInt64 }, { typeof(float), ES2Kind.Single }, { typeof(double), ES2Kind.Double },
        { typeof(decimal), ES2Kind.Decimal }, { typeof(string), ES2Kind.String }, { typeof(DateTime), ES2Kind.DateTime },
        { typeof(TimeSpan), ES2Kind.TimeSpan },
    };

    internal static void Init()
    {
        if (userTypes != null) return;
        var found = new Dictionary<Type, ES2Type>();
        Assembly own = typeof(ES2Type).Assembly;
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (a != own && !a.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name)) continue;
            Type[] ts;
            try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type t in ts)
                if (!t.IsAbstract && typeof(ES2Type).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var es2 = (ES2Type)Activator.CreateInstance(t);
                    if (es2.type != null && !found.ContainsKey(es2.type)) found[es2.type] = es2;
                }
        }
        userTypes = found;
    }

    internal static ES2Type UserType(Type t)
    {
        Init();
        return userTypes.TryGetValue(t, out ES2Type u) ? u : null;
    }

    internal static bool IsValue(Type t) { return t.IsValueType && Nullable.GetUnderlyingType(t) == null; }

    /// <summary>
    /// Kinds are worked out once per type and cached. A class or struct with no ES2Type still gets
    /// a kind here (Behaviour or Fields) and is saved through its fields by reflection, whereas
    /// Easy Save 2 refuses a type that no ES2Type handles.
    /// </summary>
    internal static ES2Kind Kind(Type t)
    {
        if (kinds.TryGetValue(t, out ES2Kind k)) return k;
        if (simple.TryGetValue(t, out k)) { }
        else if (t.IsEnum) k = ES2Kind.Enum;
        else if (Nullable.GetUnderlyingType(t) != null) k = ES2Kind.Nullable;
        else if (t.IsArray) k = ES2Kind.Array;
        else if (UserType(t) != null) k = ES2Kind.User;
        else if (typeof(UnityEngine.MonoBehaviour).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("UnityEngine")) k = ES2Kind.Behaviour;
        else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) k = ES2Kind.UnityObject;
        else if (Generic(t, typeof(List<>)) != null) k = ES2Kind.List;
        else if (Generic(t, typeof(Dictionary<,>)) != null) k = ES2Kind.Dictionary;
        else if (t == typeof(object) || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) k = ES2Kind.Abstract;
        else k = ES2Kind.Fields;
        return kinds[t] = k;
    }

    /// <summary>The type arguments of the generic base (List&lt;&gt; or Dictionary&lt;,&gt;) that t is or derives from.</summary>
    internal static Type[] Generic(Type t, Type definition)
    {
        for (; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition() == definition) return t.GetGenericArguments();
        return null;
    }

    /// <summary>
    /// The stored fields of a type without an ES2UserType, as Unity's serializer picks them: public
    /// or [SerializeField] instance fields (and public auto-properties' backing fields), not
    /// readonly, [NonSerialized] or delegates; base class first, in declaration order.
    /// </summary>
    internal static FieldInfo[] Fields(Type t)
    {
        if (fields.TryGetValue(t, out FieldInfo[] f)) return f;
        var chain = new List<Type>();
        for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType) && (b == t || !(b.Namespace ?? "").StartsWith("UnityEngine")); b = b.BaseType)
            chain.Insert(0, b);
        var list = new List<FieldInfo>();
        foreach (Type b in chain)
            list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(x => !x.IsInitOnly && !x.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(x.FieldType) && !x.FieldType.IsPointer &&
                            (x.IsPublic || x.IsDefined(typeof(UnityEngine.SerializeField), false) || PublicAutoProperty(b, x)))
                .OrderBy(x => x.MetadataToken));
        return fields[t] = list.ToArray();
    }

    static bool PublicAutoProperty(Type owner, FieldInfo f)
    {
        if (!f.Name.StartsWith("<") || !f.Name.EndsWith(">k__BackingField")) return false;
        PropertyInfo p = owner.GetProperty(f.Name.Substring(1, f.Name.Length - 17), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        return p != null && p.GetMethod != null && p.GetMethod.IsPublic;
    }

    internal static object Create(Type t)
    {
        if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            return Activator.CreateInstance(t, true);
        return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
    }

    internal static Type Resolve(string name)
    {
        if (names.TryGetValue(name, out Type t)) return t;
        t = Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
        if (t == null) throw new System.IO.IOException("ES2: unknown type " + name);
        return names[name] = t;
    }
}
