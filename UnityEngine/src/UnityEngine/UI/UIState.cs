using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Per-object state of the UI library: the data an item shows, how the parent layout treats
    /// the object, and the layout dirty flag of the object's own layout group.
    /// </summary>
    public class UIState : MonoBehaviour
    {
        [SerializeField]
        private bool m_IgnoreLayout;
        [SerializeField]
        private KeepSide m_KeepSide;

        private List<UIState> _children = new List<UIState>();

        /// <summary>
        /// Set by the layout group on this object when it asks for a rebuild, cleared by the rebuild.
        /// </summary>
        internal bool layoutDirty;

        public object data { get; set; }

        /// <summary>
        /// An ignored object keeps its place when the parent layout is rebuilt.
        /// </summary>
        public bool ignoreLayout
        {
            get { return m_IgnoreLayout; }
            set
            {
                m_IgnoreLayout = value;
                SetParentDirty();
            }
        }

        /// <summary>
        /// Placement across the parent layout's axis; FreePos leaves the position alone and sets
        /// only the size.
        /// </summary>
        public KeepSide keepSide
        {
            get { return m_KeepSide; }
            set
            {
                m_KeepSide = value;
                SetParentDirty();
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public bool IsLayoutDirty
        {
            get { return layoutDirty; }
        }

        /// <summary>
        /// Rebuilds the layout group on this object, at once or at the end of the frame.
        /// </summary>
        public void RebuildSelfLayout(bool immediate)
        {
            var group = GetComponent<HorizontalOrVerticalLayoutGroup>();
            if (group)
                group.RebuildSelfLayout(immediate);
        }

        /// <summary>
        /// The children taking part in the current layout pass; the layout group may drop some
        /// before it places the rest.
        /// </summary>
        public List<UIState> GetChildrenLayout()
        {
            return _children;
        }

        internal List<UIState> CollectChildrenLayout()
        {
            _children.Clear();
            var t = transform;
            for (int i = 0; i < t.childCount; i++)
            {
                var child = t.GetChild(i);
                if (!(child is RectTransform) || !child.gameObject.activeInHierarchy)
                    continue;
                var child_state = child.gameObject.GetOrCreateComponent<UIState>();
                if (!child_state.ignoreLayout)
                    _children.Add(child_state);
            }
            return _children;
        }

        void OnEnable()
        {
            SetParentDirty();
        }

        void OnDisable()
        {
            SetParentDirty();
        }

        /// <summary>
        /// An object that appears, goes or changes its layout flags makes the parent layout dirty.
        /// </summary>
        void SetParentDirty()
        {
            var parent = transform.parent;
            var group = parent ? parent.GetComponent<HorizontalOrVerticalLayoutGroup>() : null;
            if (group)
                group.SetDirty();
        }
    }
}
