using System;
using UnityEngine;

/// <summary>
/// The render settings a room puts in force while its camera renders.
/// </summary>
[Serializable]
public class MyRenderSettings
{
    public Color ambientLight;
}
