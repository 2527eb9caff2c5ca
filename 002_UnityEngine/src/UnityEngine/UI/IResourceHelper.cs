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
    public interface IResourceHelper
    {
        string GetResUrl();
        void SaveResource(GameObject go, out Dictionary<string, string> langs);
        Object LoadResource(string path, string langPath, Type type);
        Font LoadFont(string id);
    }

}
