// Stand-in for the Unity engine, which cannot be had here: objects, components and messages, with
// Unity's rules where the game leans on them (a destroyed object compares == null).
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => b is null ? !a : a is null ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position);

        /// <summary>Deferred to the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        /// <summary>
        /// This method and Destroy both cast their argument to GameObject, so passing a component
        /// throws InvalidCastException; Unity destroys just that component, or keeps that
        /// component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Objects of the loaded scene only; inactive ones too when asked.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Engine.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab, kept, active = true;
        public string tag = "Untagged";
        public int layer;

        /// <summary>Made in the scene, or a prefab while the host builds prefabs.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { go = this });
            prefab = Engine.makingPrefabs;
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(false).SelectMany(o => o.components).OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }

        /// <summary>Awake runs at once on an active object of the scene.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Engine.Attach(this, typeof(T));
            if (!prefab && !Engine.loading && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            if (!value)
            {
                Engine.Disable(this);
            }
            active = value;
            if (value)
            {
                Engine.Enable(this);
            }
        }

        /// <summary>
        /// Only a whole-name match counts here; Unity's Find also accepts a path, a parent name
        /// then a slash then a child name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the method on each script of the object, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                var method = component.GetType().GetMethods(Engine.Flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                if (method != null)
                {
                    received = true;
                    Type type = value == null ? null : method.GetParameters()[0].ParameterType;
                    Engine.Invoke(component, method, value == null ? null : new[] { type.IsPrimitive ? Convert.ChangeType(value, type) : value });
                }
            }
            if (!received)
            {
                // Unity logs an error for a message with no receiver and carries on; here the call
                // throws.
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The object and its children, depth first; inactive ones skipped unless all.</summary>
        internal IEnumerable<GameObject> Tree(bool all)
        {
            if (!all && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject o in child.gameObject.Tree(all))
                {
                    yield return o;
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public Vector3 position
        {
            // Only parent positions are added here; Unity also applies each parent's scale and
            // rotation, so under a parent whose localScale is not 1 children land elsewhere than
            // Unity would put them.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        /// <summary>Switching sends OnEnable or OnDisable to a live script.</summary>
        public bool enabled
        {
            get => on;
            set
            {
                bool live = on != value && awoken && gameObject.activeInHierarchy;
                on = value;
                if (live)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }
}
