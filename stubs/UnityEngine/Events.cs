// Stand-in for Unity's UnityEngine.Events: listeners added in code, called in the order added;
// leaves out persistent (inspector) listeners and the two- to four-argument forms.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void RemoveListener(UnityAction call) { _calls.Remove(call); }

        public void Invoke()
        {
            // A copy, so a listener may add or remove listeners while it runs.
            foreach (var call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in _calls.ToArray())
                call(arg0);
        }
    }
}
