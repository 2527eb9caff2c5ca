/*
 * Disables itself without an Animation or Animator; otherwise sends OnDidApplyAnimationProperties
 * to its own components every LateUpdate.
 */
using UnityEngine;

public class FixAnimationProperties : MonoBehaviour
{
	void Start ()
    {
        bool ok = GetComponent<Animation>() != null || GetComponent<Animator>() != null;
        if(!ok) enabled = false;
	}

    void LateUpdate()
    {
        SendMessage("OnDidApplyAnimationProperties", SendMessageOptions.DontRequireReceiver);
    }
}
