// Stand-in for Unity's Animator and legacy Animation: parameters and layer weights held by hash; the host's clip events stand in for clips.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        struct ClipEvent { public int parameter; public object value; public string message; public float delay; }
        struct Pending { public string message; public float left; }

        List<int> _keys = new List<int>();
        List<object> _values = new List<object>();
        List<int> _layers = new List<int>();
        List<float> _weights = new List<float>();
        List<ClipEvent> _clipEvents = new List<ClipEvent>();
        List<Pending> _pending = new List<Pending>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void SetBool(string name, bool value) => Set(StringToHash(name), value, false);
        public void SetBool(int id, bool value) => Set(id, value, false);
        public void SetFloat(string name, float value) => Set(StringToHash(name), value, false);
        public void SetFloat(int id, float value) => Set(id, value, false);
        public void SetInteger(string name, int value) => Set(StringToHash(name), value, false);
        public void SetTrigger(string name) => Set(StringToHash(name), true, true);
        public void SetTrigger(int id) => Set(id, true, true);
        public bool GetBool(string name) { int i = _keys.IndexOf(StringToHash(name)); return i >= 0 && _values[i] is bool b && b; }

        public void Play(int stateNameHash, int layer, float normalizedTime) => Fire(stateNameHash, normalizedTime);

        public void SetLayerWeight(int layerIndex, float weight)
        {
            int i = _layers.IndexOf(layerIndex);
            if (i < 0) { _layers.Add(layerIndex); _weights.Add(weight); }
            else _weights[i] = weight;
        }
        public float GetLayerWeight(int layerIndex) { int i = _layers.IndexOf(layerIndex); return i >= 0 ? _weights[i] : layerIndex == 0 ? 1f : 0f; }

        /// <summary>Advances the animator by dt seconds: clip events that come due are sent.</summary>
        public void Update(float deltaTime) => Advance(deltaTime);

        /// <summary>Stand-in only, as a clip's animation event: when parameter (or, for Play, the state
        /// name) is set to value (null: to anything), message is sent to this object after delay seconds
        /// of scaled time. Bools, ints and floats count when their value changes; triggers and Play every
        /// call (Play's value is its normalizedTime).</summary>
        public void AddClipEvent(string parameter, object value, string message, float delay) =>
            _clipEvents.Add(new ClipEvent { parameter = StringToHash(parameter), value = value, message = message, delay = delay });

        void Set(int id, object value, bool always)
        {
            int i = _keys.IndexOf(id);
            object old = i >= 0 ? _values[i] : Activator.CreateInstance(value.GetType());
            if (i >= 0) _values[i] = value;
            else { _keys.Add(id); _values.Add(value); }
            if (always || !Equals(old, value)) Fire(id, value);
        }

        void Fire(int id, object value)
        {
            foreach (var e in _clipEvents)
                if (e.parameter == id && Matches(e.value, value))
                    _pending.Add(new Pending { message = e.message, left = e.delay });
        }

        static bool Matches(object want, object got) =>
            want == null || Equals(want, got)
            || want is IConvertible && !(want is string) && got is IConvertible && !(got is string) && Convert.ToDouble(want) == Convert.ToDouble(got);

        void Advance(float dt)
        {
            if (_pending.Count == 0) return;
            var due = new List<Pending>();
            for (int i = 0; i < _pending.Count; i++)
            {
                var p = _pending[i];
                p.left -= dt;
                if (p.left <= 1e-5f) { due.Add(p); _pending.RemoveAt(i--); }
                else _pending[i] = p;
            }
            foreach (var p in due.OrderBy(p => p.left))
                gameObject.SendMessage(p.message, SendMessageOptions.DontRequireReceiver);
        }

        internal override void EngineUpdate() => Advance(Time.deltaTime);
    }

    public class Animation : Behaviour
    {
        public bool Play() => true;
    }
}
