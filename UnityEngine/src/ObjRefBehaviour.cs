using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds references for as long as its object lives, so the resources a copy shows with its
/// original stay loaded.
/// </summary>
public class ObjRefBehaviour : MonoBehaviour
{
    private List<object> _refs = new List<object>();

    public void AddRefList(List<object> refs)
    {
        _refs.AddRange(refs);
    }
}
