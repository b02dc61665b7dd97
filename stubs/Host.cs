// Stand-in for the Unity engine's player loop. Host is the stand-in's own API (not Unity's): the example and the
// tests register scenes and resources, feed input and run frames through it. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> woken = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string sceneToLoad;
        static int running;
        static bool building, endPhase;
        static float fixedTime;

        internal static Scene activeScene = new Scene("", -1);

        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float at;
            internal readonly float repeat;
            internal Invocation(MonoBehaviour owner, string method, float at, float repeat)
            {
                this.owner = owner; this.method = method; this.at = at; this.repeat = repeat;
            }
        }

        /// <summary>Registers a scene; build indexes follow the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>What Resources.Load returns for the path; a GameObject asset is marked as a prefab.</summary>
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject go) Prefab(go);
            resources[path] = asset;
        }

        internal static Object Resource(string path) => resources.TryGetValue(path, out Object o) ? o : null;

        /// <summary>Marks the object and its children as an asset: out of the scene, only cloned by Instantiate.</summary>
        public static void Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.prefab = true;
                objects.Remove(g);
                pending.RemoveAll(b => b.go == g);
            }
        }

        public static void SetTouches(params Touch[] touches) => Input.touchList = touches;

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.mouse = position;
            Input.held = held;
        }

        public static void PressKey(KeyCode key) => Input.keysNext.Add(key);

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width; Screen.height = height; Screen.dpi = dpi;
        }

        /// <summary>Empties the world: objects, scenes, resources, PlayerPrefs, time, input and the services.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            foreach (var list in new IList[] { objects, woken, pending, toDestroy, routines, invokes, scenes, OpenedUrls }) list.Clear();
            resources.Clear();
            PlayerPrefs.DeleteAll();
            sceneToLoad = null;
            activeScene = new Scene("", -1);
            Time.Reset();
            fixedTime = 0;
            Input.Reset();
            Random.InitState(0);
            SetScreen(1080, 1920, 480);
            Platform = RuntimePlatform.LinuxPlayer;
            QuitRequested = false;
            ShowAds.instance = null;
            PurchaseInappHandler.instance = null;
            DG.Tweening.DOTween.tweens.Clear();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Frame();
        }

        /// <summary>One frame: waking, Start, FixedUpdate, Update, coroutines and invokes, contacts, OnGUI, the end of
        /// the frame (WaitForEndOfFrame, Destroy, scene load).</summary>
        public static void Frame(float dt = 1 / 60f)
        {
            Flush();
            running++;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                for (int i = 0; i < woken.Count; i++)
                {
                    MonoBehaviour b = woken[i];
                    if (!b.started && b.enabled && b.go.activeInHierarchy && !b.destroyed)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
                for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) Send("FixedUpdate");
                Send("Update");
                DG.Tweening.DOTween.Step(Time.deltaTime);
                StepRoutines(false);
                foreach (Invocation i in invokes.Where(i => Time.time >= i.at).ToList())
                {
                    if (i.repeat < 0) invokes.Remove(i); else i.at += i.repeat;
                    if (!i.owner.destroyed && (i.repeat < 0 || invokes.Contains(i))) Call(i.owner, i.method);
                }
                // Contact callbacks run once per frame here, after Update, coroutines and invokes,
                // whereas Unity sends them from each fixed physics step, so their timing relative
                // to FixedUpdate differs from Unity's.
                Physics2D.Contacts();
                Send("OnGUI");
                endPhase = true;
                StepRoutines(true);
                endPhase = false;
                AudioSource.EndFrame();
                while (toDestroy.Count > 0)
                {
                    Object o = toDestroy[0];
                    toDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
                if (sceneToLoad != null) Load();
                Input.EndFrame();
            }
            finally
            {
                running--;
                endPhase = false;
            }
        }

        internal static void LoadScene(string name) => sceneToLoad = name;

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(root);
            int index = scenes.FindIndex(s => s.name == name);
            activeScene = new Scene(name, index);
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            Flush();
        }

        /// <summary>Wakes what the host built since the last flush, in creation order.</summary>
        static void Flush()
        {
            var list = pending.ToList();
            pending.Clear();
            running++;
            try
            {
                foreach (MonoBehaviour b in list) b.pending = false;
                foreach (MonoBehaviour b in list) if (!b.destroyed && b.go.activeInHierarchy) Wake(b);
            }
            finally { running--; }
        }

        internal static void Added(MonoBehaviour b)
        {
            // Unlike Unity, where AddComponent on an active object runs Awake at once, a behaviour
            // added outside a frame or while a scene builder runs is queued and woken only at the
            // next flush. Fields set after AddComponent are therefore already in place when Awake
            // runs.
            if (running > 0 && !building)
            {
                if (b.go.activeInHierarchy) Wake(b);
            }
            else
            {
                b.pending = true;
                pending.Add(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            woken.Add(b);
            Call(b, "Awake");
            if (b.enabled && b.go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<GameObject> Findable() => objects.Where(g => g.activeInHierarchy && !g.destroyed).ToList();

        /// <summary>An object became active: wakes what never woke, enables what did.</summary>
        internal static void Enable(GameObject go)
        {
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.pending) continue;
                    if (!b.awoken) Wake(b);
                    else if (b.enabled) Call(b, "OnEnable");
                }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
            {
                if (b.awoken && b.enabled) Call(b, "OnDisable");
                foreach (Coroutine r in routines.Where(r => r.owner == b)) r.done = true;
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c.go.activeInHierarchy && c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                End(c);
                c.go.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            var tree = Tree(go).ToList();
            foreach (GameObject g in tree.Where(g => g.activeInHierarchy).ToList()) Disable(g);
            foreach (GameObject g in tree)
            {
                foreach (Component comp in g.components.ToList()) End(comp);
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.SetParent(null, false);
        }

        static void End(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken) Call(b, "OnDestroy");
                woken.Remove(b);
                pending.Remove(b);
                invokes.RemoveAll(i => i.owner == b);
                foreach (Coroutine r in routines.Where(r => r.owner == b)) r.done = true;
            }
            c.destroyed = true;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in woken.ToList())
                if (b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, message);
        }

        /// <summary>Sends a message to every behaviour on the object, enabled or not, as Unity's contacts do.</summary>
        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed) Call(b, message, arg);
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        /// <summary>Calls a message by name; an exception is printed, as Unity's console would show it.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = arg != null ? Method(b.GetType(), name, 1) : null;
            object[] args = m != null ? new[] { arg } : null;
            m ??= Method(b.GetType(), name, 0);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine($"Exception in {b.GetType().Name}.{name}: {e.InnerException}"); }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Exception in coroutine of {r.owner.GetType().Name}: {e}");
                r.done = true;
                return;
            }
            // Any yield value other than WaitForEndOfFrame and WaitForSeconds, whether null or a
            // nested coroutine, resumes on the next frame; Unity would wait for a yielded
            // coroutine or IEnumerator to finish first.
            object wait = r.body.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.frame = r.endOfFrame && running > 0 && !endPhase ? Time.frameCount : Time.frameCount + 1;
            r.until = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (Coroutine r in routines.ToList())
            {
                if (r.done || r.endOfFrame != endOfFrame || Time.frameCount < r.frame || Time.time < r.until) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Instantiate: deep-clones the hierarchy, points references inside it to the clone's own parts, and
        /// wakes the clone.</summary>
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            running++;
            try { if (copy.activeInHierarchy) Enable(copy); }
            finally { running--; }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.layer = src.layer;
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Skip(1)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            go.transform._parent = parent;
            parent?.children.Add(go.transform);
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool own = t.Assembly == typeof(Host).Assembly;
                    if (f.IsNotSerialized || !(own || f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static bool Serialized(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsArray && Serialized(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]))
            || (!t.IsGenericType && t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
