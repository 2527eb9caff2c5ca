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
    public interface IUIEventListener
    {
        void HandleEvent(UIBehaviour sender, string type, UIEventData eventData);
    }

}
