// Stand-in only (no TEngine original): finds assets by name (file name without extension, any subfolder) under
// UnityEngine.AssetPaths.Root. TextAsset for any file; a blank placeholder for any Sprite; GameObjects built from a JSON description; ScriptableObjects
// populated from a JSON object of their fields. Load gives a GameObject as a cached template (an asset object, never
// active: Instantiate it); CreateGameObject builds a fresh live tree under a parent (used for UI windows).
//
// Node: {"name":"N", "active":true, "rect":{RectTransform members}, "components":[{"type":"Ns.Type","fields":{..}}],
//        "children":[nodes]}. A node has a RectTransform if it has "rect", a "RectTransform" component entry or a
// RectTransform parent. A "Transform"/"RectTransform" entry sets the node's own transform. Field values: JSON read
// into the member type (Unity structs also as arrays [x,y,..]); for members of a UnityEngine.Object type, "@" is the
// root, "@a/b" a descendant (the member's component type on it), any other string an asset loaded by that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TEngine
{
    public static class AssetLoader
    {
        private static Dictionary<string, List<string>> mIndex;
        private static readonly Dictionary<string, Object> mCache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>();

        public static Object Load(string name, Type type)
        {
            StubReset.Hook();
            string key = type.FullName + "|" + name;
            if (mCache.TryGetValue(key, out var cached) && cached != null)
            {
                return cached;
            }
            Object asset = null;
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Build(name, null, true);
                asset = go == null || type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            else if (type == typeof(TextAsset))
            {
                string path = Find(name, null);
                asset = path == null ? null : new TextAsset(File.ReadAllText(path));
            }
            else if (type == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
                asset.name = name;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string path = Find(name, ".json");
                if (path != null)
                {
                    var so = ScriptableObject.CreateInstance(type);
                    so.name = name;
                    var reader = new Reader(null);
                    foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
                    {
                        reader.Set(so, p.Name, p.Value);
                    }
                    asset = so;
                }
            }
            if (asset == null)
            {
                Log.Error("AssetLoader: no {0} named \"{1}\" under {2}", type.Name, name, AssetPaths.Root);
                return null;
            }
            mCache[key] = asset;
            return asset;
        }

        public static GameObject CreateGameObject(string name, Transform parent)
        {
            StubReset.Hook();
            return Build(name, parent, false);
        }

        internal static void Reset()
        {
            mIndex = null;
            mCache.Clear();
        }

        private static string Find(string name, string extension)
        {
            if (mIndex == null)
            {
                mIndex = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                string root = AssetPaths.Root;
                if (root != null && Directory.Exists(root))
                {
                    foreach (var f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                    {
                        if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string k = Path.GetFileNameWithoutExtension(f);
                        if (!mIndex.TryGetValue(k, out var list))
                        {
                            mIndex[k] = list = new List<string>();
                        }
                        list.Add(f);
                    }
                }
            }
            string n = name.Replace('\\', '/');
            n = n.Substring(n.LastIndexOf('/') + 1);
            if (!mIndex.TryGetValue(n, out var paths) && !mIndex.TryGetValue(Path.GetFileNameWithoutExtension(n), out paths))
            {
                return null;
            }
            return extension == null ? paths[0] : paths.FirstOrDefault(p => p.EndsWith(extension, StringComparison.OrdinalIgnoreCase));
        }

        private static GameObject Build(string name, Transform parent, bool asset)
        {
            string path = Find(name, ".json");
            if (path == null)
            {
                return null;
            }
            var json = JObject.Parse(File.ReadAllText(path));
            string rootName = (string)json["name"] ?? name;
            var root = asset ? GameObject.CreateAsset(rootName) : new GameObject(rootName);
            root.SetActive(false);
            var nodes = new List<(GameObject, JObject, List<Component>)>();
            bool rect = json["rect"] != null || parent is RectTransform || HasRectEntry(json);
            if (rect)
            {
                var rt = root.AddComponent<RectTransform>();
                if (parent != null)
                {
                    rt.anchorMin = Vector2.zero;
                    rt.anchorMax = Vector2.one;
                    rt.sizeDelta = Vector2.zero;
                }
            }
            AddNode(root, json, nodes);
            var reader = new Reader(root);
            foreach (var (go, node, components) in nodes)
            {
                if (node["rect"] is JObject r)
                {
                    foreach (var p in r.Properties())
                    {
                        reader.Set(go.transform, p.Name, p.Value);
                    }
                }
                int i = 0;
                foreach (var c in Components(node))
                {
                    var component = components[i++];
                    if (component != null && c["fields"] is JObject fields)
                    {
                        foreach (var p in fields.Properties())
                        {
                            reader.Set(component, p.Name, p.Value);
                        }
                    }
                }
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            root.SetActive((bool?)json["active"] ?? true);
            return root;
        }

        private static IEnumerable<JObject> Components(JObject node) => (node["components"] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();

        private static bool HasRectEntry(JObject node) => Components(node).Any(c => (string)c["type"] == "RectTransform" || (string)c["type"] == "UnityEngine.RectTransform");

        private static void AddNode(GameObject go, JObject node, List<(GameObject, JObject, List<Component>)> nodes)
        {
            var order = new List<Component>();
            foreach (var c in Components(node))
            {
                var type = ResolveType((string)c["type"]);
                if (type == null)
                {
                    Log.Error("AssetLoader: unknown component type {0} on {1}", (string)c["type"], go.name);
                    order.Add(null);
                    continue;
                }
                var existing = go.GetComponent(type);
                order.Add(existing != null && (existing.GetType() == type || existing is Transform) ? existing : go.AddComponent(type));
            }
            nodes.Add((go, node, order));
            if (node["children"] is JArray children)
            {
                foreach (var child in children.OfType<JObject>())
                {
                    var cgo = new GameObject((string)child["name"] ?? "GameObject");
                    if (go.transform is RectTransform || child["rect"] != null || HasRectEntry(child))
                    {
                        cgo.AddComponent<RectTransform>();
                    }
                    cgo.transform.SetParent(go.transform, false);
                    cgo.SetActive((bool?)child["active"] ?? true);
                    AddNode(cgo, child, nodes);
                }
            }
        }

        private static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (mTypes.TryGetValue(name, out var type))
            {
                return type;
            }
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null).ToArray();
                }
            }).Where(t => typeof(Component).IsAssignableFrom(t)).ToList();
            type = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name);
            mTypes[name] = type;
            return type;
        }

        // Reads JSON values into members, Unity-style: serialized fields of plain classes, Unity structs from
        // arrays or objects, UnityEngine.Object references from "@path" (inside the tree) or asset names.
        private class Reader : JsonConverter
        {
            private readonly GameObject mRoot;
            private readonly JsonSerializer mSerializer;

            public Reader(GameObject root)
            {
                mRoot = root;
                mSerializer = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new FieldResolver(), Converters = { this } });
            }

            public void Set(object target, string member, JToken value)
            {
                for (var t = target.GetType(); t != null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    var field = t.GetField(member, flags);
                    if (field != null)
                    {
                        field.SetValue(target, Read(value, field.FieldType));
                        return;
                    }
                    var prop = t.GetProperty(member, flags);
                    if (prop != null && prop.CanWrite)
                    {
                        prop.SetValue(target, Read(value, prop.PropertyType));
                        return;
                    }
                }
                Log.Error("AssetLoader: {0} has no member {1}", target.GetType().Name, member);
            }

            private object Read(JToken value, Type type) => value.Type == JTokenType.Null ? null : value.ToObject(type, mSerializer);

            public override bool CanConvert(Type t) =>
                typeof(Object).IsAssignableFrom(t) || (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine");

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                if (!t.IsValueType)
                {
                    return Reference(token, t);
                }
                object boxed = Activator.CreateInstance(t);
                var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
                if (token is JArray array)
                {
                    for (int i = 0; i < array.Count && i < fields.Length; i++)
                    {
                        fields[i].SetValue(boxed, array[i].ToObject(fields[i].FieldType, serializer));
                    }
                }
                else if (token is JObject obj)
                {
                    foreach (var p in obj.Properties())
                    {
                        Set(boxed, p.Name, p.Value);
                    }
                }
                else
                {
                    var op = t.GetMethods().FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType == typeof(int));
                    boxed = op != null ? op.Invoke(null, new object[] { token.ToObject<int>() }) : boxed;
                }
                return boxed;
            }

            private Object Reference(JToken token, Type t)
            {
                string s = token.Type == JTokenType.String ? (string)token : null;
                if (string.IsNullOrEmpty(s))
                {
                    return null;
                }
                if (!s.StartsWith("@"))
                {
                    return Load(s, t);
                }
                var tr = mRoot == null ? null : mRoot.transform.FindChild(s.Substring(1).TrimStart('/'));
                if (tr == null)
                {
                    Log.Error("AssetLoader: no child {0} in {1}", s, mRoot == null ? "(none)" : mRoot.name);
                    return null;
                }
                return t == typeof(GameObject) || t == typeof(Object) ? tr.gameObject : tr.GetComponent(t);
            }

            public override bool CanWrite => false;

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var result = new List<JsonProperty>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
                        {
                            continue;
                        }
                        var p = CreateProperty(f, memberSerialization);
                        p.Readable = p.Writable = true;
                        result.Add(p);
                    }
                }
                return result;
            }
        }
    }
}
