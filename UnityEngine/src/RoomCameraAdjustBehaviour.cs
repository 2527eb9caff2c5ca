/*
 * Holds inspector values that Adjust applies to a transform in its own axes: it rotates first,
 * then moves back by distance, then shifts by the offsets, so the later moves follow the new
 * rotation.
 */
using UnityEngine;

public class RoomCameraAdjustBehaviour : MonoBehaviour
{
    public float distance;
    public float angle_x;
    public float angle_y;
    public float offset_x;
    public float offset_y;

    [HideInInspector]
    public bool changed;

	void OnValidate()
	{
        changed = true;
	}

    public void Adjust(Transform t)
    {
        if (angle_x != 0 || angle_y != 0)
        {
            t.Rotate(angle_x, angle_y, 0f, Space.Self);
        }

        if (distance != 0)
        {
            t.Translate(0f, 0f, -distance, Space.Self);
        }

        if (offset_x != 0 || offset_y != 0)
        {
            t.Translate(-offset_x, -offset_y, 0, Space.Self);
        }
    }
}
