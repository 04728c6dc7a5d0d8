// Stand-in for the Unity engine: the host side. The player and the tests use it to register a
// scene's builder, make prefabs, step frames and press keys; the engine's own calls run through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Game time that one frame lasts.</summary>
        public const float FrameTime = 0.05f;
        const float Epsilon = 0.0001f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingScene;
        static int frame;
        static bool building;

        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }
        /// <summary>How many scenes have been loaded, the same one again included.</summary>
        public static int SceneLoads { get; private set; }
        public static IReadOnlyList<GameObject> Roots => roots.ToArray();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int resumeFrame;
        }

        /// <summary>Forgets every object, scene and setting, and points persistentDataPath at dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); builders.Clear(); destroys.Clear(); routines.Clear(); pressed.Clear(); keysDown.Clear();
            pendingScene = null; SceneName = null; QuitRequested = false; frame = 0; Time.time = 0f;
            Screen.sleepTimeout = 0;
            Application.persistentDataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
            Social.boards.Clear();
        }

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Loads a scene at once, as the game's start does.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.keep) DestroyNow(root);
            SceneName = name;
            SceneLoads++;
            if (!builders.TryGetValue(name, out Action builder)) throw new ArgumentException("no scene named " + name);
            building = true;
            try { builder(); } finally { building = false; }
            foreach (GameObject root in roots.ToArray()) AwakeTree(root);
        }

        /// <summary>An object outside the scene, never started, for Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            roots.Remove(go);
            return go;
        }

        /// <summary>The key reads as pressed in the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - Epsilon));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>
        /// One frame: Start, then the host's input (a click, as the event system would pass it on),
        /// Update, coroutines, destroys, then a pending scene load.
        /// </summary>
        public static void Step(Action input = null)
        {
            frame++;
            // Time.time moves by exactly FrameTime each frame, unlike Unity, where it follows the
            // real time that passes. So Wait(0.12) steps ceil(2.4 - 0.0001) = 3 frames and ends at
            // Time.time 0.15.
            Time.time = frame * FrameTime;
            keysDown.Clear();
            keysDown.UnionWith(pressed);
            pressed.Clear();

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && Alive(behaviour) && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            input?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Alive(behaviour) && behaviour.isActiveAndEnabled) Call(behaviour, "Update");

            foreach (Routine routine in routines.ToArray())
            {
                // Only a destroyed owner ends a routine here. Unity also stops a behaviour's
                // coroutines when its GameObject is deactivated, but in this stub an inactive
                // owner's routine keeps running.
                if (!Alive(routine.owner)) routines.Remove(routine);
                else if (frame >= routine.resumeFrame && Time.time + Epsilon >= routine.resumeAt) Advance(routine);
            }

            foreach (var entry in destroys.ToArray())
            {
                if (entry.at > Time.time + Epsilon) continue;
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }

            keysDown.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, all);
            return all;
        }

        static void Walk(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, all);
        }

        static List<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(Component component) => !component.destroyed && !component.gameObject.destroyed;

        internal static GameObject Root(GameObject go)
        {
            while (go.transform.parentTransform != null) go = go.transform.parentTransform.gameObject;
            return go;
        }

        /// <summary>Awake for each behaviour of an active object in the scene that has not had it.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (building || !roots.Contains(Root(go)) || !go.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.awoken) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null) Invoke(info, behaviour, null);
        }

        internal static object Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
            return new Coroutine();
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            if (!routines.Contains(routine)) routines.Add(routine);
            routine.resumeFrame = frame + 1;
            // Any yield other than WaitForSeconds resumes on the next frame here, a nested
            // IEnumerator or Coroutine included. Unity instead waits for a yielded coroutine to
            // finish.
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!ReferenceEquals(target, null)) destroys.Add((target, Time.time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                Transform parent = go.transform.parentTransform;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else target.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies the hierarchy: each component is made new and takes the original's public fields
        /// (the engine's own components all their state); references into the original point at
        /// the copy's counterparts, others stay. Awake runs on the copy at once.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component component) CopyFields(component, pair.Value, map);
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, unlike Unity, which appends (Clone). As in Unity,
            // the top copy ends up as a new root, since the GameObject constructor adds it to
            // roots and only children are reparented.
            var go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            if (parent != null) go.transform.SetParent(parent);
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Of types outside this assembly, only public fields are copied. Unity also
                    // copies private fields marked with SerializeField, which this stub leaves as
                    // the new instance made them.
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly || !(engine || field.IsPublic)) continue;
                    field.SetValue(target, MapValue(field.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object reference:
                    return map.TryGetValue(reference, out object counterpart) ? counterpart : reference;
                case string _:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(MapValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(MapValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            // An object of a non-value type from outside this assembly is shared by reference with
            // the original. Unity deep-copies serializable classes held in fields.
            if (type.IsValueType || type.Assembly != typeof(Host).Assembly) return value;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
