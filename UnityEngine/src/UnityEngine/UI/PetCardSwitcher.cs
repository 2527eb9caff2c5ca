/*
 * Cross-fades between two full-size PetCardRender children. A new texture goes on the front card
 * after the roles swap; the front then fades to alpha 1 and the back to 0 at m_Speed per second.
 * The lower sibling index is always the back card, so the front draws on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteInEditMode]
    public class PetCardSwitcher : UIBehaviour
    {
        protected override void Awake()
        {
            base.Awake();

            PetCardRender card1 = InitCard("card 0");
            PetCardRender card2 = InitCard("card 1");

            // Whichever child comes earlier in sibling order is drawn underneath and becomes the
            // back card.
            if (card1.transform.GetSiblingIndex() < card2.transform.GetSiblingIndex())
            {
                _back = card1;
                _front = card2;
            }
            else
            {
                _back = card2;
                _front = card1;
            }
        }

        PetCardRender InitCard(string name)
        {
            var card = ugui_ext.GetOrCreateComponentInChild<PetCardRender>(gameObject, name);
            card.AlignFullSize();
            var go = card.gameObject;
            // Forced active so the card runs its enable logic and its LateUpdate fade.
            if (!go.activeInHierarchy) go.SetActive(true);
            return card;
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateAlphas();
        }


        [SerializeField]
        private float m_Speed = 1f; // alpha/秒 

        private PetCardRender _front;
        private PetCardRender _back;

        public Texture texutre
        {
            get { return _front != null ? _front.texture : null; }
        }

        public void SetDynTexture(IDynTexture tex)
        {
            if (_front == null) { return; }
            // The same res_id on both sides skips the swap so the shown card is not faded again; a
            // null on either side always swaps.
            if (_front.DynTexture != null && tex != null)
            {
                if (_front.DynTexture.res_id == tex.res_id)
                {  // same texture
                    return;
                }
            }

            SwapCards();
            _front.DynTexture = tex;
            UpdateAlphas();
        }
        public void SetTexture(Texture tex)
        {
            SwapCards();
            _front.texture = tex;
            UpdateAlphas();
        }
        void UpdateAlphas()
        {
            _front.SetTargetAlpha(1, m_Speed);
            _back.SetTargetAlpha(0, m_Speed);
        }
        void SwapCards()
        {
            var t = _back;
            _back = _front;
            _front = t;
            // Moving the old front to the first sibling leaves the new front drawn above it.
            _back.transform.SetAsFirstSibling();
        }
    }
}
