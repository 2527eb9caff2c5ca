namespace Tests;

using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// The engine's spatial rules that the screens and rooms rest on: rects from anchors, pivot and
// parent; the screen-space canvas; camera projection; box raycasts.
public class SpatialTests
{
	class DimensionsCounter : MonoBehaviour
	{
		public int count;
		void OnRectTransformDimensionsChange() { count++; }
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
	}

	static RectTransform NewRect(string name, Transform parent)
	{
		var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		if (parent != null)
			rt.SetParent(parent, false);
		return rt;
	}

	[Fact]
	public void RectFollowsAnchorsPivotAndParent()
	{
		Host.Reset();
		var parent = NewRect("parent", null);
		parent.sizeDelta = new Vector2(400, 200);
		parent.localPosition = new Vector3(1000, 0, 0);
		parent.localScale = new Vector3(2, 2, 1);

		// Stretched with margins: the offsets are kept, the size follows the parent.
		var fill = NewRect("fill", parent);
		var counter = fill.gameObject.AddComponent<DimensionsCounter>();
		fill.anchorMin = Vector2.zero;
		fill.anchorMax = Vector2.one;
		fill.offsetMin = new Vector2(10, 20);
		fill.offsetMax = new Vector2(-30, -40);
		Assert.Equal(new Rect(-180, -70, 360, 140), fill.rect);
		Near(new Vector3(-10, -10, 0), fill.localPosition);
		Assert.True(fill.sizeDelta == new Vector2(-40, -60));

		// Pinned to the parent's top left by its own top left corner.
		var corner = NewRect("corner", parent);
		corner.anchorMin = corner.anchorMax = corner.pivot = new Vector2(0, 1);
		corner.sizeDelta = new Vector2(50, 30);
		corner.anchoredPosition = new Vector2(5, -5);
		Near(new Vector3(-195, 95, 0), corner.localPosition);
		var corners = new Vector3[4];
		corner.GetWorldCorners(corners);
		Near(new Vector3(1000 - 390, 190 - 60, 0), corners[0]);
		Near(new Vector3(1000 - 290, 190, 0), corners[2]);

		// Growing the parent resizes and notifies the stretched child, not the pinned one.
		counter.count = 0;
		parent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 600);
		Assert.Equal(560f, fill.rect.width);
		Assert.Equal(1, counter.count);
		Near(new Vector3(-295, 95, 0), corner.localPosition);

		// The copy keeps the shape.
		var copy = (RectTransform)Object.Instantiate(fill.gameObject).transform;
		copy.SetParent(parent, false);
		Assert.Equal(fill.rect, copy.rect);
		Near(fill.localPosition, copy.localPosition);
	}

	[Fact]
	public void ScreenSpaceCanvasFillsTheCameraView()
	{
		Host.Reset();
		Host.SetScreenSize(800, 600);
		// As UIChain sets it up: an orthographic camera, a canvas under a plain root.
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, -5000, 0);
		cam.orthographic = true;
		cam.orthographicSize = 1;
		var root = NewRect("root", null);
		var canvasRt = NewRect("canvas", root);
		var canvas = canvasRt.gameObject.AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = cam;
		canvas.planeDistance = 300;
		Assert.Equal(new Rect(-400, -300, 800, 600), canvasRt.rect);

		var panel = NewRect("panel", canvasRt);
		panel.anchorMin = Vector2.zero;
		panel.anchorMax = Vector2.one;
		panel.sizeDelta = Vector2.zero;
		Near(new Vector3(400, 300, 300), cam.WorldToScreenPoint(panel.position));
		Vector2 local;
		Assert.True(RectTransformUtility.ScreenPointToLocalPointInRectangle(panel, new Vector2(700, 150), cam, out local));
		Near(new Vector2(300, -150), local);

		var counter = panel.gameObject.AddComponent<DimensionsCounter>();
		Host.SetScreenSize(1000, 600);
		Assert.Equal(1000f, panel.rect.width);
		Assert.Equal(1, counter.count);
	}

	[Fact]
	public void PerspectiveProjectionRoundTrips()
	{
		Host.Reset();
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.fieldOfView = 60;
		cam.transform.position = new Vector3(1, 2, 3);
		cam.transform.eulerAngles = new Vector3(20, 30, 0);

		var screen = new Vector3(100, 200, 50);
		var world = cam.ScreenToWorldPoint(screen);
		Near(screen, cam.WorldToScreenPoint(world));
		// The screen centre lies on the forward axis; the ray through a point passes its world point.
		Near(cam.transform.position + cam.transform.rotation * new Vector3(0, 0, 10), cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10)));
		var ray = cam.ScreenPointToRay(screen);
		Near(world, ray.GetPoint((world - ray.origin).magnitude));
		// The top edge at distance d is d * tan(30°) above the axis.
		var top = cam.transform.worldToLocalMatrix.MultiplyPoint3x4(cam.ViewportToWorldPoint(new Vector3(0.5f, 1, 10)));
		Near(new Vector3(0, 10 * Mathf.Sin(Mathf.PI / 6) / Mathf.Cos(Mathf.PI / 6), 10), top);
	}

	[Fact]
	public void RaycastHitsTheNearestBoxInTheMask()
	{
		Host.Reset();
		var near = new GameObject("near").AddComponent<BoxCollider>();
		near.transform.position = new Vector3(0, 0, 10);
		near.transform.rotation = Quaternion.AngleAxis(45, Vector3.up);
		near.transform.localScale = new Vector3(2, 2, 2);
		near.gameObject.layer = 8;
		var far = new GameObject("far").AddComponent<BoxCollider>();
		far.center = new Vector3(0, 0, 1);
		far.size = new Vector3(4, 4, 2);
		far.transform.position = new Vector3(0, 0, 20);

		var ray = new Ray(Vector3.zero, Vector3.forward);
		RaycastHit hit;
		Assert.True(Physics.Raycast(ray, out hit, 100, -1));
		Assert.Same(near.transform, hit.transform);
		Assert.Equal(10 - Mathf.Sqrt(2), hit.distance, 3);

		Assert.True(Physics.Raycast(ray, out hit, 100, 1 << 0));
		Assert.Same(far.transform, hit.transform);
		Near(new Vector3(0, 0, 20), hit.point);
		Assert.False(Physics.Raycast(ray, out hit, 15, 1 << 0));
		far.gameObject.SetActive(false);
		Assert.False(Physics.Raycast(ray, out hit, 100, 1 << 0));
		Assert.False(Physics.Raycast(new Ray(new Vector3(5, 0, 0), Vector3.forward), out hit, 100, -1));
	}
}
