/*
 * While enabled, assigns GraphicAssets.grayGraphicMaterial directly to graphic.material and clears
 * it back to null on disable. OnGetModifiedMaterial passes the base material through unchanged.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/Gray")]
    [RequireComponent(typeof(Graphic))]
    [ExecuteInEditMode]
    public class Gray : MaterialModifier
    {
        protected override Material OnGetModifiedMaterial(Material baseMaterial)
        {
            return baseMaterial;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            graphic.material = GraphicAssets.grayGraphicMaterial;
        }

        protected override void OnDisable()
        {
            graphic.material = null;
            base.OnDisable();
        }
    }
}
