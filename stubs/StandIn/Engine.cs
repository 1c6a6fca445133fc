// The stand-in engine's host: not Unity. It keeps the scene's objects, runs their lifecycle methods by name
// (Awake, Start, Update, LateUpdate, OnDestroy), Invoke and coroutines on game time, scene loads and clones,
// and gives a program that plays Unity's part a small API of its own: register scenes, run frames, click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(double due, int frame, MonoBehaviour owner, Action action)> timers = new List<(double, int, MonoBehaviour, Action)>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool mouseDown;
        internal static string pendingScene, activeScene = "";
        static bool building;
        static double now;
        static int frameCount;

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Destroys every object and forgets timers and scene listeners, as at a fresh start.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToArray()) Destroy(root);
            timers.Clear();
            SceneManager.ClearLoaded();
            pendingScene = null;
            activeScene = "";
        }

        /// <summary>One frame: pending Starts, Updates, due Invokes and coroutines, LateUpdates, then a scene load;
        /// true when a scene was loaded, whose Starts run in the next frame.</summary>
        public static bool Frame()
        {
            frameCount++;
            foreach (var c in Live().Where(c => !c.started)) if (IsLive(c)) { c.started = true; Call(c, "Start"); }
            foreach (var c in Live().Where(c => c.started)) if (IsLive(c)) Call(c, "Update");
            now += Time.deltaTime;
            foreach (var timer in timers.Where(t => t.frame <= frameCount && t.due <= now + 1e-9).ToList())
            {
                timers.Remove(timer);
                if (!timer.owner.destroyed) Guard(timer.action);
            }
            foreach (var c in Live().Where(c => c.started)) if (IsLive(c)) Call(c, "LateUpdate");
            if (pendingScene == null) return false;
            LoadNow();
            return true;
        }

        /// <summary>The mouse is pressed for one frame at the target's position, then its Button is clicked if it is
        /// active and interactable.</summary>
        public static bool Click(GameObject target) => Press(target.transform.position, () => target.GetComponent<Button>());

        /// <summary>The same at a point: the topmost active image whose rect holds it (later siblings are on top) takes
        /// the click for the button on it or on a parent, so an image with no button blocks what lies beneath.</summary>
        public static bool ClickAt(float x, float y) => Press(new Vector3(x, y, 0), () =>
        {
            GameObject hit = All().LastOrDefault(o => o.activeInHierarchy && o.GetComponent<Image>() != null && Holds((RectTransform)o.transform, x, y));
            for (Transform t = hit?.transform; t != null; t = t.parent)
                if (t.GetComponent<Button>() != null) return t.GetComponent<Button>();
            return null;
        });

        static bool Press(Vector3 at, Func<Button> pick)
        {
            Input.mousePosition = at;
            mouseDown = true;
            Frame();
            mouseDown = false;
            Button button = pick();
            if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                return false;
            Guard(button.onClick.Invoke);
            return true;
        }

        static bool Holds(RectTransform rect, float x, float y)
        {
            Vector3 scale = new Vector3(1, 1, 1);
            for (Transform t = rect; t != null; t = t.parent) scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, 0);
            Vector3 p = rect.position;
            return Math.Abs(x - p.x) <= rect.sizeDelta.x * Math.Abs(scale.x) / 2 && Math.Abs(y - p.y) <= rect.sizeDelta.y * Math.Abs(scale.y) / 2;
        }

        /// <summary>Every object, inactive ones too, parents before their children.</summary>
        public static List<GameObject> All()
        {
            var list = new List<GameObject>();
            void Add(GameObject o) { list.Add(o); foreach (var child in o.transform.children) Add(child.gameObject); }
            foreach (var root in roots) Add(root);
            return list;
        }

        static List<Component> Live() => All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).Where(c => c.awake).ToList();

        static bool IsLive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        static void LoadNow()
        {
            activeScene = pendingScene;
            pendingScene = null;
            foreach (var root in roots.ToArray()) if (!root.persistent) Destroy(root);
            building = true;
            try { scenes[activeScene](); }
            finally { building = false; }
            foreach (var root in roots.ToArray()) Wake(root);
            Guard(SceneManager.RaiseLoaded);
        }

        /// <summary>Awake, once, for each component of the object and its children that is active in hierarchy.</summary>
        internal static void Wake(GameObject o)
        {
            if (building || o.destroyed || !o.activeInHierarchy) return;
            foreach (var c in o.components.ToArray())
                if (!c.awake && !c.destroyed) { c.awake = true; Call(c, "Awake"); }
            foreach (var child in o.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Destroy(GameObject o)
        {
            if (o is null || o.destroyed) return;
            foreach (var child in o.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (var c in o.components) { if (c.awake) Call(c, "OnDestroy"); c.destroyed = true; }
            o.destroyed = true;
            if (o.transform.parent is null) roots.Remove(o); else o.transform.parent.children.Remove(o.transform);
        }

        /// <summary>Calls a method by name, whatever its access, honouring overrides; an exception is printed.</summary>
        internal static void Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method != null) Guard(() => method.Invoke(c, null));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action, int frames = 0)
            => timers.Add((now + seconds, frameCount + frames, owner, action));

        /// <summary>Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that much game time.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more) Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine), 1);
        }

        /// <summary>Fields that Unity's serializer fills (public or [SerializeField], of a List or array type) start empty.</summary>
        internal static void FillLists(Component c)
        {
            foreach (var f in Fields(c))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }

        /// <summary>A component's own fields, from its type down to Component, whatever their access.</summary>
        static IEnumerable<FieldInfo> Fields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Members)) yield return f;
        }

        /// <summary>Clones the object with its children and components, named like Unity's; the clone wakes if its
        /// parent is active.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    foreach (var f in Fields(c)) f.SetValue(pair.Value, Map(f.GetValue(c), map));
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name);
            copy.transform.parent = parent;
            var from = (RectTransform)original.transform;
            var to = (RectTransform)copy.transform;
            (to.localPosition, to.localScale, to.anchorMin, to.anchorMax, to.sizeDelta) = (from.localPosition, from.localScale, from.anchorMin, from.anchorMax, from.sizeDelta);
            map[original] = copy;
            map[from] = to;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            if (!original.activeSelf) copy.SetActive(false);
            foreach (var child in original.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>References into the original point at the clone's objects; lists and arrays are copied, and each
        /// event is the clone's own.</summary>
        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}
