// Stand-in for the Unity engine: Resources.Load from the Resources folder beside the game library.
// A texture is read from path.png and a prefab from path.prefab (a plain text placeholder, below);
// anything missing is a blank placeholder. Loaded assets are templates: they never run.
//
// Prefab placeholder format: one object a line, two spaces of indent per level under its parent,
// `name: Component Component(field=value,field=value)`. A value names a child object when the field
// is a component (that child's component of the field's type); else it is a bool, a number, a
// string, or three numbers apart for a Vector3.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets from files beside the game library and caches each pair of type and path, so a
    /// later load returns the same object. A missing file gives a placeholder where Unity returns
    /// null: a cube object, a blank 32 by 32 texture, or a new instance of any other type.
    /// </summary>
    public static class Resources
    {
        static Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue((typeof(T), path), out Object asset))
            {
                string file = Path.Combine(Engine.ResourcesFolder, path);
                string name = Path.GetFileName(path);
                Engine.buildingTemplate = true;
                try
                {
                    if (typeof(T) == typeof(GameObject))
                    {
                        asset = File.Exists(file + ".prefab") ? ReadPrefab(File.ReadAllLines(file + ".prefab")) : GameObject.CreatePrimitive(PrimitiveType.Cube);
                    }
                    else if (typeof(Texture).IsAssignableFrom(typeof(T)))
                    {
                        asset = File.Exists(file + ".png") ? Texture2D.FromImage(File.ReadAllBytes(file + ".png")) : new Texture2D(32, 32);
                    }
                    else
                    {
                        asset = (Object)Activator.CreateInstance(typeof(T));
                    }
                }
                finally
                {
                    Engine.buildingTemplate = false;
                }
                asset.name = name;
                loaded[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        static GameObject ReadPrefab(string[] lines)
        {
            List<GameObject> path = new List<GameObject>();
            List<(Component, FieldInfo, string)> links = new List<(Component, FieldInfo, string)>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] parts = line.Trim().Split(new[] { ':' }, 2);
                GameObject go = new GameObject(parts[0].Trim());
                if (depth > 0) go.transform.parent = path[depth - 1].transform;
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go);
                string rest = parts.Length > 1 ? parts[1].Trim() : "";
                while (rest.Length > 0)
                {
                    int space = rest.IndexOf(' '), paren = rest.IndexOf('(');
                    bool hasFields = paren >= 0 && (space < 0 || paren < space);
                    int end = hasFields ? rest.IndexOf(')') + 1 : (space < 0 ? rest.Length : space);
                    string spec = rest.Substring(0, end);
                    rest = rest.Substring(end).Trim();
                    string typeName = hasFields ? spec.Substring(0, spec.IndexOf('(')) : spec;
                    Component c = go.GetComponent(FindType(typeName)) ?? go.AddComponent(FindType(typeName));
                    if (!hasFields) continue;
                    foreach (string assignment in spec.Substring(typeName.Length + 1, spec.Length - typeName.Length - 2).Split(','))
                    {
                        string[] kv = assignment.Split('=');
                        FieldInfo f = c.GetType().GetField(kv[0].Trim());
                        if (typeof(Component).IsAssignableFrom(f.FieldType)) links.Add((c, f, kv[1].Trim()));
                        else f.SetValue(c, Parse(kv[1].Trim(), f.FieldType));
                    }
                }
            }
            foreach ((Component c, FieldInfo f, string child) in links)
            {
                f.SetValue(c, path[0].GetComponentsInTree().First(t => t.name == child).gameObject.GetComponent(f.FieldType));
            }
            return path[0];
        }

        static IEnumerable<Transform> GetComponentsInTree(this GameObject go)
        {
            yield return go.transform;
            foreach (Transform child in go.transform)
            {
                foreach (Transform t in child.gameObject.GetComponentsInTree()) yield return t;
            }
        }

        static object Parse(string s, Type type)
        {
            if (type == typeof(Vector3))
            {
                float[] v = s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            return type == typeof(string) ? s : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);
        }
    }
}
