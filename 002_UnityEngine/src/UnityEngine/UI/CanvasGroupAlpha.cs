// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityEngine.UI
{
    public class CanvasGroupAlpha : MonoBehaviour
    {
        public void PlayEffect(bool active, bool useFade, float speed) { }
    }

}
