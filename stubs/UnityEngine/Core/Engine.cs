// Stand-in only (no such class in Unity): the engine's object registry, the messages in Unity's
// order, coroutines, the frame loop that a host drives, scene loading and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>(), afterFixed = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<MethodInfo, int> parameterCounts = new Dictionary<MethodInfo, int>();
        static string pendingScene;

        /// <summary>Where log lines go (the host's log); one line a call.</summary>
        public static Action<string> LogWriter = Console.WriteLine;
        public static void Log(string line) => LogWriter?.Invoke(line);

        /// <summary>Destroys every object, as at the end of a run, and drops time, scene, input and
        /// listeners: a fresh engine for the next run.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); destroys.Clear(); endOfFrame.Clear(); afterFixed.Clear();
            pendingScene = null;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            Application.quitRequested = false;
        }

        // ---- registry ----

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        static IEnumerable<Component> Live() =>
            objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.ToArray()).Where(c => !c.destroyed);

        /// <summary>Every component of type T on an object active in hierarchy, in creation order.</summary>
        public static IEnumerable<T> Components<T>() => Live().OfType<T>();
        internal static IEnumerable<Component> Components(Type type) => Live().Where(type.IsInstanceOfType);

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= args)
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
                if (m != null) parameterCounts[m] = m.GetParameters().Length;
            }
            return m;
        }

        static object Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return null;
            var m = FindMethod(c.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return null;
            // Unlike Unity's log entry, which carries the stack trace, the logged line gives only
            // the exception's type name and message and the script and message that threw.
            try
            {
                var result = m.Invoke(c, parameterCounts[m] == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine, null);
                return result;
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception in a script and goes on with the frame.
                Log("error " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")");
                return null;
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && FindMethod(c.GetType(), name, 1) != null)
                {
                    any = true;
                    Call(c, name, value, true);
                }
            return any;
        }

        // ---- activation ----

        internal static void Awaken(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                c.EngineAwake();
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (go.activeInHierarchy) Awaken(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Disable(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable");
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (value) Awaken(b);
            else if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float at) => destroys.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) foreach (var c in go.components.ToArray()) Disable(c);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.transform._parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp.gameObject.activeInHierarchy) Disable(comp);
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken)
            {
                Call(c, "OnDestroy");
                c.EngineDestroy();
            }
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    co.Stop();
                    Log("error " + e.GetType().Name + ": " + e.Message + " (coroutine of " + co.owner.GetType().Name + ")");
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.Stop(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) co.resumeAt = Time.unscaledTime + r.seconds;
                else if (y is WaitForEndOfFrame) endOfFrame.Add(co);
                else if (y is WaitForFixedUpdate) afterFixed.Add(co);
                return;
            }
        }

        static bool Due(Coroutine co) => co.waitingOn switch
        {
            null => true,
            WaitForSeconds _ => Time.time >= co.resumeAt,
            WaitForSecondsRealtime _ => Time.unscaledTime >= co.resumeAt,
            WaitForEndOfFrame _ => false,
            WaitForFixedUpdate _ => false,
            _ => true,
        };

        static void ResumeAll(List<Coroutine> list)
        {
            var now = list.ToArray();
            list.Clear();
            foreach (var co in now) if (!co.done) Step(co);
        }

        // ---- the frame ----

        static void ForEach(string message)
        {
            foreach (var c in Live().ToArray())
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && c.started) Call(c, message);
        }

        /// <summary>One frame of 1/60 s: fixed steps and physics, Start, Update, coroutines, LateUpdate,
        /// rendering, end-of-frame coroutines, destroys and scene loads.</summary>
        public static void Frame()
        {
            // Every frame advances exactly FrameTime of unscaled time, whatever
            // Application.targetFrameRate holds, where in Unity deltaTime follows the real time
            // between frames.
            Time.BeginFrame(FrameTime);
            float target = Time.time + FrameTime * Time.timeScale;
            while (Time.fixedTime + Time.fixedDeltaTime <= target + 1e-6f)
            {
                Time.BeginFixed();
                ForEach("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                ResumeAll(afterFixed);
            }
            Time.EndFixed(target);

            foreach (var c in Live().ToArray())
                if (!c.started && c.awoken && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy && !c.destroyed)
                {
                    c.started = true;
                    c.EngineStart();
                    Call(c, "Start");
                }
            ForEach("Update");
            foreach (var mb in Live().OfType<MonoBehaviour>().ToArray())
                foreach (var co in mb.coroutines.ToArray())
                    if (!co.done && Due(co))
                    {
                        co.waitingOn = null;
                        Step(co);
                    }
            ForEach("LateUpdate");
            foreach (var c in Live().ToArray())
                if (c.started && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
            Camera.RenderAll();
            ResumeAll(endOfFrame);

            // Destroys whose time has come take effect here, after rendering and end-of-frame
            // coroutines, where Unity completes destruction after the current Update loop and
            // before rendering.
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingScene != null) LoadPending();
            Input.EndFrame();
        }

        /// <summary>Runs frames for at least the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        /// <summary>Sends a message to every script of every live object (OnApplicationPause, OnApplicationQuit).</summary>
        public static void SendToAll(string message, object arg = null, bool hasArg = false)
        {
            foreach (var c in Live().ToArray()) Call(c, message, arg, hasArg);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        static void LoadPending()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && go.scene != DontDestroyScene) DestroyNow(go);
            SceneManagement.SceneManager.Activate(name);
            Time.LevelLoaded();
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            copy.SetActive(srcGo.activeSelf);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.SetActive(false);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            var st = src.transform;
            go.transform._localPosition = st._localPosition;
            go.transform._localRotation = st._localRotation;
            go.transform._localScale = st._localScale;
            if (st is RectTransform srt && go.transform is RectTransform drt)
            {
                drt.pivot = srt.pivot;
                drt.anchoredPosition = srt.anchoredPosition; drt.sizeDelta = srt.sizeDelta;
            }
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = Attach(go, c.GetType());
            foreach (var child in st.children)
            {
                var cc = CopyTree(child.gameObject, map);
                bool active = child.gameObject.activeSelf;
                cc.transform._parent = go.transform;
                go.transform.children.Add(cc.transform);
                cc.scene = go.scene;
                cc.SetActive(active);
            }
            return go;
        }

        // Game scripts copy what Unity serializes (public or [SerializeField] fields, no delegates);
        // the stand-in's own components copy all their state.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copied(f, t.Assembly == typeof(Engine).Assembly))
                        f.SetValue(dst, Remap(f.GetValue(src), map, t.Assembly == typeof(Engine).Assembly));
        }

        static bool Copied(FieldInfo f, bool builtIn) =>
            !f.IsInitOnly && !f.IsNotSerialized && (builtIn || f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static object Remap(object value, Dictionary<object, object> map, bool builtIn)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x =>
                        x.Target is Object target && map.TryGetValue(target, out var mt) ? Delegate.CreateDelegate(x.GetType(), mt, x.Method) : x).ToArray());
                case Array a:
                    var arr = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(a.GetValue(i), map, builtIn), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map, builtIn));
                    return copy;
            }
            var type = value.GetType();
            if (type.IsValueType || !type.IsSerializable) return value;
            var clone = Activator.CreateInstance(type, true);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (builtIn || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(clone, Remap(f.GetValue(value), map, builtIn));
            return clone;
        }
    }
}
