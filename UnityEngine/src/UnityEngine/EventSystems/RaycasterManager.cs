using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The raycasters that are enabled now; the input module asks each of them.
    /// </summary>
    public static class RaycasterManager
    {
        private static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        public static void AddRaycaster(BaseRaycaster baseRaycaster)
        {
            if (!s_Raycasters.Contains(baseRaycaster))
            {
                s_Raycasters.Add(baseRaycaster);
            }
        }

        public static void RemoveRaycasters(BaseRaycaster baseRaycaster)
        {
            s_Raycasters.Remove(baseRaycaster);
        }

        /// <summary>
        /// Drops raycasters destroyed without being disabled first.
        /// </summary>
        public static List<BaseRaycaster> GetRaycasters()
        {
            s_Raycasters.RemoveAll(r => r == null);
            return s_Raycasters;
        }
    }
}
