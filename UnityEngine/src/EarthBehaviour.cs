using UnityEngine;

/// <summary>
/// The globe of the area selection. Its camera moves between the View and Go positions, and the
/// globe turns to given angles, each over move_time seconds.
/// </summary>
public class EarthBehaviour : MonoBehaviour
{
	public Transform earth;
	public Transform cam;
	public Vector3 view_pos;
	public Vector3 go_pos;
	public float move_time = 0.5f;

	Vector3 _cam_from, _cam_to;
	float _cam_rate = 1f;
	Vector2 _angles, _angles_from, _angles_to;
	float _turn_rate = 1f;

	public void MoveCamera(EarthBehaviour.CameraState state)
	{
		_cam_from = cam.localPosition;
		_cam_to = state == CameraState.View ? view_pos : go_pos;
		_cam_rate = 0f;
	}

	/// <summary>
	/// x turns about the globe's x axis, y about its y axis; each goes the shorter way round.
	/// </summary>
	public void MoveEarth(float x, float y)
	{
		_angles_from = _angles;
		_angles_to = new Vector2(_angles.x + DeltaAngle(_angles.x, x), _angles.y + DeltaAngle(_angles.y, y));
		_turn_rate = 0f;
	}

	static float DeltaAngle(float from, float to)
	{
		return ((to - from) % 360f + 540f) % 360f - 180f;
	}

	void Update()
	{
		float step = move_time > 0 ? Time.deltaTime / move_time : 1f;
		if (_cam_rate < 1f)
		{
			_cam_rate = Mathf.Clamp01(_cam_rate + step);
			cam.localPosition = _cam_from + (_cam_to - _cam_from) * _cam_rate;
		}
		if (_turn_rate < 1f)
		{
			_turn_rate = Mathf.Clamp01(_turn_rate + step);
			_angles = _angles_from + (_angles_to - _angles_from) * _turn_rate;
			earth.localEulerAngles = new Vector3(_angles.x % 360f, _angles.y % 360f, 0f);
		}
	}

	public enum CameraState
	{
		View = 0,
		Go = 1,
	}
}
