// Stand-in for Unity's UnityEvent and UnityAction: a plain list of listeners that Invoke calls in order.
// Serializable so that Instantiate copies the listeners and points those on copied objects at the copies.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        UnityAction _calls;

        public void AddListener(UnityAction call) => _calls += call;
        public void RemoveListener(UnityAction call) => _calls -= call;
        public void Invoke() => _calls?.Invoke();
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        UnityAction<T0> _calls;

        public void AddListener(UnityAction<T0> call) => _calls += call;
        public void RemoveListener(UnityAction<T0> call) => _calls -= call;
        public void Invoke(T0 arg0) => _calls?.Invoke(arg0);
    }
}
