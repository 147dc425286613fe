// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame, as in the engine.</summary>
        public static void Destroy(Object obj)
        {
            EngineHost.destroyQueue.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return EngineHost.Clone(original, parent);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // The rotation argument is ignored here, unlike Unity, which applies it to the copy.
            GameObject copy = EngineHost.Clone(original, parent);
            copy.transform.position = position;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of the given object is marked as kept even when a child is passed. Unity
            // accepts only root GameObjects here and logs a warning for any other.
            go.transform.root.gameObject.kept = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            EngineHost.ActiveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return EngineHost.Tree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            EngineHost.FillSerializable(component, 0);
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && EngineHost.loading == 0 && activeInHierarchy && !IsAsset)
                behaviour.Activate();
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        /// <summary>
        /// Only the getter is overridden, so setting name on a component writes the inherited base
        /// property and leaves the GameObject's name unchanged. In Unity, setting a component's
        /// name renames its GameObject.
        /// </summary>
        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.awoken && gameObject.activeInHierarchy)
                    behaviour.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal bool IsLive { get { return awoken && !destroyed && enabled && gameObject.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Next();
            if (!coroutine.done)
                EngineHost.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineHost.coroutines.Where(c => c.owner == this))
                coroutine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, time = time });
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!destroyed && enabled && gameObject.activeInHierarchy)
                Send("OnEnable");
        }

        internal void Deactivate()
        {
            StopAllCoroutines();
            if (awoken && enabled)
                Send("OnDisable");
        }

        /// <summary>Calls a message method such as Update, private ones and those of base classes too.</summary>
        internal void Send(string message)
        {
            EngineHost.Send(this, message);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal float wait;
        internal bool done;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Next()
        {
            frame = EngineHost.frame;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            WaitForSeconds seconds = routine.Current as WaitForSeconds;
            // Only WaitForSeconds is recognised. Any other yielded value, including a nested
            // IEnumerator or a Coroutine, waits just one frame, while Unity waits for a yielded
            // coroutine to finish.
            wait = seconds != null ? seconds.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
