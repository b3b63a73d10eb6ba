// Stand-in for Unity's player loop (the engine is not available here): the frame loop that the
// example and the tests drive, the scene registry, the script lifecycle, Invoke timers, coroutines,
// deferred Destroy and the (empty) level loads.
//
// One Step() is one frame:
//   Start (for scripts not started yet), FixedUpdate, Update, Invokes, coroutines, LateUpdate,
//   WaitForEndOfFrame coroutines, deferred Destroy (OnDisable, OnDestroy), then Time advances.
// Messages are found by name by reflection (private or public, declared or inherited) and cached per type.
// An exception thrown by game code called from here is printed (one line), kept in Exceptions, and the
// frame goes on, as Unity logs it and carries on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;

        /// Exceptions thrown by game code that the loop called (messages, Invoke, coroutines), oldest first.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Scene registry (destroyed entries are dropped at the end of each frame).
        internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();

        static readonly List<PendingDestroy> s_destroyQueue = new List<PendingDestroy>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> s_levelLoads = new List<AsyncOperation>();

        internal static int s_buildingAsset;     // > 0 while Resources.Load builds a prefab (its objects are not in the scene)
        internal static int s_suspendLifecycle;  // > 0 while Instantiate / CreateSceneObject build a hierarchy
        static bool s_inFrame;
        static bool s_endOfFrameDone;            // this frame's WaitForEndOfFrame phase has run
        static bool s_anyDestroyed;
        static double s_fixedTimeAccumulator;

        const double Epsilon = 1e-5;

        sealed class PendingDestroy { public Object obj; public double due; }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate;   // <= 0: once
            public bool cancelled;
        }

        // ---- public API --------------------------------------------------------------------

        /// Runs one frame.
        public static void Step()
        {
            s_inFrame = true;
            s_endOfFrameDone = false;
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;

            // A Destroy called between frames (by the example or a test, as after Unity's updates)
            // is done before this frame runs, as Unity does it before the frame ends.
            RunDestroys();
            if (s_anyDestroyed) Compact();

            TickLevelLoads();
            RunStarts();
            RunFixedUpdates();

            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!CanRun(mb)) continue;
                if (!mb.m_started) SendStart(mb);
                if (CanRun(mb)) Call(mb, mb.m_messages.Update, null);
            }

            RunInvokes();
            RunCoroutines(false);

            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (CanRun(mb) && mb.m_started) Call(mb, mb.m_messages.LateUpdate, null);

            RunCoroutines(true);
            s_endOfFrameDone = true;
            RunDestroys();
            if (s_anyDestroyed) Compact();

            Time.s_time += Time.deltaTime;
            Time.s_unscaledTime += FrameTime;
            s_inFrame = false;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        /// Steps frames until done() is true (checked before the first frame and after each); false if
        /// maxFrames frames ran without it.
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            if (done()) return true;
            for (int i = 0; i < maxFrames; i++)
            {
                Step();
                if (done()) return true;
            }
            return false;
        }

        /// Destroys every scene object (DontDestroyOnLoad ones too, with OnDisable/OnDestroy), drops
        /// invokes, coroutines and level loads, puts Time back to 0 (timeScale 1), releases Input,
        /// forgets loaded Resources, and reloads PlayerPrefs and Application.persistentDataPath.
        /// Game statics are not touched.
        public static void Reset()
        {
            foreach (GameObject go in s_gameObjects.ToArray())
                if (!go.m_destroyed && (object)go.m_transform.m_parent == null) DestroyGameObject(go);
            foreach (GameObject go in s_gameObjects) go.m_destroyed = true;
            foreach (MonoBehaviour mb in s_behaviours) mb.m_destroyed = true;
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_destroyQueue.Clear();
            s_invokes.Clear();
            foreach (Coroutine co in s_coroutines) co.m_done = true;
            s_coroutines.Clear();
            s_levelLoads.Clear();
            s_buildingAsset = 0;
            s_suspendLifecycle = 0;
            s_inFrame = false;
            s_anyDestroyed = false;
            s_fixedTimeAccumulator = 0;
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.Unload();
            Resources.ClearCache();
            Exceptions.Clear();
        }

        /// An editor-made scene object: the components are added, null serialized references get
        /// placeholders (the same rule as prefabs), then Awake/OnEnable run.
        public static GameObject CreateSceneObject(string name, params Type[] components)
        {
            GameObject go;
            s_suspendLifecycle++;
            try
            {
                go = new GameObject(name);
                if (components != null)
                    foreach (Type t in components) AddComponent(go, t);
                PrefabLoader.FillPlaceholders(go);
            }
            finally { s_suspendLifecycle--; }
            if (go.activeInHierarchy) OnActiveInHierarchyChanged(go);
            return go;
        }

        /// An editor-made scene: its object, described in a JSON file of the prefab format, is built
        /// (serialized references wired or filled with placeholders) and placed in the scene, then
        /// Awake/OnEnable run.
        public static GameObject LoadScene(string file)
        {
            GameObject asset = PrefabLoader.Load(file);
            GameObject go = Object.Instantiate(asset);
            go.name = asset.name;
            return go;
        }

        // ---- scene registry and lifecycle ------------------------------------------------------

        internal static void RegisterGameObject(GameObject go)
        {
            s_gameObjects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null) throw new ArgumentNullException("componentType");
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) UseRectTransform(go);
                return go.m_transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && (object)go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
            if (NeedsRectTransform(type)) UseRectTransform(go);

            Component c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(go, c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && go.m_inScene && s_suspendLifecycle == 0 && go.activeInHierarchy)
            {
                SendAwake(mb);
                RefreshEnabledState(mb);
            }
            return c;
        }

        /// Adds a created component to a GameObject without any message.
        internal static void AttachComponent(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.m_messages = Messages.For(mb.GetType());
                if (go.m_inScene) s_behaviours.Add(mb);
            }
        }

        static bool NeedsRectTransform(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.UI" || (t.Namespace == "UnityEngine" && t.Name == "Canvas")) return true;
            return false;
        }

        /// UI objects have a RectTransform instead of a Transform: swap it in, keeping values and hierarchy.
        internal static void UseRectTransform(GameObject go)
        {
            Transform old = go.m_transform;
            if (old is RectTransform) return;
            RectTransform rt = new RectTransform();
            rt.CopyFrom(old);
            rt.m_gameObject = go;
            rt.m_parent = old.m_parent;
            if ((object)old.m_parent != null)
            {
                List<Transform> siblings = old.m_parent.m_children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt.m_children.AddRange(old.m_children);
            foreach (Transform child in rt.m_children) child.m_parent = rt;
            old.m_children.Clear();
            old.m_parent = null;
            go.m_components[0] = rt;
            go.m_transform = rt;
        }

        static void SendAwake(MonoBehaviour mb)
        {
            mb.m_awoken = true;
            Call(mb, mb.m_messages.Awake, null);
        }

        static void SendStart(MonoBehaviour mb)
        {
            mb.m_started = true;
            IEnumerator routine = Call(mb, mb.m_messages.Start, null) as IEnumerator;
            if (routine != null) StartCoroutine(mb, routine);
        }

        /// Sends OnEnable or OnDisable when the script's "enabled and active" state changed.
        internal static void RefreshEnabledState(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if ((object)go == null || !go.m_inScene || mb.m_destroyed) return;
            bool want = mb.m_awoken && mb.m_enabled && !go.m_destroying && go.activeInHierarchy;
            if (want == mb.m_enabledSent) return;
            mb.m_enabledSent = want;
            Call(mb, want ? mb.m_messages.OnEnable : mb.m_messages.OnDisable, null);
        }

        /// go's activeInHierarchy flipped: Awake (first time) and OnEnable, or OnDisable (and its
        /// coroutines stop), for go and the descendants that follow it.
        internal static void OnActiveInHierarchyChanged(GameObject go)
        {
            if (!go.m_inScene || go.m_destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_destroyed) continue;
                if (active && !mb.m_awoken && go.activeInHierarchy) SendAwake(mb);
                RefreshEnabledState(mb);
                if (!active) StopCoroutines(mb, null);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf) OnActiveInHierarchyChanged(child.m_gameObject);
        }

        static bool CanRun(MonoBehaviour mb)
        {
            return mb.m_enabledSent && !mb.m_destroyed;
        }

        static void RunStarts()
        {
            // Scripts created by a Start get their Start in the same pass.
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (CanRun(mb) && !mb.m_started) { any = true; SendStart(mb); }
                if (!any) break;
            }
        }

        static void RunFixedUpdates()
        {
            // FixedUpdate runs once per fixedDeltaTime of scaled time; Time.deltaTime reads fixedDeltaTime there.
            float frameDelta = Time.deltaTime;
            s_fixedTimeAccumulator += frameDelta;
            int count = 0;
            while (Time.fixedDeltaTime > 0f && s_fixedTimeAccumulator + Epsilon >= Time.fixedDeltaTime && count < 10)
            {
                s_fixedTimeAccumulator -= Time.fixedDeltaTime;
                count++;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (CanRun(mb) && mb.m_started) Call(mb, mb.m_messages.FixedUpdate, null);
            }
            if (count == 10) s_fixedTimeAccumulator = 0;
            Time.deltaTime = frameDelta;
        }

        // ---- destroy -----------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            GameObject go = obj as GameObject;
            if ((object)go == null && obj is Component) go = ((Component)obj).m_gameObject;
            if ((object)go != null && !go.m_inScene)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            s_destroyQueue.Add(new PendingDestroy { obj = obj, due = Time.s_time + Math.Max(0f, t) });
        }

        static void RunDestroys()
        {
            // OnDestroy may destroy more objects: go on until nothing due is left.
            for (int pass = 0; pass < 100; pass++)
            {
                List<PendingDestroy> due = s_destroyQueue.FindAll(d => d.due <= Time.s_time + Epsilon);
                if (due.Count == 0) break;
                s_destroyQueue.RemoveAll(d => due.Contains(d));
                foreach (PendingDestroy d in due) DestroyNow(d.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            s_anyDestroyed = true;
            if (obj is GameObject) DestroyGameObject((GameObject)obj);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component) DestroyComponent((Component)obj);
            else obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroying) return;
            List<GameObject> all = new List<GameObject>();
            CollectHierarchy(go, all);
            foreach (GameObject g in all) g.m_destroying = true;
            foreach (GameObject g in all)
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.m_enabledSent)
                    {
                        mb.m_enabledSent = false;
                        Call(mb, mb.m_messages.OnDisable, null);
                    }
                }
            foreach (GameObject g in all)
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.m_awoken) Call(mb, mb.m_messages.OnDestroy, null);
                }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components) c.m_destroyed = true;
                g.m_destroyed = true;
            }
            Transform parent = go.m_transform.m_parent;
            if ((object)parent != null) parent.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
            s_anyDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                if (mb.m_enabledSent)
                {
                    mb.m_enabledSent = false;
                    Call(mb, mb.m_messages.OnDisable, null);
                }
                if (mb.m_awoken) Call(mb, mb.m_messages.OnDestroy, null);
            }
            c.m_gameObject.m_components.Remove(c);
            c.m_destroyed = true;
        }

        internal static void CollectHierarchy(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_transform.m_children) CollectHierarchy(child.m_gameObject, into);
        }

        static void Compact()
        {
            s_gameObjects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_anyDestroyed = false;
        }

        // ---- Invoke ------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            s_invokes.Add(new InvokeEntry
            {
                owner = owner, method = method, due = Time.s_time + Math.Max(0f, time), repeatRate = repeatRate
            });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.m_destroyed) { e.cancelled = true; continue; }
                if (e.due > Time.s_time + Epsilon) continue;
                if (e.repeatRate > 0f) e.due += e.repeatRate;
                else e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else
                    Call(e.owner, m, null);
            }
            s_invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines --------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            GameObject go = owner.m_gameObject;
            if (owner.m_destroyed || !go.m_inScene || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_routine = routine;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_coroutines)
                if (ReferenceEquals(co.m_owner, owner) && (routine == null || ReferenceEquals(co.m_routine, routine)))
                    co.m_done = true;
        }

        /// Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e, co.m_owner.GetType().Name + " coroutine");
                    co.m_done = true;
                    return;
                }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) Finish(co);
                    continue;   // the enclosing IEnumerator resumes at once
                }

                object y = top.Current;
                co.m_resumeFrame = Time.frameCount + 1;
                co.m_resumeTime = 0;
                co.m_atEndOfFrame = false;
                co.m_waitOperation = null;
                co.m_waitCoroutine = null;

                if (y is IEnumerator)
                {
                    co.m_stack.Push((IEnumerator)y);
                    continue;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.m_done) continue;
                    co.m_waitCoroutine = other;
                    co.m_resumeFrame = 0;
                    return;
                }
                WaitForSeconds wait = y as WaitForSeconds;
                if (wait != null)
                {
                    co.m_resumeTime = Time.s_time + wait.m_seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.m_atEndOfFrame = true;
                    co.m_resumeFrame = s_inFrame && !s_endOfFrameDone ? Time.frameCount : Time.frameCount + 1;
                    return;
                }
                AsyncOperation op = y as AsyncOperation;
                if (op != null)
                {
                    co.m_waitOperation = op;
                    return;
                }
                return;   // null or anything else: the next frame
            }
        }

        /// The coroutine ended: the coroutines waiting for it resume at once.
        static void Finish(Coroutine co)
        {
            co.m_done = true;
            foreach (Coroutine waiter in s_coroutines.ToArray())
                if (ReferenceEquals(waiter.m_waitCoroutine, co) && !waiter.m_done && !waiter.m_owner.m_destroyed)
                {
                    waiter.m_waitCoroutine = null;
                    Advance(waiter);
                }
        }

        static bool IsReady(Coroutine co, bool endOfFramePhase)
        {
            if (co.m_atEndOfFrame != endOfFramePhase) return false;
            if (Time.frameCount < co.m_resumeFrame) return false;
            if (co.m_waitCoroutine != null && !co.m_waitCoroutine.m_done) return false;
            if (co.m_waitOperation != null && !co.m_waitOperation.isDone) return false;
            return co.m_resumeTime <= Time.s_time + Epsilon;
        }

        static void RunCoroutines(bool endOfFramePhase)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed) { co.m_done = true; continue; }
                if (IsReady(co, endOfFramePhase)) Advance(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---- level loads -------------------------------------------------------------------

        internal static AsyncOperation LoadLevel(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_levelName = name;
            op.m_additive = additive;
            s_levelLoads.Add(op);
            return op;
        }

        static void TickLevelLoads()
        {
            foreach (AsyncOperation op in s_levelLoads.ToArray())
            {
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                if (!op.m_additive)
                {
                    // A single load replaces the scene: everything but DontDestroyOnLoad objects goes.
                    foreach (GameObject go in s_gameObjects.ToArray())
                        if (!go.m_destroyed && (object)go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad)
                            DestroyGameObject(go);
                }
                Application.loadedLevelName = op.m_levelName;
                op.progress = 1f;
                op.isDone = true;
                s_levelLoads.Remove(op);
            }
        }

        // ---- message dispatch --------------------------------------------------------------

        /// The script messages of one type, looked up once.
        internal sealed class Messages
        {
            static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();

            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;

            public static Messages For(Type type)
            {
                Messages m;
                if (s_cache.TryGetValue(type, out m)) return m;
                m = new Messages
                {
                    Awake = FindMethod(type, "Awake"),
                    OnEnable = FindMethod(type, "OnEnable"),
                    Start = FindMethod(type, "Start"),
                    FixedUpdate = FindMethod(type, "FixedUpdate"),
                    Update = FindMethod(type, "Update"),
                    LateUpdate = FindMethod(type, "LateUpdate"),
                    OnDisable = FindMethod(type, "OnDisable"),
                    OnDestroy = FindMethod(type, "OnDestroy"),
                };
                s_cache[type] = m;
                return m;
            }
        }

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_methodCache =
            new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        /// Instance methods named name, declared on type or a base class (private ones too), most derived first.
        static MethodInfo[] FindMethods(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (s_methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            found = list.ToArray();
            s_methodCache[key] = found;
            return found;
        }

        /// The parameterless method called name (a message, or an Invoke target).
        internal static MethodInfo FindMethod(Type type, string name)
        {
            foreach (MethodInfo m in FindMethods(type, name))
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// For SendMessage: a method called name taking no parameter or one that accepts value.
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            foreach (MethodInfo m in FindMethods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) return m;
                Type pt = ps[0].ParameterType;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
            }
            return null;
        }

        /// Calls a game method; an exception is reported and swallowed, as Unity logs it and goes on.
        internal static object Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, target.GetType().Name + "." + method.Name);
                return null;
            }
        }

        static void Report(Exception e, string where)
        {
            if (Exceptions.Count < 1000) Exceptions.Add(e);
            string at = "";
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n')[0].Trim();
                at = " (" + first + ")";
            }
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + at);
        }
    }
}
