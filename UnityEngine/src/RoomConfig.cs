using UnityEngine;

/// <summary>
/// Lighting of a room camera. While the camera renders, the room's ambient light is in force and
/// activeWhenRender is on; both go back to how they were once the camera is done.
/// </summary>
public class RoomConfig : MonoBehaviour
{
    public MyRenderSettings settings;
    public GameObject activeWhenRender;

    private Color _saved_ambient;

    void OnPreRender()
    {
        _saved_ambient = RenderSettings.ambientLight;
        if (settings != null)
        {
            RenderSettings.ambientLight = settings.ambientLight;
        }
        if (activeWhenRender != null)
        {
            activeWhenRender.SetActive(true);
        }
    }

    void OnPostRender()
    {
        RenderSettings.ambientLight = _saved_ambient;
        if (activeWhenRender != null)
        {
            activeWhenRender.SetActive(false);
        }
    }
}
