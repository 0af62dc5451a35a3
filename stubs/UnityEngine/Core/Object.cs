// Stand-in for Unity's Object: names, destroyed objects compare equal to null, Destroy at frame end,
// Instantiate through Engine.Clone.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        string _name;
        /// <summary>A component's name is its object's name.</summary>
        public string name
        {
            get => this is Component c && c.gameObject is GameObject go ? go.name : _name;
            set { if (this is Component c && c.gameObject is GameObject go) go.name = value; else _name = value; }
        }
        public HideFlags hideFlags;
        internal bool destroyed;

        public override string ToString() => name + " (" + GetType().Name + ")";
        /// <summary>
        /// Two live objects can get the same ID from this hash in this stub, unlike Unity, where
        /// each object's instance ID is unique.
        /// </summary>
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead(this);
        public override int GetHashCode() => GetInstanceID();

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.scene = Engine.DontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.Components(type).FirstOrDefault();
    }
}
