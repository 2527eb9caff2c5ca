using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// The editor's side of EditModeRootCanvas: where resources live, and how they are saved and
    /// loaded.
    /// </summary>
    public interface IResourceHelper
    {
        string GetResUrl();
        void SaveResource(GameObject go, out Dictionary<string, string> langs);
        Object LoadResource(string path, string langPath, Type type);
        Font LoadFont(string id);
    }
}
