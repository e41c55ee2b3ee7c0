// Stand-in for the Unity player loop (not Unity API): the host drives frames with Engine.Step and
// builds prefab-like assets with Engine.Prefab. Scripts' messages are called by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static long serialCounter;
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<MonoBehaviour> held = new List<MonoBehaviour>();
        internal static int buildingAsset, holding;
        internal static double time;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void Reset()
        {
            foreach (var g in gameObjects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            gameObjects.Clear();
            Changed();
            pendingDestroy.Clear();
            coroutines.Clear();
            held.Clear();
            buildingAsset = holding = 0;
            time = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Physics.contacts.Clear();
            SceneManagement.SceneManager.Clear();
            Resources.assets.Clear();
            QuitRequested = false;
        }

        /// <summary>Runs build with the lifecycle off; every GameObject made inside is an asset.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingAsset++;
            try { return build(); }
            finally { buildingAsset--; }
        }

        /// <summary>One frame of 0.02 s of game time (scaled by Time.timeScale).</summary>
        public static void Step()
        {
            SceneManagement.SceneManager.ApplyPendingLoad();
            Time.frameCount++;
            // Each frame lasts a fixed 0.02 s times Time.timeScale here, whereas Unity's deltaTime
            // follows the real time the frame took.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;

            // Scripts get their messages in creation order here, while Unity leaves the order
            // among scripts unspecified unless an execution order is set.
            var behaviours = LiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (var mb in behaviours)
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            foreach (var mb in behaviours)
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && !c.atEndOfFrame && Time.frameCount >= c.resumeFrame && time >= c.resumeAt - 1e-5)
                    Advance(c);
            foreach (var mb in behaviours)
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            // The physics step runs here once per frame, after LateUpdate, whereas Unity steps
            // physics in its fixed-update phase, before Update.
            Physics.Simulate(Time.deltaTime);
            foreach (var c in coroutines.ToList())
                if (!c.done && c.atEndOfFrame)
                {
                    c.atEndOfFrame = false;
                    Advance(c);
                }
            coroutines.RemoveAll(c => c.done);
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            SceneManagement.SceneManager.ApplyPendingLoad();
            Input.EndFrame();
        }

        // ---- object registry -------------------------------------------------------------

        internal static IEnumerable<GameObject> SceneObjects() => gameObjects.Where(g => !g.isAsset).ToList();

        static List<Component> live;

        /// <summary>Marks the cached component list stale; called when objects or components come or go.</summary>
        internal static void Changed() => live = null;

        /// <summary>Scene components (not assets, not destroyed) in creation order; a snapshot.</summary>
        internal static List<Component> LiveComponents() =>
            live ??= gameObjects.Where(g => !g.isAsset).SelectMany(g => g.components).Where(c => !c.destroyed).OrderBy(c => c.serial).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        // ---- lifecycle ---------------------------------------------------------------------

        internal static object Call(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(mb, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            Changed();
            if (c is not MonoBehaviour mb || c.owner.isAsset) return;
            if (holding > 0) held.Add(mb);
            else if (c.owner.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.owner.isAsset || holding > 0) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledState && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb, bool objectInactive)
        {
            if (objectInactive) StopCoroutines(c => c.owner == mb);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        /// <summary>Wakes the components held while a scene was being built.</summary>
        internal static void Release()
        {
            var list = held.ToList();
            held.Clear();
            foreach (var mb in list)
                if (mb.owner.activeInHierarchy) Wake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            foreach (var g in Tree(go).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive && g.activeInHierarchy) Wake(mb);
                    else if (!nowActive) Sleep(mb, true);
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is not MonoBehaviour mb || mb.owner.isAsset || !mb.owner.activeInHierarchy) return;
            if (mb.enabledState) Wake(mb);
            else Sleep(mb, false);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = Tree(go).ToList();
                foreach (var g in tree)
                    foreach (var mb in g.components.OfType<MonoBehaviour>())
                    {
                        Sleep(mb, true);
                        if (mb.awoken) Call(mb, "OnDestroy");
                    }
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    gameObjects.Remove(g);
                }
                Changed();
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb, true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
                Changed();
            }
            else o.destroyed = true;
        }

        // ---- coroutines --------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch
            {
                c.done = true;
                throw;
            }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                return;
            }
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame, including a nested
            // Coroutine, waits just one frame here, whereas Unity waits for a yielded Coroutine to
            // finish.
            c.resumeAt = 0;
            c.resumeFrame = Time.frameCount + 1;
            if (c.routine.Current is WaitForSeconds w) c.resumeAt = time + w.seconds;
            else if (c.routine.Current is WaitForEndOfFrame) c.atEndOfFrame = true;
        }

        // ---- Instantiate -------------------------------------------------------------------

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var copy = CopyTree(src, null, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);

            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;

            foreach (var (_, to) in pairs) ComponentAdded(to);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfState = src.activeSelfState };
            if (src.transform is RectTransform) g.transform.MakeRect();
            var t = g.transform;
            map[src] = g;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (src.transform is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            foreach (var c in src.components.Skip(1))
            {
                var c2 = (Component)Activator.CreateInstance(c.GetType(), true);
                c2.owner = g;
                if (c is Behaviour b) ((Behaviour)c2).enabledState = b.enabledState;
                g.components.Add(c2);
                map[c] = c2;
                pairs.Add((c, c2));
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, t, map, pairs);
            return g;
        }

        /// <summary>
        /// Copies what Unity would serialize: for game scripts the public and [SerializeField]
        /// fields, for the engine's own components every field. References into the copied tree
        /// point at the copies; others are shared.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engineType && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) l.Add(Remap(item, map));
                    return l;
                // Other objects, such as instances of plain classes, are shared between original
                // and copy here, whereas Unity gives the copy its own copy of a serializable class
                // field.
                default: return value;
            }
        }
    }
}
