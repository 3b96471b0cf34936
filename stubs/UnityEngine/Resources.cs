// Stand-in for the Unity engine's Resources: reads the game's src/Resources folder (copied beside
// the build). A prefab is a JSON file: name, tag, layer, components by class name with their field
// values, children; a field of asset type names another resource by path. Any other file is an art
// or sound asset, loaded as a blank placeholder with its name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Clear() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found)) return found;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
            Object loaded = file == null ? null : LoadFile(file, type);
            if (loaded != null) cache[key] = loaded;
            return loaded;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetRelativePath(Root, f))
                .Select(f => Load(Path.ChangeExtension(f, null), type)).Where(o => o != null).ToArray();
        }

        static Object LoadFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            bool prefab = file.EndsWith(".json", StringComparison.Ordinal);
            if (prefab && type.IsAssignableFrom(typeof(GameObject)))
                return Prefab(JsonDocument.Parse(File.ReadAllText(file)).RootElement, name);
            if (prefab && typeof(Component).IsAssignableFrom(type))
                return (Load(Path.GetRelativePath(Root, Path.ChangeExtension(file, null)), typeof(GameObject)) as GameObject)?.GetComponent(type);
            if (prefab || type == typeof(GameObject) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) return null;
            // Any file that is not a prefab becomes a blank new instance of the asked type, named
            // after the file, whatever the file holds. Unity instead loads the imported asset and
            // gives null when its type does not match. A file asked for as plain Object comes back
            // as a Sprite.
            Object asset = (Object)Activator.CreateInstance(type == typeof(Object) ? typeof(Sprite) : type);
            asset.name = name;
            return asset;
        }

        static GameObject Prefab(JsonElement json, string name)
        {
            GameObject g = new GameObject(json.TryGetProperty("name", out JsonElement n) ? n.GetString() : name, true);
            if (json.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
            if (json.TryGetProperty("layer", out JsonElement layer)) g.layer = layer.GetInt32();
            if (json.TryGetProperty("active", out JsonElement active)) g.active = active.GetBoolean();
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonProperty c in components.EnumerateObject())
                {
                    Component component = c.Name == "Transform" ? g.transform : g.AddComponent(ComponentType(c.Name));
                    foreach (JsonProperty field in c.Value.EnumerateObject()) SetMember(component, field.Name, field.Value);
                }
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    Prefab(child, "GameObject").transform.SetParent(g.transform, false);
            return g;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Type ComponentType(string name)
        {
            if (types.TryGetValue(name, out Type known)) return known;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidDataException("No component class named " + name);
            return types[name] = type;
        }

        internal static void SetMember(object target, string name, JsonElement value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
            }
            throw new InvalidDataException(target.GetType().Name + " has no member " + name);
        }

        static object Convert(JsonElement v, Type type)
        {
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return v.ValueKind == JsonValueKind.Null ? null : Load(v.GetString(), type);
            float[] f = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(e => e.ValueKind == JsonValueKind.Number ? e.GetSingle() : 0f).ToArray() : null;
            if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
            if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
            if (type == typeof(Quaternion)) return Quaternion.Euler(0, 0, v.GetSingle());
            if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
            if (type.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], type.GetElementType()), i);
                return a;
            }
            throw new InvalidDataException("Can't read a " + type.Name + " from " + v);
        }
    }
}
