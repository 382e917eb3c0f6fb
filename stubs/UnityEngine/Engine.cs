// Stand-in for the Unity engine, not the engine: the loaded level and the frame step that the host
// program calls in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Simulated seconds per frame.</summary>
        public const float frameTime = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static string pendingLevel;
        public static bool quitRequested;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        /// <summary>Forgets levels, assets, objects, prefs and time; seeds Random.</summary>
        public static void Reset(int seed, string prefsFile)
        {
            scene.Clear();
            levels.Clear();
            assets.Clear();
            routines.Clear();
            destroys.Clear();
            pendingLevel = null;
            quitRequested = false;
            Application.loadedLevelName = null;
            Time.time = 0;
            Input.keyDown = null;
            Random.InitState(seed);
            PlayerPrefs.UseFile(prefsFile);
        }

        public static void RegisterLevel(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>An asset that Resources.Load finds by its name.</summary>
        public static void RegisterAsset(Object asset)
        {
            assets[asset.name] = asset;
        }

        /// <summary>Takes an object and its children out of the level, to be instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        /// <summary>Escape (or another key) is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
        }

        /// <summary>The active objects of the loaded level, in creation order.</summary>
        public static GameObject[] ActiveObjects()
        {
            return scene.FindAll(go => go.activeInHierarchy).ToArray();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !quitRequested; t += frameTime) Step();
        }

        /// <summary>One frame: Starts, Updates, coroutines, the slide, destroys, then a level load.</summary>
        public static void Step()
        {
            // Each frame lasts a fixed frameTime, unlike Unity, where deltaTime follows the real
            // time between frames.
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            // Only Start and Update are called here; Unity also calls Awake, OnEnable, FixedUpdate
            // and LateUpdate, and this stub never runs any of them.
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Call(b, "Update", null);
            foreach (Routine r in routines.ToArray())
                if (r.owner.gameObject.destroyed) routines.Remove(r);
                else if (Time.time >= r.resumeAt) Resume(r.owner, r.body);
            Slide();
            foreach (KeyValuePair<GameObject, float> d in destroys.ToArray())
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    Remove(d.Key);
                }
            Input.keyDown = null;
            if (pendingLevel != null) LoadLevel();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) all.Add(b);
            return all;
        }

        private static bool Live(Behaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        private static void LoadLevel()
        {
            string name = pendingLevel;
            pendingLevel = null;
            if (!levels.TryGetValue(name ?? "", out Action build))
            {
                Debug.LogError("Level not found: " + name);
                return;
            }
            foreach (GameObject go in scene) go.destroyed = true;
            scene.Clear();
            routines.Clear();
            destroys.Clear();
            Application.loadedLevelName = name;
            build();
        }

        /// <summary>Rigidbody2D positions move by velocity, velocity slows by drag, triggers see bodies enter.</summary>
        private static void Slide()
        {
            float dt = Time.deltaTime;
            var triggers = new List<Collider2D>();
            foreach (GameObject go in scene)
                if (go.GetComponent<Collider2D>() is Collider2D trigger && trigger.isTrigger) triggers.Add(trigger);
            foreach (GameObject go in scene.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || go.destroyed || !go.activeInHierarchy) continue;
                Vector3 before = go.transform.position;
                // Bodies move freely: unlike Unity, non-trigger colliders stop nothing and no
                // gravity is applied.
                Vector3 after = before + body.velocity * dt;
                go.transform.position = after;
                body.velocity = body.velocity * Mathf.Max(0, 1 - body.drag * dt);
                // Only the trigger's own object gets OnTriggerEnter2D, and only when the body's
                // position crosses into the box; Unity tests collider overlap and messages both
                // objects.
                foreach (Collider2D trigger in triggers)
                    if (trigger.gameObject != go && trigger.gameObject.activeInHierarchy && !trigger.Contains(before) && trigger.Contains(after))
                        trigger.gameObject.SendMessage("OnTriggerEnter2D", go.GetComponent<Collider2D>());
            }
        }

        internal static void Destroy(GameObject go, float delay)
        {
            destroys.Add(new KeyValuePair<GameObject, float>(go, Time.time + delay));
        }

        private static void Remove(GameObject go)
        {
            go.destroyed = true;
            scene.Remove(go);
            if (go.transform.parent != null) go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            routines.RemoveAll(r => r.body == body);
            if (!body.MoveNext()) return;
            // Any other yielded value means no wait: a routine started during Start or Update
            // resumes again in this same frame's coroutine pass, whereas Unity resumes after yield
            // return null only in the next frame.
            float wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add(new Routine { owner = owner, body = body, resumeAt = Time.time + wait });
        }

        /// <summary>Calls a script's message method by name; one without it is skipped.</summary>
        internal static void Call(Component target, string name, object value)
        {
            var key = Tuple.Create(target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // The script's exception escapes Step and skips the rest of the frame, unlike
                // Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>A copy of the object and its children, with their components' field values.
        /// References to the original's own objects and components point at the copy's.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in copies)
                if (pair.Key is Component from && !(from is Transform))
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Every instance field is copied, private and unserialised ones too,
                            // unlike Unity's Instantiate, which copies only serialised fields.
                            object value = f.GetValue(from);
                            if (value != null && copies.TryGetValue(value, out object mapped)) value = mapped;
                            f.SetValue(pair.Value, value);
                        }
            foreach (object c in copies.Values)
                if (c is MonoBehaviour b) b.started = false;
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components)
                if (!(c is Transform)) copies[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
