/*
 * Material modifier whose override returns the incoming base material unchanged, so attaching it
 * leaves the graphic's rendering as it was.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteInEditMode]
    public class CullBack : MaterialModifier
    {
        protected override Material OnGetModifiedMaterial(Material baseMaterial)
        {
            return baseMaterial;
        }
    }
}
