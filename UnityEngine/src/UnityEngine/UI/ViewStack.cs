/*
 * Shows one child view at a time, chosen by the first selected Toggle in m_ToggleGroup. The chosen
 * view is the child named like the toggle. If no such child exists, a "LoadView" broadcast is
 * fired and the object it returns is parented under this one. ShowView moves the chosen view to
 * first sibling and has every child play its CanvasGroupAlpha effect, active only for the chosen
 * view. Fading is used only when the group change came from a click. The group listener is
 * attached only while enabled.
 */
using UnityEngine;

using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extend/ViewStack")]
    public class ViewStack: UIBehaviour
    {
        public enum ToggleTransition
        {
            None,
            Fade,
        }

        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        [SerializeField]
        private ToggleGroup m_ToggleGroup;
        [SerializeField][HideInInspector]
        private string[] _view_name_list;

        protected ViewStack(){}


        public ToggleGroup toggleGroup
        {
            get
            {
                return m_ToggleGroup;
            }
            set
            {
                // Moves the change listener from the old group to the new one; while disabled,
                // OnEnable adds it.
                if (m_ToggleGroup)
                {
                    m_ToggleGroup.onChanged.RemoveListener(OnToggleGroupChange);
                }

                m_ToggleGroup = value;

                if (m_ToggleGroup && IsActive())
                {
                    m_ToggleGroup.onChanged.AddListener(OnToggleGroupChange);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_ToggleGroup)
            {
                m_ToggleGroup.onChanged.AddListener(OnToggleGroupChange);
                // The view shown on enable appears without a fade.
                UpdateView(false);
            }
        }
        protected override void OnDisable()
        {
            if (m_ToggleGroup)
            {
                m_ToggleGroup.onChanged.RemoveListener(OnToggleGroupChange);
            }

            base.OnDisable();
        }

        /// <summary>
        /// Strips the text up to and including the first underscore; e.g. "tab_shop" gives "shop",
        /// while "_shop" and "tab_" both give null.
        /// </summary>
        private static string GetNameWithoutPrefix(string name)
        {
            int index = name.IndexOf('_');
            if (index <= 0)
            {
                // no match
                return null;
            }
            name = name.Substring(index + 1);
            if (name.Length == 0)
            {
                return null;
            }
            return name;
        }

        private void OnToggleGroupChange()
        {
            // Fades only when the group's ChangeFromClick flag marks the change as a click.
            var play_effect = m_ToggleGroup.ChangeFromClick;
            UpdateView(play_effect);
        }

        /// <summary>
        /// 根据toggle动态创建界面
        /// </summary>
        private void UpdateView(bool play_effect)
        {
            // With no toggle selected, the current views are left as they are.
            var on_toggle = toggleGroup.GetFirstSelected();
            Log.LogUI("UpdateView, name:{0}, toggle:{1}", name, on_toggle);
            if (on_toggle == null) return;
            // The toggle and its view must share the same object name.
            var view = FindViewByName(on_toggle.name);
            if (view == null) {
                Log.LogError("UpdateView, no view! name:{0}", on_toggle.name);
                return;
            }
            ShowView(view,play_effect);
        }

        /// <summary>
        /// 查找view，会自动从asset里创建
        /// </summary>
        private Transform FindViewByName(string name)
        {
            var tf = transform;
            if (string.IsNullOrEmpty(name)) return null;

            // Transform.Find looks for a child of that name (it also accepts a path).
            var view = tf.Find(name);
            if (view != null) return view;

            // A loaded view is added under this object, so later lookups find it with Find and it
            // loads only once.
            var dyn_view = LoadDynView(name);
            if (dyn_view != null) {
                dyn_view.transform.SetParent (transform, false);
                return dyn_view.transform;
            }
            Log.LogError("FindViewByName, cant find view! name:{0}", name);
            return null;
        }

        private void ShowView(Transform view,bool play_effect)
        {
            Log.LogUI("ViewStack.ShowView, view:{0}, play_effect:{1}", view, play_effect);
            // The chosen view becomes the first child, which uGUI draws beneath its later
            // siblings.
            view.transform.SetAsFirstSibling();
            var tf = transform;
            for (int i=0,n = tf.childCount;i<n;++i)
            {
                var child = tf.GetChild (i);
                // Every child goes through PlayEffect, active only for the chosen view, so the
                // other views are switched off by the same call.
                PlayEffect (child.gameObject, child == view,play_effect);
            }
        }
        private void PlayEffect(GameObject go,bool active,bool use_fade)
        {
            var cvsGp = go.GetOrCreateComponent<CanvasGroupAlpha> ();
            cvsGp.PlayEffect (active, use_fade, 8f);
        }
        private GameObject LoadDynView(string view_name)
        {
            var event_data = GetUIEventData ();
            event_data.str1 = view_name;
            FireBroadcastEvent ("LoadView", event_data);
            // Null when no broadcast handler filled go1; FindViewByName then logs an error and
            // returns null.
            return event_data.go1;
        }
    }
}
