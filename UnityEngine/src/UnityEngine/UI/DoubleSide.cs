/*
 * While active, replaces the graphic's material with GraphicAssets.doubleGraphicMaterial, whatever
 * the base material is.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [ExecuteInEditMode]
    public class DoubleSide : MaterialModifier
    {
        protected override Material OnGetModifiedMaterial(Material baseMaterial)
        {
            return GraphicAssets.doubleGraphicMaterial;
        }
    }
}
