// Stand-in for the Unity engine, written from the game's calls so that its scripts run without Unity:
// objects, components and behaviours. Nothing is drawn; state is kept so that it can be read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here; a component passed in fails the cast, while
            // Unity clones its GameObject and returns the copy of that component.
            GameObject clone = Engine.Clone((GameObject)(Object)original);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored here, unlike Unity, where destroying a
            // component removes it from its object.
            if (obj is GameObject go)
                Engine.destroying.Add(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }

        // As in Unity, a destroyed object compares equal to null.
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; internal set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A Transform type among the components (RectTransform) takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type t = Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
            transform = (Transform)AddComponent(t);
            Engine.objects.Add(this);
            foreach (Type c in components)
                if (c != t)
                    AddComponent(c);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Wake(this);
        }

        /// <summary>
        /// The name is matched whole; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject to)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = to;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
            return new Coroutine();
        }

        internal override Component Copy(GameObject to)
        {
            MonoBehaviour b = (MonoBehaviour)base.Copy(to);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class Coroutine { internal Coroutine() { } }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>localPosition and position are one value: nothing is composed through parents.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles => new Vector3(0, 0, (float)(2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI));
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>
        /// Parent scales are not multiplied in here, unlike Unity.
        /// </summary>
        public Vector3 lossyScale => localScale;
        /// <summary>Scales and moves a local point; nothing in the game is rotated, so rotation is not applied.</summary>
        public Vector3 TransformPoint(Vector3 p) => new Vector3(position.x + p.x * localScale.x, position.y + p.y * localScale.y, position.z + p.z * localScale.z);
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched by exact name; Unity also follows a path with '/'.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        internal override Component Copy(GameObject to)
        {
            Transform t = (Transform)base.Copy(to);
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
