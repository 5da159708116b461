// Stand-in for Unity's player loop. Not a Unity type: the host (example and tests) advances frames
// with Step and Run, and Reset clears the engine's state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        /// <summary>Runs whole frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4); i > 0; i--) Step();
        }

        /// <summary>One frame: physics, Start and Update, invokes and coroutines, animation,
        /// LateUpdate, render, end-of-frame coroutines, then destroys and scene loads.</summary>
        public static void Step()
        {
            Time.frameCount++;
            // Every frame lasts exactly fixedDeltaTime times timeScale, rather than a measured
            // frame time as in Unity. With the defaults, each frame advances time by 0.02 s.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            // Physics steps once per frame, ahead of Start, and no FixedUpdate message is ever
            // sent. Unity instead runs physics and FixedUpdate in fixed steps that may come zero
            // or several times per frame.
            Physics.Simulate();
            foreach (var mb in Live().Where(mb => !mb.started))
            {
                mb.started = true;
                if (mb.Call("Start") is IEnumerator routine) StartRoutine(mb, routine, null);
            }
            foreach (var mb in Live().Where(mb => mb.started)) mb.Call("Update");
            foreach (var call in invokes.ToList().Where(i => Time.now >= i.due - 1e-6))
            {
                if (call.rate < 0) invokes.Remove(call); else call.due += call.rate;
                if (call.owner) Call(call.owner, call.method);
            }
            foreach (var c in routines.ToList().Where(Ready)) Advance(c);
            foreach (var c in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList()) c.Tick();
            foreach (var mb in Live().Where(mb => mb.started)) mb.Call("LateUpdate");
            foreach (var cam in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c && c.enabled).ToList())
            {
                Camera.current = cam;
                foreach (var r in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Renderer>()).Where(r => r && r.enabled).ToList())
                {
                    // Every enabled renderer on an active object gets OnWillRenderObject once for
                    // each enabled camera, whether seen or not, whereas Unity sends it only for
                    // cameras that see the object.
                    foreach (var mb in r.gameObject.components.OfType<MonoBehaviour>().Where(m => m.live)) mb.Call("OnWillRenderObject");
                }
                Camera.current = null;
            }
            foreach (var c in routines.Where(c => c.endOfFrame && !c.done).ToList())
            {
                c.endOfFrame = false;
                Advance(c);
            }
            routines.RemoveAll(c => c.done);
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToList();
                toDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
            SceneManager.LoadPending();
        }

        /// <summary>Destroys every object and clears time, prefs, coroutines, scenes and logs.</summary>
        public static void Reset()
        {
            GameObject.all.ForEach(g => { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); });
            GameObject.all.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Time.now = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Application.Reset();
            SceneManager.Reset();
            Physics.Reset();
            RenderSettings.fog = false;
        }

        static IEnumerable<MonoBehaviour> Live() => behaviours.Where(mb => mb.live).ToList();

        static bool Ready(Coroutine c)
        {
            if (c.done || c.endOfFrame) return false;
            return c.resumeAt >= 0 ? Time.now >= c.resumeAt - 1e-6 : c.yieldFrame < Time.frameCount;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, name = name };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    c.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.resumeAt = top.Current is WaitForSeconds wait ? Time.now + wait.seconds : -1;
                c.endOfFrame = top.Current is WaitForEndOfFrame;
                c.yieldFrame = Time.frameCount;
                return;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        // Calls a message by name as Unity does: any visibility, skipped when the script lacks it;
        // an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var method = FindMethod(mb.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : args.Length == 0 ? new object[] { null } : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Send(GameObject target, string name, object value)
        {
            bool received = false;
            foreach (var mb in target.components.OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList())
            {
                if (FindMethod(mb.GetType(), name) == null) continue;
                received = true;
                Call(mb, name, value);
            }
            return received;
        }

        internal static void ApplySerializerDefaults(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(mb) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(mb, "");
                    else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft)) f.SetValue(mb, Activator.CreateInstance(ft));
                }
            }
        }

        // Awake and OnEnable on activation, OnDisable and the end of coroutines on deactivation,
        // through the object and the children that are active themselves.
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (nowActive && !mb.awakened) mb.Wake();
                else if (mb.enabled && mb.awakened) mb.Call(nowActive ? "OnEnable" : "OnDisable");
                if (!nowActive) mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) DestroyNow(mb);
                go.transform.parent?.children.Remove(go.transform);
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    // Only OnDisable is sent before removal, and no OnDestroy message reaches the
                    // script, whereas Unity sends one.
                    if (mb.live) mb.Call("OnDisable");
                    mb.StopAllCoroutines();
                    behaviours.Remove(mb);
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void DestroyScene()
        {
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
        }

        // Copies the object, its children and their components; references inside the copied
        // hierarchy are pointed at the copies, as Unity's Instantiate does.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out var mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
            }
            return copy;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }
}
