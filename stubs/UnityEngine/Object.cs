// Stand-in for the Unity engine (not the engine's code): objects, components, the hierarchy and the
// messages the engine sends to behaviours, written from what this project's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones too, and a List or
        /// array field stays shared with the original; Unity copies serialized fields only and
        /// gives the copy its own collections.
        /// </summary>
        internal Object Copy() => (Object)MemberwiseClone();

        // Copies a GameObject with its children and components; references between the copied
        // objects are pointed at the copies, as the engine does.
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // This cast throws for a component; Unity also takes a component, copying its
            // GameObject and returning the matching component of the copy.
            GameObject copy = GameObject.CopyTree((GameObject)(Object)original, map);
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object value && map.TryGetValue(value, out Object mapped))
                            f.SetValue(o, mapped);
            copy.transform.m_Parent = null;
            copy.Refresh();
            return (T)map[original];
        }

        // Runs OnDisable and OnDestroy and detaches the object at once.
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored, and a GameObject goes at once; Unity also
            // destroys components and waits until the current frame's updates are done.
            if (!(obj is GameObject go)) return;
            foreach (GameObject g in go.Tree())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (b.m_Live) { b.m_Live = false; b.Send("OnDisable"); }
                    if (b.m_Awoken) b.Send("OnDestroy");
                }
                GameObject.all.Remove(g);
            }
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool m_Active = true;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            all.Add(this);
            this.components.Add(new Transform { m_GameObject = this });
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_Active = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform.
                Transform old = transform;
                t.m_Parent = old.m_Parent;
                t.m_Children = old.m_Children;
                if (t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
                foreach (Transform child in t.m_Children) child.m_Parent = t;
                components[0] = t;
                return t;
            }
            components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform.m_Children) list.AddRange(child.gameObject.Tree());
            return list;
        }

        // Sends Awake, OnEnable and OnDisable as the behaviours' activeInHierarchy has changed.
        internal void Refresh()
        {
            foreach (GameObject g in Tree())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) b.Refresh();
        }

        internal static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name; Unity adds " (Clone)" to it.
            var go = new GameObject(source.name) { m_Active = source.m_Active };
            go.components.Clear();
            map[source] = go;
            foreach (Component c in source.components)
            {
                var copy = (Component)c.Copy();
                if (copy is Behaviour b) b.m_Awoken = b.m_Started = b.m_Live = false;
                map[c] = copy;
                go.components.Add(copy);
            }
            go.transform.m_Children = new List<Transform>();
            foreach (Transform child in source.transform.m_Children)
                go.transform.m_Children.Add(CopyTree(child.gameObject, map).transform);
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        public override string name
        {
            get => m_GameObject.name;
            set => m_GameObject.name = value;
        }

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_Live;

        public bool enabled
        {
            get => m_Enabled;
            set { m_Enabled = value; Refresh(); }
        }

        internal void Refresh()
        {
            bool on = gameObject.activeInHierarchy;
            if (on && !m_Awoken) { m_Awoken = true; Send("Awake"); }
            on = enabled && gameObject.activeInHierarchy;
            if (on != m_Live) { m_Live = on; Send(on ? "OnEnable" : "OnDisable"); }
        }

        // Calls the message by name, public or not, declared on the class or a base class.
        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(Behaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine to its end; what it yields (a WWW) is already loaded.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }

        // The host's part: one frame. Start once on each behaviour not yet started, then Update,
        // then LateUpdate, on the enabled behaviours of active objects.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (string message in new[] { "Start", "Update", "LateUpdate" })
                foreach (Behaviour b in GameObject.all.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
                    if (b.m_Live && b.m_Started != (message == "Start"))
                    {
                        b.m_Started = true;
                        b.Send(message);
                    }
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value);
        }

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        /// <summary>
        /// Only direct children with exactly this name match; Unity reads a "/" in the name as a
        /// path down the hierarchy.
        /// </summary>
        public Transform FindChild(string name) => m_Children.Find(c => c.name == name);

        public void SetParent(Transform parent) => SetParent(parent, true);

        // Parents' transforms are not composed, so worldPositionStays changes nothing.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            gameObject.Refresh();
        }

        public void SetAsFirstSibling()
        {
            // With no parent this throws; Unity reorders the scene's root objects instead.
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            localPosition += relativeTo == Space.Self ? localRotation * translation : translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            localRotation = relativeTo == Space.Self ? localRotation * q : q * localRotation;
        }
    }

    // anchoredPosition is the rect's top-left corner relative to its parent's, y pointing up.
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        // sizeDelta, except along a layout group's axis, where the active children set the size.
        internal Vector2 size
        {
            get
            {
                Vector2 s = sizeDelta;
                UI.LayoutGroup group = gameObject.GetComponent<UI.LayoutGroup>();
                if (group == null) return s;
                List<Vector2> kids = m_Children.OfType<RectTransform>().Where(c => c.gameObject.activeSelf).Select(c => c.size).ToList();
                int gaps = Math.Max(kids.Count - 1, 0);
                if (group is UI.GridLayoutGroup grid)
                {
                    int rows = (kids.Count + grid.constraintCount - 1) / grid.constraintCount;
                    s.y = rows * grid.cellSize.y + Math.Max(rows - 1, 0) * grid.spacing.y;
                }
                else if (group is UI.HorizontalLayoutGroup row)
                    s.x = kids.Sum(k => k.x) + gaps * row.spacing;
                else if (group is UI.VerticalLayoutGroup column)
                    s.y = kids.Sum(k => k.y) + gaps * column.spacing;
                return s;
            }
        }
    }
}
