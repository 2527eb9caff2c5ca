/*
 * Abstract base for components that collect raycast hits: OnEnable registers the instance with
 * RaycasterManager and OnDisable removes it, so registration follows the enabled state. Subclasses
 * supply Raycast and eventCamera.
 */
namespace UnityEngine.EventSystems
{
    using System;
    using System.Collections.Generic;

    public abstract class BaseRaycaster : UIBehaviour
    {
        /// <summary>
        /// NonSerialized, so it is not saved with the component and starts true on each instance.
        /// </summary>
        [NonSerialized]
        public bool can_input = true;

        protected BaseRaycaster()
        {
        }

        protected override void OnDisable()
        {
            RaycasterManager.RemoveRaycasters(this);
            base.OnDisable();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RaycasterManager.AddRaycaster(this);
        }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        /// <summary>
        /// The base getter always returns int.MaxValue and the setter ignores the assigned value.
        /// </summary>
        public virtual int priority
        {
            get
            {
                return int.MaxValue;
            }
            set
            {
            }
        }

        public abstract Camera eventCamera { get; }
    }
}
