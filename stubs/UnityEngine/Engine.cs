// Stand-in for the Unity engine, which cannot be had here: the calls a host makes (scene builders,
// prefabs, the frame loop), object lifecycle and cloning, scene loading and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static bool loading, makingPrefabs;
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers the code that builds scene index; LoadScene runs it.</summary>
        public static void Scene(int index, Action build) => scenes[index] = build;

        /// <summary>Every GameObject made while build runs is a prefab: outside the scene, never updated nor found.</summary>
        public static void Prefabs(Action build)
        {
            makingPrefabs = true;
            build();
            makingPrefabs = false;
        }

        /// <summary>Makes a prefab loadable by Resources.Load(path).</summary>
        public static void Asset(string path, Object prefab) => Resources.prefabs[path] = prefab;

        /// <summary>Drops every object, loaded asset and the clock, as a new start of the program.</summary>
        public static void Reset()
        {
            objects.SelectMany(o => o.components).Concat<Object>(objects).ToList().ForEach(o => o.destroyed = true);
            objects.Clear();
            doomed.Clear();
            Resources.loaded.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>One frame: Starts, FixedUpdates and a physics step, Updates, LateUpdates, deferred destroys.</summary>
        public static void Frame()
        {
            // Each frame advances exactly 0.02 seconds times timeScale, unlike Unity, where
            // deltaTime follows real frame time. At timeScale 1, 50 frames make one second.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            for (var fresh = Live(false); fresh.Count > 0; fresh = Live(false))
            {
                foreach (MonoBehaviour script in fresh)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and one physics step run exactly once a frame, unlike Unity, which
                // runs them as often as its fixed timestep fits the elapsed time.
                Call("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Call("Update");
            Call("LateUpdate");
            while (doomed.Count > 0)
            {
                GameObject o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
        }

        static List<MonoBehaviour> Live(bool started) => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
            .OfType<MonoBehaviour>().Where(s => s.awoken && s.enabled && s.started == started).ToList();

        static void Call(string message)
        {
            foreach (MonoBehaviour script in Live(true))
            {
                if (!script.destroyed && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>Sends a message to a script, if it has a method of that name.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            if (!(component is MonoBehaviour))
            {
                return;
            }
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = component.GetType().GetMethod(message, Flags);
            }
            if (method != null)
            {
                Invoke(component, method, method.GetParameters().Length == 0 ? null : args);
            }
        }

        internal static void Invoke(Component component, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a script leaves Frame and ends the rest of that frame, unlike
                // Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Component Attach(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.go = go;
            go.components.Add(component);
            return component;
        }

        /// <summary>Awake once, then OnEnable if the script is enabled.</summary>
        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                Send(component, "OnEnable");
            }
        }

        internal static void Enable(GameObject go)
        {
            if (!go.prefab && !loading && go.activeInHierarchy)
            {
                foreach (Component component in go.Tree(false).SelectMany(o => o.components).ToList())
                {
                    Wake(component);
                }
            }
        }

        /// <summary>OnDisable while the objects still look active, so scripts can still reach their children.</summary>
        internal static void Disable(GameObject go)
        {
            if (!go.prefab && !loading && go.activeInHierarchy)
            {
                foreach (Component component in go.Tree(false).SelectMany(o => o.components).ToList())
                {
                    if (component.awoken && component is Behaviour behaviour && behaviour.enabled)
                    {
                        Send(component, "OnDisable");
                    }
                }
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            Disable(go);
            foreach (GameObject o in go.Tree(true).ToList())
            {
                foreach (Component component in o.components)
                {
                    if (component.awoken)
                    {
                        Send(component, "OnDestroy");
                    }
                    component.destroyed = true;
                }
                o.destroyed = true;
                objects.Remove(o);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        /// <summary>Destroys the scene but for DontDestroyOnLoad objects, builds scene index, then wakes it all in creation order.</summary>
        internal static void Load(int index)
        {
            // The old scene goes and the new one is built during this call, unlike Unity's
            // LoadScene, which finishes loading in the next frame.
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Kill(o);
            }
            loading = true;
            scenes[index]();
            loading = false;
            foreach (GameObject o in objects.ToList())
            {
                foreach (Component component in o.components.ToList())
                {
                    if (!component.awoken && o.activeInHierarchy)
                    {
                        Wake(component);
                    }
                }
            }
        }

        /// <summary>Clones the whole hierarchy; references that point inside it are pointed at the clone.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Flags | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || type.Assembly == typeof(Engine).Assembly)
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, parent == null);
            if (position != null)
            {
                copy.transform.position = position.Value;
            }
            Enable(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                map[component] = Attach(copy, component.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>A prefab the host registered, else the asset in Resources/path.json beside the program; one instance a path.</summary>
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out Object prefab))
            {
                return prefab;
            }
            if (!loaded.TryGetValue(path, out Object asset))
            {
                // Assets are read from JSON files beside the program, unlike Unity, which loads
                // them from the Resources folders built into the game.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                loaded[path] = asset = File.Exists(file) ? Read(file) : null;
            }
            return asset;
        }

        public static Object[] LoadAll(string path) =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.json")
                .Select(file => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)))).ToArray();

        /// <summary>The "script" names the asset's class; every other property sets the field of that name.</summary>
        static Object Read(string file)
        {
            using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
            string script = json.RootElement.GetProperty("script").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileNameWithoutExtension(file);
            foreach (JsonProperty property in json.RootElement.EnumerateObject().Where(p => p.Name != "script"))
            {
                FieldInfo field = type.GetField(property.Name);
                field.SetValue(asset, Value(property.Value, field.FieldType));
            }
            return asset;
        }

        static object Value(JsonElement value, Type type)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite { name = value.GetString() };
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value.GetString());
            }
            if (type.IsArray)
            {
                object[] items = value.EnumerateArray().Select(item => Value(item, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            return value.Deserialize(type);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
