// Stand-in for what Unity's Object.Instantiate does: copies a GameObject tree (names, tags, layers, active flags,
// transforms, components) and each component's serialised fields: public or [SerializeField] fields of the game's
// types (every field of the stand-ins' own types), values, arrays, lists and [Serializable] classes copied deeply,
// references to objects inside the copied tree pointed at their copies. The copy wakes up when all is in place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

        public static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var root = new GameObject(src.name + "(Clone)");
            root.mAsset = true;
            CopyTree(src, root, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            Transform t = root.transform;
            if (parent != null)
            {
                t.SetParent(parent, worldStays);
            }
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            root.mAsset = false;
            if (root.activeInHierarchy)
            {
                root.ActiveChanged(true);
            }
            return (T)map[original];
        }

        private static void CopyTree(GameObject src, GameObject dst, Dictionary<object, object> map)
        {
            map[src] = dst;
            dst.tag = src.tag;
            dst.layer = src.layer;
            if (!src.activeSelf)
            {
                dst.SetActive(false);
            }
            foreach (Component c in src.mComponents)
            {
                Component copy = dst.Attach(c.GetType());
                if (copy is Transform t)
                {
                    t.CopyFrom((Transform)c);
                }
                else if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.mChildren)
            {
                var go = new GameObject(child.name);
                go.transform.SetParent(dst.transform, false);
                CopyTree(child.gameObject, go, map);
            }
        }

        private static FieldInfo[] Fields(Type type)
        {
            if (!sFields.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                    {
                        continue;
                    }
                    bool standIn = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)
                            && (standIn || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                sFields[type] = fields;
            }
            return fields;
        }

        private static bool Serializable(Type t)
        {
            // Any struct counts here, though Unity serialises a custom struct only when it is
            // [Serializable]. A struct is copied as a whole, so arrays or lists inside it stay
            // shared with the original.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Jagged arrays and lists of arrays or lists pass here and are copied, while Unity
                // does not serialise such nested containers.
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                f.SetValue(dst, Copy(f.GetValue(src), map, depth));
            }
        }

        private static object Copy(object value, Dictionary<object, object> map, int depth)
        {
            // A null plain-class field stays null in the copy. Unity's serialiser would fill a
            // [Serializable] class field with a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (depth > 8)
            {
                return null;
            }
            if (value is Array arr)
            {
                var a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    a.SetValue(Copy(arr.GetValue(i), map, depth + 1), i);
                }
                return a;
            }
            Type vt = value.GetType();
            if (value is IList list)
            {
                var l = (IList)Activator.CreateInstance(vt);
                foreach (object item in list)
                {
                    l.Add(Copy(item, map, depth + 1));
                }
                return l;
            }
            object copy;
            try
            {
                // The copy takes the value's own runtime type, so a derived object in a base-typed
                // field stays derived. Unity, without [SerializeReference], rebuilds it as the
                // field's declared type.
                copy = Activator.CreateInstance(vt, true);
            }
            catch (MissingMethodException)
            {
                copy = RuntimeHelpers.GetUninitializedObject(vt);
            }
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
