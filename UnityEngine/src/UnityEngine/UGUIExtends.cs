/*
 * Extension methods for UGUI objects: hierarchy path strings, finding or creating components on
 * parents and children, RectTransform geometry conversions, graying graphics, duplicating a UI
 * object as a non-interactive copy, debug dumps, and bounds and containment tests. UTween runs
 * named coroutines through a MultipTaskBehaviour added on demand and supplies alpha fades that
 * interpolate linearly over scaled or real time. Most helpers keep no state;
 * CalculateRelativeRectTransformBounds shares one static corner buffer between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// UGUI 的扩展方法
    /// </summary>
    public static class ugui_ext
    {
#region path
        public static string GetPath(this GameObject go)
        {
            var pathnames = new List<string>();
            // Walks from the object up to the root, so names are gathered child-first and reversed
            // below; Canvas > Panel > Button yields "Canvas/Panel/Button".
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                pathnames.Add(t.name); 
            }
            pathnames.Reverse();
            return String.Join("/", pathnames.ToArray());
        }
#endregion

#region get child & parent
        public static T GetOrCreateComponent<T>(this GameObject go) where T : Component
        {
            var c = go.GetComponent<T>();
            if (c == null)
            {
                c = go.AddComponent<T>();
            }
            return c;
        }
        public static T GetOrCreateComponentInChild<T>(this GameObject go, string child_name) where T : Component
        {
            var t = go.transform;
            // Only a missing child is created, with a RectTransform so it joins UI layout;
            // SetParent with false keeps its local values instead of its world position.
            var sub_t = t.Find(child_name);
            if (sub_t == null)
            {
                sub_t = new GameObject(child_name, typeof(RectTransform)).transform;
                sub_t.SetParent(t, false);
            }
            // The component is added only when the found or new child lacks it, so repeated calls
            // return the same instance.
            var result = sub_t.GetComponent<T>();
            if (result == null)
            {
                result = sub_t.gameObject.AddComponent<T>();
            }
            return result;
        }
        /// <summary>
        /// 路径中最近的一个
        /// </summary>
        public static Component GetComponentInParentEx(this GameObject go, Type type)
        {
            // Checks the object itself first and then each ancestor, returning the nearest match.
            for (var t = go.transform; t != null; t = t.parent)
            {
                var result = t.GetComponent(type);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// 路径中最近的一个
        /// </summary>
        public static T GetComponentInParentEx<T>(this GameObject go) where T : Component
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var result = t.GetComponent<T>();
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// GetComponentInParent 会获取到不欲获取到的东东. 
        /// </summary>
        public static T GetComponentInChildrenEx<T>(this GameObject go) where T : Component
        {
            // Falls back to GetComponentInChildren only when the object itself has no such
            // component.
            T result = go.GetComponent<T>();
            if (result == null)
            {
                result = go.GetComponentInChildren<T>();
            }
            return result;
        }
        public static T GetComponentInFirstChild<T>(this GameObject go) where T : Component
        {
            Transform parent = go.transform;
            // Only direct children are checked, in sibling order; the object itself and deeper
            // descendants are skipped.
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform sub = parent.GetChild(i);
                T result = sub.GetComponent<T>();
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
#endregion

#region visible:
        public static bool IsActive(this Transform t)
        {
            return t.gameObject.activeInHierarchy;
        }
        public static bool IsActive(this GameObject go)
        {
            return go.activeInHierarchy;
        }
#endregion

#region event position
        /// <summary>
        /// 转位置成局部坐标系的位置
        /// </summary>
        public static Vector2 GetLocalPosPress(this PointerEventData data, Transform t)
        {
            // Without a press camera the result is zero rather than a converted point.
            var press_cam = data.pressEventCamera;
            if (press_cam == null)
            {
                return Vector2.zero;
            }
            // The screen point is taken at the depth of t, so a perspective camera maps it onto
            // t's plane and not onto the camera position.
            Vector3 screen_pos = data.position;
            screen_pos.z = press_cam.WorldToScreenPoint(t.position).z;
            var world_pos = press_cam.ScreenToWorldPoint(screen_pos);
            var local_pos3 = t.worldToLocalMatrix.MultiplyPoint3x4(world_pos);
            // The conversion to Vector2 drops the local z.
            return local_pos3;
        }
        public static Vector2 GetPositionYDown(this PointerEventData eventData)
        {
            var pos = eventData.position;
            // Flips y so the origin is the top-left of the screen; with a 1080-pixel-high screen,
            // y 80 becomes 1000.
            pos.y = Screen.height - pos.y;
            return pos;
        }
        
        /// <summary>
        /// 是否 PointerEventData.position 在 rt 范围内.
        /// 级联的ScrollView 的内层会用到
        /// 只对于当前后代节点有效
        /// </summary>
        public static bool IsInRect(this PointerEventData data, RectTransform rt)
        {
            Vector2 vec;
            // Converts the pointer into rt's local space with the camera that received the press,
            // the same space rt.rect uses, so Contains compares like with like.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, data.position, data.pressEventCamera, out vec);
            return rt.rect.Contains(vec);
        }
#endregion

#region rect
        /// <summary>
        /// position relate with parent's left top. 
        /// For ease, the returned value's Y value is setted inverse
        ///   when ui is displayed:  parent'inset.Y > child's inset.Y
        /// </summary>
        public static Vector2 GetInset(this RectTransform rt)
        {
            // Adds the pivot-relative left and top edges to anchoredPosition, then negates y; e.g.
            // anchoredPosition (60,-30), centred pivot and size 100x40 give xMin -50 and yMax 20,
            // so the inset is (10, 10).
            var pos = rt.anchoredPosition;
            var rc = rt.rect;
            float x = pos.x + rc.xMin;
            float y = pos.y + rc.yMax;
            return new Vector2(x, -y);
        }
        public static Vector2 GetPosByInset(this RectTransform rt, Vector2 inset)
        {
            var r = rt.rect;
            // Inverts GetInset: with the same rect, inset (10, 10) gives back anchoredPosition
            // (60, -30).
            float x = inset.x - r.xMin;
            float y = -inset.y - r.yMax;
            return new Vector2(x, y);
        }
        public static Vector2 GetSize(this RectTransform rt)
        {
            return rt.rect.size;
        }
        public static void SetSize(this RectTransform rt, Vector2 value)
        {
            // Sizes along the current anchors, so for stretched anchors the sizeDelta is adjusted
            // to reach the requested rect size.
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value.x);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value.y);
        }
        public static void SetSiblingIndexIfNeed(this RectTransform rt, int index)
        {
            // The sibling order is changed only when it differs.
            if (rt.GetSiblingIndex() != index)
            {
                rt.SetSiblingIndex(index);
            }
        }
#endregion
#region Layout
        public static Rect GetRectInParent(this RectTransform rt)
        {
            // Offsets the pivot-relative rect by anchoredPosition, e.g. rect (-50,-20,100,40) at
            // (60,-30) becomes (10,-50,100,40).
            Rect rc = rt.rect;
            var pos = rt.anchoredPosition;
            rc.x += pos.x;
            rc.y += pos.y;
            return rc;
        }
        public static void AlignFullSize(this UIBehaviour bhv)
		{
			// The cast needs a RectTransform; anchors 0 to 1 with zero offsets stretch it to fill
			// its parent exactly.
			var rt = bhv.transform as RectTransform;
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.one;
			rt.offsetMin = Vector2.zero;
			rt.offsetMax = Vector2.zero;
		}
        public static void CopyFrom(this RectTransform rt1, RectTransform rt2)
        {
            // Anchors are copied first so the later offsets, pivot, anchoredPosition and sizeDelta
            // are applied against the copied anchors.
            rt1.anchorMin = rt2.anchorMin;
            rt1.anchorMax = rt2.anchorMax;
            rt1.offsetMin = rt2. offsetMin;
            rt1.offsetMax = rt2.offsetMax;
            rt1.pivot = rt2.pivot;
            rt1.anchoredPosition = rt2.anchoredPosition;
            rt1.sizeDelta = rt2.sizeDelta;
        }
#endregion
#region Gray
        public static void SetGray(this Graphic g, bool value)
        {
            // Turning gray on reuses an existing Gray component or adds one; turning it off only
            // disables an existing one and never adds or removes it.
            var comp = g.GetComponent<Gray>();
            if (value)
            {
                if (comp == null)
                {
                    comp = g.gameObject.AddComponent<Gray>();
                }
                comp.enabled = true;
            }
            else
            {
                if (comp)
                {
                    comp.enabled = false;
                }
            }
        }
        public static void SetGrayAll(this GameObject go, bool value, bool set_image = true, bool set_text = false)
        {
            var components = new List<Graphic>();
            go.GetComponentsInChildren(true, components);
            foreach (var g in components)
            {
                // Text graphics change only when set_text is true and every other Graphic only
                // when set_image is true; inactive children are included.
                if(g is Text)
                {
                    if(!set_text)
                    {
                        continue;
                    }
                }
                else if (!set_image)
                {
                    continue;
                }
                g.SetGray(value);
            }
        }
#endregion
#region memory
        public static string GetUniKeyByPath(this GameObject go)
        {
            var sb = new StringBuilder();
            // Goes from leaf to root with a slash after each name, e.g. "Button/Panel/Canvas/",
            // the reverse order of GetPath.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                sb.Append(t.name);
                sb.Append("/");
            }
            return sb.ToString();
        }
#endregion
#region extends
        public static RectOffset Clone(this RectOffset rc)
        {
            return new RectOffset(rc.left, rc.right, rc.top, rc.bottom);
        }
        /// <summary>
        /// prev goes to left or top and next to right or bottom, depending on the axis.
        /// </summary>
        public static void Extend(this RectOffset rc, int prev, int next, bool is_horz)
        {
            if (is_horz)
            {
                rc.left += prev;
                rc.right += next;
            }
            else
            {
                rc.top += prev;
                rc.bottom += next;
            }
        }


        public static string ToStringMinMax(this Bounds b)
        {
            return string.Format("(min:{0}, max:{1})", b.min, b.max);
        }
        public static string ToStringMinMax(this Bounds b, int axis)
        {
            // axis indexes the Vector3: 0 is x, 1 is y, 2 is z.
            float min = b.min[axis], max = b.max[axis];
            return string.Format("(min:{0}, max:{1}, size:{2})", min, max, max - min);
        }
#endregion

#region pasteBuffer
        public static GameObject CreateCopy(this GameObject go1)
        {
            var go2 = GameObject.Instantiate(go1);
            var rt1 = go1.transform as RectTransform;
            var rt2 = go2.transform as RectTransform;
            // false keeps local values; taking the original's sibling index pushes the original
            // one place later, so it draws above the copy.
            rt2.SetParent(rt1.parent, false);
            rt2.SetSiblingIndex(rt1.GetSiblingIndex());
            rt2.CopyFrom(rt1);

            // The copy is excluded from layout through its UIState, and the CanvasGroup below
            // blocks interaction with it.
            var state = go2.GetComponent<UIState>();
            state.ignoreLayout = true;

            var group = go2.GetOrCreateComponent<CanvasGroup>();
            group.interactable = false;

            var exOwners = new List<object>();
            // Extra resources are collected from the original, inactive children included, and
            // pinned on the copy through ObjRefBehaviour only when there is at least one.
            var comps = go1.GetComponentsInChildren(typeof(IExtraResourceOwner), true);
            foreach (IExtraResourceOwner exOwner in comps)
            {
                exOwner.CollectExtraResources(exOwners);
            }
            if (exOwners.Count > 0)
            {
                var exref = go2.AddComponent<ObjRefBehaviour>();
                exref.AddRefList(exOwners);
            }

            return go2;
        }
        /// <summary>
        /// Builds one line per transform listing its component type names, children indented two
        /// spaces per level; a missing component prints as "null", and a null go gives only the
        /// header line.
        /// </summary>
        public static string DumpGo(GameObject go)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("DumpGo, go:{0}\n", go);
            if (go != null)
            {
                DumpGo(go.transform, builder, string.Empty);
            }
            return builder.ToString();
        }

        static void DumpGo(Transform t, StringBuilder sb, string prefix)
        {
            sb.AppendFormat("{0}name:{1}, comps:", prefix, t.name);
            var comps = t.GetComponents<Component>();
            foreach (var comp in comps)
            {
                sb.AppendFormat("{0} ", comp != null ? comp.GetType().Name : "null");
            }
            sb.AppendFormat("\n");

            prefix += "  ";
            for (int i = 0; i < t.childCount; ++i)
            {
                var c = t.GetChild(i);
                DumpGo(c, sb, prefix);
            }
        }
#endregion

        // from contentsizefitter
        static Vector3[] m_Corners = new Vector3[4];

        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            // min starts at float.MaxValue and max at float.MinValue so the first corner sets
            // both.
            Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            Matrix4x4 worldToLocal = root.worldToLocalMatrix;
            var c = child as RectTransform;

            // Fills the shared static m_Corners buffer; the cast needs child to be a
            // RectTransform.
            c.GetWorldCorners(m_Corners);
            for (int j = 0; j < 4; ++j)
            {
                Vector3 v = worldToLocal.MultiplyPoint3x4(m_Corners[j]);
                vMin = Vector3.Min(v, vMin);
                vMax = Vector3.Max(v, vMax);
            }

            // A zero-size box at vMin grown to include vMax spans exactly the four corners in
            // root's local space.
            Bounds bounds = new Bounds(vMin, Vector3.zero);
            bounds.Encapsulate(vMax);
            return bounds;
        }
        // `对齐后若不是包含，curobj的位置需要修正
        public static bool Contains(RectTransform my_rt, RectTransform other_rt, float error_rate)
        {
            var rc = my_rt.rect;
            var bounds = CalculateRelativeRectTransformBounds(my_rt, other_rt);
            // The allowance is a fraction of the other rect's own size on each axis; a 200-wide
            // other rect with error_rate 0.1 may extend 20 units past either side of my_rt.
            Vector3 offset = bounds.size * error_rate;
            if (bounds.min.x < rc.xMin - offset.x)
            {
                return false;
            }
            if (bounds.max.x > rc.xMax + offset.x)
            {
                return false;
            }
            if (bounds.min.y < rc.yMin - offset.y)
            {
                return false;
            }
            if (bounds.max.y > rc.yMax + offset.y)
            {
                return false;
            }
            return true;
        }

        #region key
        public static uint GetColorKey(this Color32 color)
        {
            return color.r | ((uint)color.g << 8) + ((uint)color.b << 16);
        }
#endregion
    }

    public static class UTween
    {
        public static void Tween(this GameObject go, string name, IEnumerator fn)
        {
            // One MultipTaskBehaviour per GameObject holds the named tasks; how a repeated name is
            // handled is up to AddTask.
            var bhv = go.GetOrCreateComponent<MultipTaskBehaviour>();
            bhv.AddTask(name, fn);
        }
        public static void Tween(this UIBehaviour bhv, string name, IEnumerator fn)
        {
            Tween(bhv.gameObject, name, fn);
        }

        #region
        public static IEnumerator ChangeAlpha(this CanvasGroup group, float value1, float duration, bool useRealTime)
        {
            float value0 = group.alpha;
            // useRealTime reads unscaled real time, so the fade keeps running while Time.timeScale
            // is 0.
            float time_start = useRealTime ? Time.realtimeSinceStartup : Time.time;
            for (; ; )
            {
                float time_pass = (useRealTime ? Time.realtimeSinceStartup : Time.time) - time_start;
                // rate is clamped to 1, so the last step sets exactly the target before exiting;
                // fading 0 to 1 over 0.5 s gives alpha 0.4 after 0.2 s.
                float rate = Mathf.Clamp01(time_pass / duration);
                float value = Mathf.Lerp(value0, value1, rate);
                group.alpha = value;
                if (rate >= 1.0f)
                {
                    break;
                }
                yield return null;
            }
        }
        public static IEnumerator ChangeAlpha(this CanvasRenderer render, float from, float to, float duration, bool useRealTime)
        {
            // Unlike the CanvasGroup overload, this one starts from the given from value rather
            // than the current alpha.
            render.SetAlpha(from);
            float time_start = useRealTime ? Time.realtimeSinceStartup : Time.time;
            for (; ; )
            {
                float time_pass = (useRealTime ? Time.realtimeSinceStartup : Time.time) - time_start;
                float rate = Mathf.Clamp01(time_pass / duration);
                float value = Mathf.Lerp(from, to, rate);
                render.SetAlpha(value);
                if (rate >= 1.0f)
                {
                    break;
                }
                yield return null;
            }
        }
        public static IEnumerator ChangeAlpha(this SpriteList spliteList, float from, float to, float duration, bool useRealTime)
        {
            // Same timing as the other overloads, applied to the SpriteList's alpha.
            spliteList.alpha =(from);
            float time_start = useRealTime ? Time.realtimeSinceStartup : Time.time;
            for (; ; )
            {
                float time_pass = (useRealTime ? Time.realtimeSinceStartup : Time.time) - time_start;
                float rate = Mathf.Clamp01(time_pass / duration);
                spliteList.alpha =(Mathf.Lerp(from, to, rate));
                if (rate >= 1.0f)
                {
                    break;
                }
                yield return null;
            }
        }
        #endregion
    }
}
