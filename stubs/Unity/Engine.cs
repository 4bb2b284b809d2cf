// Stand-in for the Unity engine: the frame loop that Unity runs. Not part of Unity's API; the start and the
// tests drive it. Awake runs when a behaviour comes alive, Start before its first Update, then Update,
// coroutines and LateUpdate each frame on active, enabled behaviours; destroyed objects go at the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(double, Object)> delayedDestroy = new List<(double, Object)>();
        internal static bool building;

        /// <summary>Empties the scene, as loading a new scene does.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            delayedDestroy.Clear();
            // This stub puts the time scale back to 1, while Unity keeps Time.timeScale across
            // scene loads.
            Time.timeScale = 1f;
            Input.Clear();
        }

        public static IReadOnlyList<GameObject> Objects => objects.Where(g => !g.destroyed).ToList();

        internal static void Register(GameObject g) => objects.Add(g);

        internal static IEnumerable<Component> AllComponents() => objects.Where(g => !g.destroyed).SelectMany(g => g.components).Where(c => !c.destroyed);

        internal static Transform TransformOf(Object o) => o is GameObject g ? g.transform : ((Component)o).transform;

        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static object Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!messageCache.TryGetValue(key, out MethodInfo m))
            {
                m = null;
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messageCache[key] = m;
            }
            return Guard(() => m?.Invoke(mb, null));
        }

        /// <summary>Exceptions the game's scripts threw, as Unity logs them and goes on with the frame.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static object Guard(Func<object> call)
        {
            try { return call(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return null;
            }
        }
        static void Run(MonoBehaviour mb, string name)
        {
            if (Call(mb, name) is IEnumerator routine) mb.StartCoroutine(routine);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Run(mb, "Awake");
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !mb.gameObject.isPrefab) Awake(mb);
        }
        internal static void Activated(GameObject g)
        {
            if (g.isPrefab) return;
            foreach (var mb in Behaviours(g)) Awake(mb);
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (var mb in Behaviours(g)) mb.StopAllCoroutines();
        }
        internal static void Enabled(MonoBehaviour mb) => Awake(mb);

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) yield return mb;
            foreach (Transform child in g.transform.children.ToList())
                foreach (var mb in Behaviours(child.gameObject)) yield return mb;
        }

        /// <summary>Runs one frame: Start where due, Update, coroutines, LateUpdate, then the frame's destroys.</summary>
        public static void Frame()
        {
            Time.now += Time.deltaTime;
            List<MonoBehaviour> live() => AllComponents().OfType<MonoBehaviour>().Where(mb => mb.isActiveAndEnabled).ToList();
            foreach (var mb in live())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                Awake(mb);
                mb.started = true;
                Run(mb, "Start");
            }
            foreach (var mb in live()) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var mb in AllComponents().OfType<MonoBehaviour>().Where(m => m.gameObject.activeInHierarchy).ToList())
            {
                foreach (var c in mb.coroutines.ToList())
                {
                    if (c.done || mb.destroyed || !c.Ready()) continue;
                    if (Guard(() => c.Step()) == null) c.done = true;
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            foreach (var mb in live()) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            // Trigger calls come after LateUpdate here, whereas Unity runs 2D physics and its
            // trigger messages in the fixed step before Update.
            Physics2D.FireTriggers();
            foreach (var (when, o) in delayedDestroy.ToList())
                if (when <= Time.now) { delayedDestroy.Remove((when, o)); destroyQueue.Add(o); }
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.gameObject.components.Remove(c);
            }
            else if (o != null) o.destroyed = true;
        }

        /// <summary>Makes a GameObject outside the scene, as a prefab asset is: it never runs until cloned.</summary>
        public static GameObject Prefab(string name)
        {
            building = true;
            try { return new GameObject(name) { isPrefab = true }; }
            finally { building = false; }
        }

        internal static void MarkPrefab(GameObject g)
        {
            g.isPrefab = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) MarkPrefab(child.gameObject);
        }

        /// <summary>Instantiate: clones an object with its children and its components' field values;
        /// references inside the cloned hierarchy are pointed at the clone's own objects.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            // These assets come back as the very same object in this stub, while Unity's
            // Instantiate makes a copy of a ScriptableObject.
            if (original is ScriptableObject || original is Sprite || original is AudioClip) return original;
            GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is MonoBehaviour mb) RemapFields(mb, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            Activated(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            building = true;
            GameObject copy;
            try { copy = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active }; }
            finally { building = false; }
            objects.Add(copy);
            map[src] = copy;
            copy.components.Clear();
            foreach (var c in src.components)
            {
                var cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void RemapFields(MonoBehaviour mb, Dictionary<Object, Object> map)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(mb);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(mb, mapped);
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(mb, copy);
                    }
                }
            }
        }
    }
}
