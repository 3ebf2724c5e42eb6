// The host's side of the engine stand-in: it runs a scene frame by frame, sending the scripts their
// messages by name (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), stepping physics and
// coroutines, and carrying out destroys and level loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading = true;
        static int frame, nextLevel = int.MinValue;
        static string nextLevelName;

        /// <summary>The objects of the scene, in the order they were made.</summary>
        public static IList<GameObject> Objects { get { return scene.AsReadOnly(); } }

        /// <summary>Runs one frame of deltaTime seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (loading)
            {
                // Objects that the host built since the last load are one scene: all wake before any Start.
                loading = false;
                foreach (GameObject go in scene.ToArray()) Wake(go);
            }
            MonoBehaviour[] scripts = scene.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in scripts)
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // Physics steps once a frame by the scaled frame time, and no FixedUpdate message is
            // sent. Unity instead runs FixedUpdate and its physics step at the fixed timestep,
            // Time.fixedDeltaTime, which can happen zero or more times in one frame. Coroutines
            // waiting on WaitForFixedUpdate therefore resume here once a frame.
            Physics.Step(Time.deltaTime);
            Resume(true);
            foreach (MonoBehaviour b in scripts) if (b.live && b.started) Call(b, "Update", null);
            Resume(false);
            foreach (MonoBehaviour b in scripts) if (b.live && b.started) Call(b, "LateUpdate", null);
            EndOfFrame();
        }

        /// <summary>Clears the scene, time, input, stored preferences and the loaded level.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            doomed.Clear();
            loading = true;
            nextLevel = int.MinValue;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            Input.Reset();
            Physics.Reset();
            PlayerPrefs.DeleteAll();
        }

        static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake", null);
                Refresh(b);
            }
        }

        internal static void Added(Component c)
        {
            if (!loading && c is MonoBehaviour) Wake(c.gameObject);
        }

        // Sends OnEnable or OnDisable when a script's enabled-and-active state really changes.
        internal static void Refresh(MonoBehaviour b)
        {
            bool live = b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            if (live == b.live) return;
            b.live = live;
            Call(b, live ? "OnEnable" : "OnDisable", null);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            go.active = value;
            foreach (GameObject child in go.Subtree().ToArray())
            {
                if (!loading) Wake(child);
                foreach (MonoBehaviour b in child.GetComponents<MonoBehaviour>())
                {
                    Refresh(b);
                    if (!child.activeInHierarchy) coroutines.RemoveAll(c => c.owner == b);
                }
            }
        }

        // Calls a method by name, private ones and those of base classes included; an exception is
        // printed and the frame goes on, as in the engine.
        internal static object Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name, value);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator && (name == "Start" || name == "OnEnable")) b.StartCoroutine((IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message
                    + Environment.NewLine + inner.StackTrace);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, object value)
        {
            string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(flags).Where(m => m.Name == name).ToArray();
                found = named.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[key] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in coroutine of " + c.owner.GetType().Name + ": " + e.GetType().Name + ": " + e.Message
                    + Environment.NewLine + e.StackTrace);
                more = false;
            }
            c.done = !more;
            if (!more) return;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
            c.fixedStep = c.routine.Current is WaitForFixedUpdate;
            c.resumeFrame = frame + 1;
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.fixedStep != fixedStep || frame < c.resumeFrame || Time.time < c.resumeAt) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void Keep(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keepOnLoad = true;
        }

        internal static void RequestLevel(int index, string name)
        {
            Console.WriteLine("Loading level " + index + (name == "" ? "" : " (" + name + ")"));
            nextLevel = index;
            nextLevelName = name;
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.ToArray())
            {
                if (d.Value > Time.time) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (nextLevel != int.MinValue)
            {
                // The old scene goes, but for what DontDestroyOnLoad keeps; the host builds the new one.
                foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
                Application.loadedLevel = nextLevel;
                Application.loadedLevelName = nextLevelName;
                nextLevel = int.MinValue;
                loading = true;
            }
            Input.EndFrame();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Gone(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (GameObject child in go.Subtree().ToArray())
            {
                foreach (Component c in child.components) Gone(c);
                child.destroyed = true;
                scene.Remove(child);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Gone(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            c.destroyed = true;
            if (b == null) return;
            coroutines.RemoveAll(r => r.owner == b);
            // A destroyed script gets OnDisable here if it was live, but it never gets OnDestroy.
            // Unity, by contrast, sends OnDestroy to a destroyed script whose object had been
            // active.
            if (b.live)
            {
                b.live = false;
                Call(b, "OnDisable", null);
            }
        }

        // Copies an object with its components and children; references inside the copied tree point to the copies.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!loading) foreach (GameObject go in copy.Subtree().ToArray()) Wake(go);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.ShallowCopy();
                MonoBehaviour b = clone as MonoBehaviour;
                if (b != null) b.awoken = b.started = b.live = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object v = f.GetValue(c) as Object;
                    Object mapped;
                    if (!ReferenceEquals(v, null) && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
                }
            }
        }
    }
}
