using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs named routines on one object, one step per frame (each yield waits a frame). A new
/// routine under a name already running replaces it.
/// </summary>
public class MultipTaskBehaviour : MonoBehaviour
{
    private Dictionary<string, IEnumerator> _tasks = new Dictionary<string, IEnumerator>();

    /// <summary>
    /// The first step runs at once, as a started coroutine's does.
    /// </summary>
    public void AddTask(string name, IEnumerator fn)
    {
        _tasks[name] = fn;
        Step(name, fn);
    }

    void Update()
    {
        foreach (var pair in new List<KeyValuePair<string, IEnumerator>>(_tasks))
        {
            // A routine replaced during this pass is not stepped.
            if (_tasks.TryGetValue(pair.Key, out var cur) && cur == pair.Value)
                Step(pair.Key, pair.Value);
        }
    }

    void Step(string name, IEnumerator fn)
    {
        if (!fn.MoveNext() && _tasks.TryGetValue(name, out var cur) && cur == fn)
            _tasks.Remove(name);
    }
}
