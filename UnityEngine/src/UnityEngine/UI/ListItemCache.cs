using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// The item cache the game sets on List.item_cache: freed items wait, inactive, under one
    /// hidden object and are handed out again for the same template before new copies are made.
    /// </summary>
    public class ListItemCache : IItemCache
    {
        private Dictionary<GameObject, Stack<GameObject>> _free = new Dictionary<GameObject, Stack<GameObject>>();
        private Transform _root;

        public UIState Alloc(List owner, GameObject proto)
        {
            GameObject go = null;
            Stack<GameObject> stack;
            if (_free.TryGetValue(proto, out stack))
            {
                // Items destroyed while waiting are skipped.
                while (stack.Count > 0 && !go)
                    go = stack.Pop();
            }
            if (!go)
                go = Object.Instantiate(proto);
            go.SetActive(false);
            return go.GetOrCreateComponent<UIState>();
        }

        public void Free(List owner, GameObject go)
        {
            if (!_root)
            {
                var root = new GameObject("ListItemCache");
                root.SetActive(false);
                Object.DontDestroyOnLoad(root);
                _root = root.transform;
            }
            var proto = owner.transform.GetChild(0).gameObject;
            Stack<GameObject> stack;
            if (!_free.TryGetValue(proto, out stack))
                _free[proto] = stack = new Stack<GameObject>();
            go.SetActive(false);
            go.transform.SetParent(_root, false);
            go.GetComponent<UIState>().data = null;
            stack.Push(go);
        }
    }
}
