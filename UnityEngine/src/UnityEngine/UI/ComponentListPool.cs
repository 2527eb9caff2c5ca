using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Reused lists for component lookups; a released list is cleared.
    /// </summary>
    public static class ComponentListPool
    {
        private static readonly Stack<List<Component>> s_Pool = new Stack<List<Component>>();

        public static List<Component> Get()
        {
            return s_Pool.Count > 0 ? s_Pool.Pop() : new List<Component>();
        }

        public static void Release(List<Component> toRelease)
        {
            toRelease.Clear();
            s_Pool.Push(toRelease);
        }
    }
}
