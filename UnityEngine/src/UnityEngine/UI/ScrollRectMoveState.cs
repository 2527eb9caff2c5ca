/*
 * Links a Graphic's alpha and a Selectable's interactable state to whether
 * m_ScrollRect.IsCanMove(m_Dir) holds. It refreshes on each scroll change. Awake falls back to
 * components on the same object for any target that is not assigned. On enable the graphic is
 * hidden at once, and the first update runs after a 0.01 second delay.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI{
    [AddComponentMenu("UI/Extend/ScrollRectMoveState")]
    public class ScrollRectMoveState : UIBehaviour{
        [SerializeField]
        private ScrollRect m_ScrollRect;
        [SerializeField]
        private MoveDirection m_Dir;

        [SerializeField]
        private Graphic m_TargetGraphic;
        [SerializeField]
        private Selectable m_TargetSelectable;

        protected override void Awake (){
            base.Awake ();
            if (m_TargetSelectable == null){
                m_TargetSelectable = GetComponent<Selectable> ();
            }
            if (m_TargetGraphic == null){
                m_TargetGraphic = GetComponent<Graphic> ();
            }
        }

        protected override void OnEnable (){
            base.OnEnable ();
            if (m_TargetGraphic){
                // The graphic starts hidden, so it appears only if the first update finds movement
                // possible.
                m_TargetGraphic.canvasRenderer.SetAlpha (0);
            }
            if (m_ScrollRect){
                m_ScrollRect.onValueChanged.AddListener (OnScroll);
                // Invoke finds the method by its name string, so renaming UpdateUI breaks this
                // call without a compile error.
                Invoke ("UpdateUI", 0.01f);
            }
        }

        protected override void OnDisable (){
            if (m_ScrollRect){
                m_ScrollRect.onValueChanged.RemoveListener (OnScroll);
            }
            base.OnDisable ();
        }

        private void OnScroll (Vector2 value){
            UpdateUI ();
        }
        private void UpdateUI (){
            bool isCanMove = m_ScrollRect.IsCanMove (m_Dir);
            if (m_TargetSelectable){
                m_TargetSelectable.interactable = isCanMove;
            }
            if (m_TargetGraphic){
                // Fades over 0.1 seconds and ignores the time scale.
                m_TargetGraphic.CrossFadeAlpha (isCanMove ? 1 : 0, 0.1f, true);
            }
        }

    }
}
