// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class EarthBehaviour : MonoBehaviour
{
    public void MoveCamera(EarthBehaviour.CameraState state) { }
    public void MoveEarth(float x, float y) { }
    public enum CameraState
    {
        View = 0,
        Go = 1,
    }
}

