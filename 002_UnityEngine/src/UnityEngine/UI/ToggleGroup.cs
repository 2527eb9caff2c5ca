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
    public class ToggleGroup : UIBehaviour
    {
        public void SetAllTogglesOff() { }
        public bool AnyTogglesOn() => throw null;
        public IEnumerable<Toggle> GetAllToggles() => throw null;
        public string GetSelectedItemId() => throw null;
        public void SelectItemById(string id) { }
        public bool HasSelection() => throw null;
        public Toggle GetFirstSelected() => throw null;
        public IEnumerable<Toggle> GetSelectedItemList() => throw null;
        public void SetAllTogglesOn() { }
        public void SaveSelection() { }
        public void RestoreSelection() { }
        public SelectionSaveMode saveMode { get => default; set { } }
        public bool allowMultiSelect { get => default; }
        public bool NeedSelectDefault { get => default; }
        public bool ChangeFromClick { get => default; }
        public UnityEvent onChanged { get => default; }
    }

}
