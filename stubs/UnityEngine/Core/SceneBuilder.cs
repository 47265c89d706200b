// Reads the scene and prefab descriptions: objects are built inactive with their
// components, then every component's fields are filled from the description, with blank
// placeholders for art that the description leaves out, then the roots are activated in file
// order. "@path" names an object inside the same description; another string in a field of an
// object type names an asset under Assets/. A component given as a JSON array adds one component
// per entry. The game's own scripts are not art: a field of such a type left out stays null.
// The format: a scene, Assets/Scenes/<name>.json, is { "<root object>": <object>, ... }; a prefab,
// Assets/<path>.prefab.json, is one <object>; an <object> is
//   { "<Component type>": { "<field>": value, ... }, ..., "children": { "<name>": <object>, ... } }
// with "GameObject": { "active", "tag", "layer" } for the object itself. Values are as JsonUtility
// writes them (a field may be named without its m_ prefix); an asset is named by its path under
// Assets/ without extension; "@path" is a path from the scene's roots or below the prefab's root
// ("@" alone: the prefab's root). A UnityEvent field lists its persistent calls:
//   [{ "target": "<object path>", "component": "<type>", "method": "<name>", "argument": <value> }]
// ("component" defaults to GameObject; without "argument" the method gets the event's argument).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class SceneBuilder
    {
        class Context
        {
            public GameObject prefabRoot;
            public List<GameObject> roots = new List<GameObject>();

            public GameObject Resolve(string path)
            {
                if (prefabRoot != null) return path == "" ? prefabRoot : prefabRoot.transform.Find(path)?.gameObject;
                string[] parts = path.Split(new[] { '/' }, 2);
                GameObject root = roots.FirstOrDefault(r => r.name == parts[0]);
                if (root == null || parts.Length == 1) return root;
                return root.transform.Find(parts[1])?.gameObject;
            }
        }

        struct Pending
        {
            public object target;
            public JsonElement json;
            public GameObject owner;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void BuildScene(string json)
        {
            var ctx = new Context();
            var pending = new List<Pending>();
            Engine.SuppressActivation++;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        ctx.roots.Add(BuildObject(p.Name, p.Value, null, pending));
                    foreach (Pending item in pending) Fill(item.target, item.json, ctx, item.owner, 0);
                }
            }
            finally
            {
                Engine.SuppressActivation--;
            }
            foreach (GameObject root in ctx.roots)
                foreach (GameObject g in GameObject.Descendants(root, true)) g.building = false;
            Engine.RefreshActive(ctx.roots);
        }

        internal static GameObject BuildPrefab(string json, string name)
        {
            var ctx = new Context();
            var pending = new List<Pending>();
            Engine.SuppressActivation++;
            Engine.BuildingAssetsDepth++;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
                {
                    ctx.prefabRoot = BuildObject(name, doc.RootElement, null, pending);
                    foreach (Pending item in pending) Fill(item.target, item.json, ctx, item.owner, 0);
                }
            }
            finally
            {
                Engine.SuppressActivation--;
                Engine.BuildingAssetsDepth--;
            }
            return ctx.prefabRoot;
        }

        static GameObject BuildObject(string name, JsonElement obj, Transform parent, List<Pending> pending)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                if (p.Name == "children")
                {
                    foreach (JsonProperty c in p.Value.EnumerateObject()) BuildObject(c.Name, c.Value, go.transform, pending);
                }
                else if (p.Name == "GameObject")
                {
                    foreach (JsonProperty g in p.Value.EnumerateObject())
                    {
                        if (g.Name == "active") go.activeSelfValue = g.Value.GetBoolean();
                        else if (g.Name == "tag") go.tag = g.Value.GetString();
                        else if (g.Name == "layer")
                            go.layer = g.Value.ValueKind == JsonValueKind.Number ? g.Value.GetInt32() : LayerMask.NameToLayer(g.Value.GetString());
                    }
                }
                else if (p.Name == "Transform" || p.Name == "RectTransform")
                {
                    pending.Add(new Pending { target = go.transform, json = p.Value, owner = go });
                }
                else
                {
                    Type type = FindType(p.Name);
                    // Throws on an unknown type, where Unity loads the scene with a missing-script
                    // warning.
                    if (type == null) throw new ArgumentException("Unknown component type '" + p.Name + "' on " + name);
                    if (p.Value.ValueKind == JsonValueKind.Array)
                    {
                        // Several components of one type on the object: one per entry, in order.
                        foreach (JsonElement entry in p.Value.EnumerateArray())
                            pending.Add(new Pending { target = go.AddComponent(type), json = entry, owner = go });
                        continue;
                    }
                    Component c = go.GetComponent(type);
                    if (c == null || c.GetType() != type) c = go.AddComponent(type);
                    pending.Add(new Pending { target = c, json = p.Value, owner = go });
                }
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            try { AppDomain.CurrentDomain.Load("Assembly-CSharp"); } catch (Exception) { }
            string[] spaces = { "", "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems.", "UnityEngine.AI." };
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (string ns in spaces)
                {
                    Type t = a.GetType(ns + name);
                    if (t != null && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                }
                if (found != null) break;
            }
            types[name] = found;
            return found;
        }

        static void Fill(object target, JsonElement json, Context ctx, GameObject owner, int depth)
        {
            Type type = target.GetType();
            var done = new HashSet<FieldInfo>();
            if (json.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in json.EnumerateObject())
                {
                    FieldInfo f = Serializer.Fields(type).FirstOrDefault(x => x.Name == p.Name)
                        ?? Serializer.Fields(type).FirstOrDefault(x => x.Name == "m_" + char.ToUpper(p.Name[0]) + p.Name.Substring(1));
                    if (f != null)
                    {
                        f.SetValue(target, Convert(p.Value, f.FieldType, ctx, owner, f.Name, depth));
                        done.Add(f);
                        continue;
                    }
                    PropertyInfo prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                    // Unity's serializer fills only fields; here a writable public property of the
                    // same name is set as a fallback.
                    if (prop != null && prop.CanWrite) prop.SetValue(target, Convert(p.Value, prop.PropertyType, ctx, owner, p.Name, depth));
                    else Debug.LogWarning("No field '" + p.Name + "' on " + type.Name + " of " + owner.name);
                }
            }
            foreach (FieldInfo f in Serializer.Fields(type))
                if (!done.Contains(f)) f.SetValue(target, Default(f.GetValue(target), f.FieldType, owner, f.Name, depth));
        }

        static object Default(object value, Type type, GameObject owner, string name, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) return (value as Object) != null ? value : Placeholder(type, owner, name, depth);
            if (type == typeof(string)) return value ?? "";
            if (value != null && !(value is IList) && !Serializer.IsSerializable(value.GetType(), 0)) return value;
            if (type.IsArray) return value ?? Array.CreateInstance(type.GetElementType(), 0);
            if (Serializer.IsList(type)) return value ?? Activator.CreateInstance(type);
            // Nested values stop being created past depth 6, where Unity's serializer goes ten
            // levels deep.
            if (type.IsPrimitive || type.IsEnum || depth > 6) return value;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type)) return value ?? Activator.CreateInstance(type, true);
            if (type.IsClass || (type.IsValueType && type.Namespace != "UnityEngine"))
            {
                object inst = value ?? Activator.CreateInstance(type, true);
                Fill(inst, default(JsonElement), null, owner, depth + 1);
                return inst;
            }
            return value;
        }

        static object Convert(JsonElement v, Type type, Context ctx, GameObject owner, string name, int depth)
        {
            if (v.ValueKind == JsonValueKind.Null)
                return typeof(Object).IsAssignableFrom(type) ? Placeholder(type, owner, name, depth, true) : Default(null, type, owner, name, depth);
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, v.GetInt64()) : Enum.Parse(type, v.GetString());
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
                return System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(LayerMask) && v.ValueKind == JsonValueKind.Number) return (LayerMask)v.GetInt32();
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.ValueKind != JsonValueKind.String) return Placeholder(type, owner, name, depth);
                return Reference(v.GetString(), type, ctx, owner, name, depth);
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.Array)
            {
                var ev = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                foreach (JsonElement call in v.EnumerateArray()) ev.m_PersistentCalls.Add(Call(call, ctx));
                return ev;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select((e, i) => Convert(e, elem, ctx, owner, name + i, depth + 1)).ToList();
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(elem, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object inst = Activator.CreateInstance(type, true);
            Fill(inst, v, ctx, owner, depth + 1);
            return inst;
        }

        static Events.PersistentCall Call(JsonElement call, Context ctx)
        {
            string path = call.TryGetProperty("target", out JsonElement t) ? t.GetString() : "";
            GameObject go = ctx.Resolve(path);
            if (go == null) throw new ArgumentException("Event target '" + path + "' not found");
            string component = call.TryGetProperty("component", out JsonElement c) ? c.GetString() : "GameObject";
            var pc = new Events.PersistentCall
            {
                target = component == "GameObject" ? (Object)go : go.GetComponent(FindType(component)),
                methodName = call.GetProperty("method").GetString()
            };
            if (call.TryGetProperty("argument", out JsonElement arg))
            {
                pc.hasArgument = true;
                pc.argument = arg.ValueKind == JsonValueKind.String ? arg.GetString() : arg.GetRawText();
            }
            return pc;
        }

        static object Reference(string s, Type type, Context ctx, GameObject owner, string name, int depth)
        {
            if (s.StartsWith("@"))
            {
                GameObject go = ctx.Resolve(s.Substring(1));
                if (go == null) throw new ArgumentException("Reference '" + s + "' not found from " + owner.name);
                return ForType(go, type);
            }
            Object asset = Resources.LoadAsset(s, type);
            if (asset == null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                throw new ArgumentException("Asset '" + s + "' not found for " + name + " of " + owner.name);
            return asset ?? Blank(type, s);
        }

        static object ForType(GameObject go, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.GetComponent(type);
        }

        static readonly Dictionary<string, string> concrete = new Dictionary<string, string>
        {
            { "Collider", "BoxCollider" }, { "Renderer", "MeshRenderer" }, { "Graphic", "Image" },
            { "MaskableGraphic", "Image" }, { "Selectable", "Button" },
        };

        /// <summary>
        /// Missing art: a blank stand-in for an object field that the description leaves empty. The
        /// game's own scripts are not art: a field of such a type gets one only where the
        /// description lists it as null.
        /// </summary>
        static Object Placeholder(Type type, GameObject owner, string name, int depth, bool listed = false)
        {
            if (!listed && typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Object).Assembly) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return Child(owner, name);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component existing = owner.GetComponent(type);
                if (existing != null) return existing;
                Type t = concrete.TryGetValue(type.Name, out string c) ? FindType(c) : type;
                if (t.IsAbstract || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || depth > 2) return null;
                GameObject child = Child(owner, name);
                Component comp = child.AddComponent(t);
                Fill(comp, default(JsonElement), null, child, depth + 1);
                return comp;
            }
            return Blank(type, name);
        }

        static GameObject Child(GameObject owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(Texture) || type == typeof(Object)) type = typeof(Texture2D);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }
}
