/*
 * Base class for components that change a Graphic's material through IMaterialModifier.
 * GetModifiedMaterial returns the base material as it is while the component is inactive and
 * otherwise asks the subclass. Enabling and disabling mark the graphic's material dirty, so the
 * graphic rebuilds it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Graphic))]
    public abstract class MaterialModifier : UIBehaviour, IMaterialModifier
    {
        private Graphic _graphic;

        protected Graphic graphic
        {
            get
            {
                // The Graphic lookup runs on first use and the result is cached.
                if (_graphic == null)
                {
                    _graphic = GetComponent<Graphic>();
                }
                return _graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            graphic.SetMaterialDirty();
        }

        protected override void OnDisable()
        {
            graphic.SetMaterialDirty();
            base.OnDisable();
        }

        protected abstract Material OnGetModifiedMaterial(Material baseMaterial);

        public Material GetModifiedMaterial(Material baseMaterial)
        {
            if (!IsActive())
                return baseMaterial;

            return OnGetModifiedMaterial(baseMaterial);
        }
    }
}
