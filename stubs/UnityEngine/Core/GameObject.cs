// Stand-in for Unity's GameObject: components, activation, tag and layer, messages by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        bool _active = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene = SceneManagement.SceneManager.GetActiveScene().name;
            Engine.objects.Add(this);
            bool rect = components.Contains(typeof(RectTransform));
            transform = (Transform)Engine.Attach(this, rect ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value || destroyed) return;
            bool was = activeInHierarchy;
            _active = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var old = transform;
                var rt = (RectTransform)Engine.Attach(this, typeof(RectTransform));
                rt.CopyFrom(old);
                components.Remove(old);
                components.Remove(rt);
                components.Insert(0, rt);
                transform = rt;
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = Engine.Attach(this, type);
            if (activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        static void Walk(Transform t, Action<GameObject> action)
        {
            if (!t.gameObject.activeInHierarchy) return;
            action(t.gameObject);
            foreach (var child in t.children.ToArray()) Walk(child, action);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            Walk(transform, go => any |= Engine.Send(go, methodName, parameter));
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// This stub finds only an exact whole-name match; Unity also reads a name containing '/'
        /// as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }
}
