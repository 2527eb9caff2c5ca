// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityEngine.EventSystems
{
    public class UIEventHandler : IUIEventHandler
    {
        public void HandleEvent(UIBehaviour sender, string type, UIEventData eventData) { }
        public void HandleUpdate() { }
        protected virtual void OnHandleEvent(UIBehaviour sender, string type, UIEventData eventData) { }
        protected virtual void OnInit() { }
        protected virtual void OnShow() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnTerm() { }
        public bool Visible { get => default; }
    }

}
