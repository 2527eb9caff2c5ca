// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public enum NetType
{
    None = 0,
    Wifi = 1,
    TwoG = 2,
    ThreeG = 3,
}

