// Stand-in for what Unity's serializer does for a component: inspector fields of Unity object
// types that no asset fills here get blank placeholders (named after the field), arrays and lists
// of them start empty, and Instantiate copies the serialized fields with references into the
// cloned hierarchy pointed at the clones. A field that the game's code itself assigns (outside
// constructors) was not filled in the inspector, so it starts null as the scene left it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    static class Placeholders
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Serialized(Type t)
        {
            if (fields.TryGetValue(t, out FieldInfo[] f)) return f;
            var list = new List<FieldInfo>();
            for (Type b = t; b != null && b.Assembly == t.Assembly && b.Namespace != "UnityEngine" && !(b.Namespace ?? "").StartsWith("UnityEngine."); b = b.BaseType)
                list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => !x.IsInitOnly && !x.IsNotSerialized && (x.IsPublic || x.IsDefined(typeof(SerializeField), false))));
            return fields[t] = list.ToArray();
        }

        static HashSet<FieldInfo> assigned;
        static readonly Dictionary<short, OpCode> opcodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

        /// <summary>The fields that some method of the game (not a constructor, not the host) stores into.</summary>
        static bool AssignedByCode(FieldInfo field)
        {
            if (assigned == null)
            {
                assigned = new HashSet<FieldInfo>();
                foreach (Type t in field.DeclaringType.Assembly.GetTypes().Where(t => t.Name != "Host" && t.Name != "Program"))
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        Scan(m);
            }
            return assigned.Contains(field);
        }
        static void Scan(MethodInfo m)
        {
            byte[] il;
            try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch { return; }
            if (il == null) return;
            for (int i = 0; i < il.Length;)
            {
                short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
                if (!opcodes.TryGetValue(v, out OpCode op)) return;
                i += op.Size;
                if (op == OpCodes.Stfld)
                    try { assigned.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i), m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null, null)); } catch { }
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: i += 4; break;
                }
            }
        }

        static bool IsGameBehaviour(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Namespace == null;
        }

        public static void Fill(Component c)
        {
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null || AssignedByCode(f)) continue;
                Type t = f.FieldType;
                object v = null;
                if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType())) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0])) v = Activator.CreateInstance(t);
                else if (typeof(Events.UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) v = Activator.CreateInstance(t);
                else if (typeof(Object).IsAssignableFrom(t)) v = Make(c, f.Name, t);
                if (v != null) f.SetValue(c, v);
            }
        }

        static object Make(Component owner, string name, Type t)
        {
            bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
            if (t == typeof(GameObject))
                return prefab ? new GameObject(name, true) : Engine.Blank(name, owner.transform);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (IsGameBehaviour(t) && !prefab) return Object.FindObjectOfType(t);
                if (t.IsAbstract) return null;
                GameObject g = prefab ? new GameObject(name, true) : Engine.Blank(name, owner.transform);
                return t == typeof(Transform) || t == typeof(RectTransform) ? g.transform : g.GetComponent(t);
            }
            if (t.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        public static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(src.GetType()))
            {
                // A type Unity does not serialize (a dictionary, a plain class) keeps the clone's own new value.
                if (!Serializes(f.FieldType)) continue;
                object v = f.GetValue(src);
                // Each clone gets a new empty event, so no listener on the source is carried over,
                // whereas Unity's Instantiate copies an event's persistent listeners.
                if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                else v = Map(v, map);
                f.SetValue(dst, v);
            }
            if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (!(t.Namespace ?? "").StartsWith("UnityEngine")) continue;
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && !typeof(Events.UnityEventBase).IsAssignableFrom(p.PropertyType))
                        p.SetValue(dst, Map(p.GetValue(src), map));
            }
        }

        static bool Serializes(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializes(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializes(t.GetGenericArguments()[0]);
            string ns = t.Namespace ?? "";
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || ns.StartsWith("UnityEngine") || (t.IsSerializable && !ns.StartsWith("System"));
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) copy.Add(Map(x, map));
                return copy;
            }
            return v;
        }
    }
}
