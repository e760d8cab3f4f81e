// Stand-in for the Unity engine, which no machine here has: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, only as far as the game's scripts and the player use them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and a Component original throws
            // InvalidCastException, while Unity clones that component's GameObject and returns the
            // copied component.
            GameObject copy = ((GameObject)original).Clone(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Print(copy.name, "Instantiate");
            Engine.Activate(copy);
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Component>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
            Array typed = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
            return (Object[])typed;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!Engine.loading) Engine.Print(name, "SetActive " + value);
            if (was && !activeInHierarchy) Engine.Deactivate(this);
            else if (!was && activeInHierarchy) Engine.Activate(this);
        }

        /// <summary>
        /// Only an exact name matches here, while Unity's Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!Engine.loading && activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            // Every script gets the message here even when the object is inactive, while Unity
            // sends no messages to inactive objects.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) received |= Engine.Message(mb, methodName, value);
            if (!received) Engine.Print(name, "SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone(string cloneName)
        {
            var copy = new GameObject(cloneName, true) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform)) copy.Attach(c.Copy());
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Clone(child.name).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal virtual Component Copy()
        {
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour mb) mb.awoken = mb.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && !Engine.loading && gameObject.activeInHierarchy)
                    Engine.Message(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName, null), methodName);

        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
    }

    public sealed class Coroutine { }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, where the local position
            // is rotated and scaled by the parent's.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            // Rotation is only the local one here, while Unity combines it with the rotation of
            // every parent.
            get => localRotation;
            set => localRotation = value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        /// <summary>
        /// Only a direct child with that exact name is found here, while Unity also follows paths
        /// with slashes.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, while Unity adds the required component when this script is
        /// added.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
