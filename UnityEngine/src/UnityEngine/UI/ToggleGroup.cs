using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// The enabled toggles whose group is this one, in the order they joined. An item's id is its
    /// toggle's name. Each change of a toggle raises onChanged; a change made by a click also
    /// broadcasts "Change" with this group as sender.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowMultiSelect;
        [SerializeField]
        private bool m_NeedSelectDefault;
        [SerializeField]
        private SelectionSaveMode m_SaveMode;

        private List<Toggle> _toggles = new List<Toggle>();
        private List<string> _saved = new List<string>();
        private UnityEvent m_OnChanged = new UnityEvent();

        public SelectionSaveMode saveMode { get { return m_SaveMode; } set { m_SaveMode = value; } }

        public bool allowMultiSelect { get { return m_AllowMultiSelect; } }

        /// <summary>
        /// With nothing selected, the first toggle should be.
        /// </summary>
        public bool NeedSelectDefault { get { return m_NeedSelectDefault; } }

        /// <summary>
        /// True only while onChanged runs for a change made by a click.
        /// </summary>
        public bool ChangeFromClick { get; private set; }

        public UnityEvent onChanged { get { return m_OnChanged; } }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!_toggles.Contains(toggle))
                _toggles.Add(toggle);
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            _toggles.Remove(toggle);
        }

        internal void NotifyChanged(bool fromClick)
        {
            ChangeFromClick = fromClick;
            m_OnChanged.Invoke();
            ChangeFromClick = false;
            if (fromClick)
                FireBroadcastEvent("Change", GetUIEventData());
        }

        public IEnumerable<Toggle> GetAllToggles()
        {
            return _toggles.ToArray();
        }

        public void SetAllTogglesOff()
        {
            foreach (var t in _toggles.ToArray())
                t.isOn = false;
        }

        public void SetAllTogglesOn()
        {
            foreach (var t in _toggles.ToArray())
                t.isOn = true;
        }

        public bool AnyTogglesOn()
        {
            return GetFirstSelected() != null;
        }

        public bool HasSelection()
        {
            return AnyTogglesOn();
        }

        public Toggle GetFirstSelected()
        {
            return _toggles.Find(t => t.isOn);
        }

        public IEnumerable<Toggle> GetSelectedItemList()
        {
            return _toggles.FindAll(t => t.isOn);
        }

        public string GetSelectedItemId()
        {
            var t = GetFirstSelected();
            return t != null ? t.name : null;
        }

        public void SelectItemById(string id)
        {
            var t = _toggles.Find(x => x.name == id);
            if (t != null)
                t.isOn = true;
        }

        /// <summary>
        /// Remembers which toggles are on, by name or by place in the group (saveMode).
        /// </summary>
        public void SaveSelection()
        {
            _saved.Clear();
            for (int i = 0; i < _toggles.Count; i++)
            {
                if (_toggles[i].isOn)
                    _saved.Add(m_SaveMode == SelectionSaveMode.ByName ? _toggles[i].name : i.ToString());
            }
        }

        /// <summary>
        /// Turns on the saved toggles (nothing with saveMode None); if none is on then and the
        /// group needs a default, the first one.
        /// </summary>
        public void RestoreSelection()
        {
            if (m_SaveMode != SelectionSaveMode.None)
            {
                for (int i = 0; i < _toggles.Count; i++)
                {
                    var key = m_SaveMode == SelectionSaveMode.ByName ? _toggles[i].name : i.ToString();
                    _toggles[i].isOn = _saved.Contains(key);
                }
            }
            if (m_NeedSelectDefault && _toggles.Count > 0 && !AnyTogglesOn())
                _toggles[0].isOn = true;
        }
    }
}
