/*
 * Shows a card texture through a ScrollRect window. A content child is sized, pivoted and placed
 * from config keyed by the number in the texture name and the card type, and uvRect is recomputed
 * from viewport and content bounds so scrolling pans across the texture. Each LateUpdate also
 * moves the card's alpha toward the target set by SetTargetAlpha, dropping the texture once fully
 * faded out. Awake must assign _content and _scroll before OnEnable and UpdateUI use them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(ScrollRect))]
    public class PetCardRender : FadeRawImage, IPropertiesOwner
    {
        private RectTransform _content;
        private ScrollRect _scroll;

        [SerializeField]
        private PetCardType m_type = PetCardType.Type1;
        [SerializeField]
        private bool m_PlayAnim = true;

        private float _cur_alpha;
        private float _target_alpha;
        private float _speed; // alpha/秒 

        /// <summary>
        /// Shared by all cards; while it is null every card falls back to SetDefault.
        /// </summary>
        public static Dictionary<string, string> config = null;

        protected override void Awake()
        {
            base.Awake();
            // Finds or creates a "content" child carrying PetCardContent and makes it the scroll
            // content, so GetBounds later measures it.
            _content = ugui_ext.GetOrCreateComponentInChild<PetCardContent>(gameObject, "content").transform as RectTransform;
            _scroll = GetComponent<ScrollRect>();
            _scroll.content = _content;
        }
        public void ReplayEffect()
        {
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            if (_scroll)
            {
                _scroll.onValueChanged.AddListener(OnScrollChange);
            }
            _cur_alpha = canvasRenderer.GetAlpha();
            // The card always catches raycasts while the animation flag is set; otherwise it
            // ignores pointer hits.
            raycastType = m_PlayAnim ? RaycastType.Always : RaycastType.Never;
            UpdateUI(false);
        }
        protected override void OnDisable()
        {
            if (_scroll)
            {
                _scroll.onValueChanged.RemoveListener(OnScrollChange);
            }
            base.OnDisable();
        }
        private void OnScrollChange(Vector2 value)
        {
            UpdateUI(true);
        }
        private void LateUpdate()
        {
            // Moves at _speed alpha per second, clamped so it never overshoots; at speed 2 and 60
            // fps each frame moves about 0.033, reaching 1 from 0 in half a second.
            if (_cur_alpha != _target_alpha)
            {
                float delta = Time.deltaTime * _speed;
                if (_cur_alpha < _target_alpha)
                {
                    _cur_alpha += delta;
                    if (_cur_alpha > _target_alpha) { _cur_alpha = _target_alpha; }
                }
                else if (_cur_alpha > _target_alpha)
                {
                    _cur_alpha -= delta;
                    if (_cur_alpha < _target_alpha) { _cur_alpha = _target_alpha; }
                }
                canvasRenderer.SetAlpha(_cur_alpha);

                // Once fully faded out both textures are released; setting texture runs the
                // override below.
                if (_target_alpha == 0 && _cur_alpha == 0)
                {
                    this.DynTexture = null;
                    texture = null;
                }
            }
        }
        public void SetTargetAlpha(float alpha, float speed)
        {
            _target_alpha = alpha;
            _speed = speed;
        }

        public override Texture texture
        {
            set
            {
                base.texture = value;
                // Only an active card lays out at once; an inactive one catches up in OnEnable.
                if (IsActive())
                {
                    UpdateUI(false);
                }
            }
        }
        void UpdateUI(bool is_scroll)
        {
            // Config and content are rebuilt only on enable or a texture change; scroll events
            // just recompute the uv window.
            if (!is_scroll)
            {
                LoadConfig(this, m_PlayAnim);
                _scroll.SetContentDirty();
            }

            Bounds vp_bounds;
            Bounds ct_bounds;
            _scroll.GetBounds(out vp_bounds, out ct_bounds);

            var vp_size = vp_bounds.size;
            var ct_size = ct_bounds.size;
            // uvRect holds the visible fraction and offset of the content; content 400x600 with a
            // 200x300 viewport whose min is 100,150 past the content min gives (0.25, 0.25, 0.5,
            // 0.5).
            float width = vp_size.x / ct_size.x;
            float height = vp_size.y / ct_size.y;

            // uv 也跟着 pivot 变化...
            var offset = vp_bounds.min - ct_bounds.min;
            float offx = offset.x / ct_size.x;
            float offy = offset.y / ct_size.y;
            uvRect = new Rect(offx, offy, width, height);
        }

        public override void ClearResource(IResourceSaver saver)
        {
            base.ClearResource(saver);
            if (saver.IsDoClear) texture = null;
        }



        public static int GetPetId(Texture tex)
        {
            if (tex == null)
            {
                return 0;
            }
            int id = 0;
            string assetName = tex.name.ToLower();
            // Parses from the first digit to the end of the name, so "pet_1024" gives 1024, while
            // "pet12_a" fails to parse and yields 0 with an error logged.
            for (int i = 0; i < assetName.Length; ++i)
            {
                if (char.IsDigit(assetName[i]))
                {
                    string s = assetName.Substring(i);
                    int.TryParse(s, out id);
                    break;
                }
            }
            if (id == 0)
                Log.LogError("GetPetId, error name:" + assetName);
            return id;
        }


        public static void LoadConfig(PetCardRender card, bool set_start_pos)
        {
            var tex = card.texture as Texture2D;
            if (tex == null) { return; }

            if (config == null)
            {
                SetDefault(card);
                return;
            }

            var pet_id = GetPetId(tex);
            // The key is the pet id, a dot and the numeric card type, e.g. pet 1024 with type
            // value 1 gives "1024.1".
            string skey = pet_id + "." + (int)card.m_type;

            // Six floats are read: width, height, pivot x, pivot y, start x, start y; when none
            // come back the default layout is used.
            var values = config.GetValues<float>(skey, 6);
            if (values == null)
            {
                SetDefault(card);
            }
            else
            {
                var size = new Vector2(values[0], values[1]);
                var pivot = new Vector2(values[2], values[3]);
                // The configured start position is used only when set_start_pos is true; otherwise
                // the content sits at the centre.
                var start = set_start_pos ? new Vector2(values[4], values[5]) : Vector2.zero;
                SetCardInfo(card, size, pivot, start);
            }
        }
        public static void SetDefault(PetCardRender card)
        {
            var tex = card.texture as Texture2D;
            if (tex == null) { return; }

            // Default is the texture's pixel size with a centred pivot.
            Vector2 size = new Vector2(tex.width, tex.height);
            Vector2 pivot = new Vector2(0.5f, 0.5f);
            Vector2 start = Vector2.zero;
            SetCardInfo(card, size, pivot, start);
        }
        static void SetCardInfo(PetCardRender card, Vector2 size, Vector2 pivot, Vector2 start)
        {
            var content = card._content;
            Vector2 def_pos = new Vector2(0.5f, 0.5f);
            // Centre anchors make sizeDelta the absolute size and anchoredPosition an offset from
            // the card's centre.
            content.anchorMax = content.anchorMin = def_pos;
            content.pivot = pivot;
            content.sizeDelta = size;
            content.anchoredPosition = start;
        }
        #region 配置修改 未实现, 切换卡片效果时 使用
        public static void SaveConfig(PetCardRender card, bool save_size, bool save_pivot, bool save_start)
        {
        }
        #endregion

        void IPropertiesOwner.SaveProperties(Dictionary<string, object> ht)
        {
            // Dictionary.Add throws if a key is already present; these keys must match the ones
            // LoadProperties reads.
            ht.Add("m_type", m_type);
            ht.Add("m_PlayAnim", m_PlayAnim);
        }
        void IPropertiesOwner.LoadProperties(Dictionary<string, object> ht)
        {
            // The casts throw if a key is missing or holds a value of another type.
            this.m_type = (PetCardType)ht["m_type"];
            this.m_PlayAnim = (bool)ht["m_PlayAnim"];
        }
    }
}
