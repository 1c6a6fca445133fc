// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, components, transforms):
// not Unity, only the members that src/ calls, run by the host in StandIn/Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject reaches Engine.Destroy. Any other Object, such as a component, is
        /// passed on as null, whereas Unity's Destroy removes a component from its GameObject.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => Engine.Clone(original as GameObject, parent) as T;
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Engine.Call(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Engine.FillLists(component);
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject Find(string name) => Engine.All().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position here is the plain sum of the parents' local positions, ignoring their
            // scale and rotation, whereas Unity's Transform applies both.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        /// <summary>Setting the parent keeps the local values.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform is null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value is null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = new Vector2(1, 1), sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
