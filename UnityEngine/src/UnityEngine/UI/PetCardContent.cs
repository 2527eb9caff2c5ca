/*
 * Declares a UIBehaviour component that has no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class PetCardContent: UIBehaviour
    {
        public PetCardContent ()
        {
        }
    }
}
