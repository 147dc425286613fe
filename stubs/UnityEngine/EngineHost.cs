// Stand-in for the Unity engine: what the engine itself does for a scene (frames, lifecycle, coroutines,
// Invoke, Destroy, scene loading, serialized fields), as one surface for the host program and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        private const float EPSILON = 1e-4f;
        private const BindingFlags MEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingScene;
        internal static int loading;
        internal static int frame;

        /// <summary>Scene builders, by the name that SceneManager.LoadScene is given.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>The live GameObjects of the scene, roots in sibling order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(go => !go.IsAsset).ToList(); } }

        public static void Reset()
        {
            foreach (GameObject go in objects)
                MarkDestroyed(go);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            Scenes.Clear();
            pendingScene = null;
            frame = 0;
            Time.deltaTime = 0;
            Application.lastOpenedURL = null;
            PlayerPrefs.Reload();
        }

        /// <summary>Runs build as scene loading does: Awake and OnEnable wait until it returns.</summary>
        public static void Build(Action build)
        {
            loading++;
            try
            {
                build();
            }
            finally
            {
                loading--;
            }
            if (loading == 0)
            {
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
                    behaviour.Activate();
            }
        }

        /// <summary>Sets a serialized field by name, as scene loading does.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            FieldInfo info = Field(target.GetType(), field);
            Type type = info.FieldType;
            if (value is Array && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                value = Activator.CreateInstance(type, value);
            else if (value is IConvertible && !type.IsInstanceOfType(value) && !type.IsEnum)
                value = Convert.ChangeType(value, type);
            info.SetValue(target, value);
            return target;
        }

        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.asset = true;
            objects.Remove(prefab);
            return prefab;
        }

        public static void Run(float seconds, float deltaTime = 1 / 30f)
        {
            for (float t = 0; t < seconds - EPSILON; t += deltaTime)
                Step(deltaTime);
        }

        public static void Step(float deltaTime = 1 / 30f)
        {
            frame++;
            if (pendingScene != null)
            {
                Action build = Scenes[pendingScene];
                pendingScene = null;
                foreach (GameObject root in objects.Where(go => go.transform.parent == null && !go.kept).ToList())
                    DestroyNow(root);
                Build(build);
            }
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                if (behaviour.IsLive)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            // FixedUpdate is sent once per Step, with the same deltaTime as Update. Unity instead
            // runs FixedUpdate on its own fixed timestep, so it can run zero, one or several times
            // in a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                {
                    if (behaviour.IsLive)
                        behaviour.Send(message);
                }
            }
            foreach (Invocation invocation in invokes.ToList())
            {
                invocation.time -= deltaTime;
                if (invocation.time > EPSILON)
                    continue;
                invokes.Remove(invocation);
                if (!invocation.owner.destroyed)
                    Send(invocation.owner, invocation.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.done || coroutine.frame == frame)
                    continue;
                coroutine.wait -= deltaTime;
                if (coroutine.wait <= EPSILON)
                    coroutine.Next();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject obj in destroyQueue.ToList())
                DestroyNow(obj);
            destroyQueue.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly = false)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                if (activeOnly && !child.gameObject.activeSelf)
                    continue;
                foreach (GameObject go in Tree(child.gameObject, activeOnly))
                    yield return go;
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive || go.IsAsset || loading > 0)
                return;
            foreach (GameObject child in Tree(go, true).ToList())
            {
                foreach (MonoBehaviour behaviour in child.components.OfType<MonoBehaviour>().ToList())
                {
                    if (wasActive)
                        behaviour.Deactivate();
                    else
                        behaviour.Activate();
                }
            }
        }

        internal static void Send(MonoBehaviour target, string message)
        {
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, MEMBERS, null, Type.EmptyTypes, null);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            if (go.activeInHierarchy)
                go.SetActive(false);
            go.transform.SetParent(null, false);
            foreach (GameObject child in Tree(go).ToList())
            {
                MarkDestroyed(child);
                objects.Remove(child);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
                component.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy = CloneTree(original, map);
            copy.SetActive(false);
            loading--;
            foreach (Object clone in map.Values.OfType<Component>())
            {
                for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Only references held directly in component fields are pointed at their
                    // clones. References inside lists, arrays or nested serializable objects keep
                    // pointing at the original hierarchy, whereas Unity remaps those as well.
                    foreach (FieldInfo field in type.GetFields(MEMBERS))
                    {
                        Object reference = field.GetValue(clone) as Object;
                        Object mapped;
                        if (reference != null && map.TryGetValue(reference, out mapped))
                            field.SetValue(clone, mapped);
                    }
                }
            }
            copy.transform.SetParent(parent, false);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // The clone is a shallow memberwise copy, so list, array and nested-object fields
                // stay shared between the original and the copy. Unity's Instantiate gives the
                // clone its own copies of serialized data.
                Component clone = component.CloneFor(copy);
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Gives null serialized fields the empty values that the engine's serializer gives them.</summary>
        internal static void FillSerializable(object target, int depth)
        {
            for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(MEMBERS))
                {
                    if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.IsNotSerialized || field.GetValue(target) != null)
                        continue;
                    object value = EmptyValue(field.FieldType, depth);
                    if (value != null)
                        field.SetValue(target, value);
                }
            }
        }

        private static object EmptyValue(Type type, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (depth > 4 || !type.IsClass || type.IsAbstract || !type.IsSerializable || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            object value = Activator.CreateInstance(type);
            FillSerializable(value, depth + 1);
            return value;
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, MEMBERS);
                if (field != null)
                    return field;
            }
            throw new ArgumentException("No field " + name);
        }
    }
}
