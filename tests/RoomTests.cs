/*
 * Checks rooms, which are scene parts drawn by their own camera into a RawImage, and the camera
 * effect helpers. CustomRoom.CreateRoom puts each room in a grid slot under a shared root with an
 * inactive directional light. GuiBaseRoom sizes a RenderTexture to its image every frame,
 * hit-tests through the image into the room camera and places objects in the room camera's view.
 * CameraEffect builds one effect camera and fades its depth of field, and the smaller behaviours
 * respond to engine messages and frames. Every test begins with Host.Reset, so no rooms or cameras
 * are left over.
 */
namespace Tests;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Assert = Xunit.Assert;

// Rooms and camera effects.
public class RoomTests
{
	/// <summary>
	/// Makes GuiBaseRoom's protected InitCamera and SetViewPos callable from the tests.
	/// </summary>
	class TestRoom : GuiBaseRoom
	{
		public void Init(Camera c, int mask) => InitCamera(c, mask);
		public void View(GameObject go, Vector3 vp, float distance, float offset_y)
		{
			var info = new ViewPosInfo();
			info.Set(vp, distance, null, offset_y, false);
			SetViewPos(go, info);
		}
	}

	class Receiver : MonoBehaviour
	{
		public int count;
		/// <summary>
		/// Counts each OnDidApplyAnimationProperties message the object receives.
		/// </summary>
		void OnDidApplyAnimationProperties() => count++;
	}

	/// <summary>
	/// A pivot of zero puts the image rect at 0,0 to w,h. The hit-test positions below are given in
	/// that frame.
	/// </summary>
	static RawImage Image(float w, float h)
	{
		var img = new GameObject("img", typeof(RectTransform)).AddComponent<RawImage>();
		img.rectTransform.pivot = Vector2.zero;
		img.rectTransform.sizeDelta = new Vector2(w, h);
		return img;
	}

	[Fact]
	public void CreateRoomFillsGridSlotsAndRepacks()
	{
		Host.Reset();
		var a = CustomRoom.CreateRoom<GuiSceneBaseRoom>("a");
		var b = CustomRoom.CreateRoom<GuiSceneBaseRoom>("b");
		var c = CustomRoom.CreateRoom<GuiSceneBaseRoom>("c");
		var root = a.transform.parent;
		// The root sits at 1000 on each axis, and each slot steps 1000 along x, so the third room
		// is at 2000.
		Assert.Equal(new Vector3(1000, 1000, 1000), root.position);
		Assert.Equal(new Vector3(2000, 0, 0), c.transform.localPosition);
		var light = root.Find("light").GetComponent<Light>();
		Assert.False(light.gameObject.activeSelf);
		Assert.Equal(LightType.Directional, light.type);

		// After a frame, destroying b frees the slot at 1000. The next CreateRoom repacks c into
		// it and gives d the slot at 2000.
		Object.Destroy(b.gameObject);
		Host.Step();
		var d = CustomRoom.CreateRoom<GuiSceneBaseRoom>("d");
		Assert.Equal(new Vector3(1000, 0, 0), c.transform.localPosition);
		Assert.Equal(new Vector3(2000, 0, 0), d.transform.localPosition);
	}

	[Fact]
	public void RenderTextureFollowsTheImageSize()
	{
		Host.Reset();
		var room = CustomRoom.CreateRoom<TestRoom>("room");
		var cam = new GameObject("cam").AddComponent<Camera>();
		room.Init(cam, 1);
		var config = cam.GetComponent<RoomConfig>();
		// InitCamera gives the camera a RoomConfig whose ambient light starts out white.
		Assert.Equal(Color.white, config.settings.ambientLight);
		var img = Image(803, 451);
		room.SetImage(img);
		Host.Step();
		var rt = (RenderTexture)img.texture;
		// An 803 × 451 image gets a 600 × 336 texture, which the camera renders into.
		Assert.Equal((600, 336), (rt.width, rt.height));
		Assert.Same(rt, cam.targetTexture);
		Assert.True(cam.enabled && rt.IsCreated());
		// A second frame at the same size keeps the same texture.
		Host.Step();
		Assert.Same(rt, img.texture);

		// under 4 pixels high: no rendering, the texture is kept for later
		img.rectTransform.sizeDelta = new Vector2(2000, 3);
		Host.Step();
		Assert.False(cam.enabled || rt.IsCreated());
		Assert.Same(rt, img.texture);

		// Growing the image to 2000 × 1000 makes a new 960 × 540 texture. The old one is
		// destroyed, which Unity's overloaded == reports as null.
		img.rectTransform.sizeDelta = new Vector2(2000, 1000);
		Host.Step();
		var rt2 = (RenderTexture)img.texture;
		Assert.Equal((960, 540), (rt2.width, rt2.height));
		Assert.True(rt == null);

		// With the flag set, the width of 600 comes out as the power of two 512, while 256 already
		// is one.
		var pow2 = GuiBaseRoom.Create("t", 600, 256, true, 1, true);
		Assert.Equal((512, 256), (pow2.width, pow2.height));
	}

	[Fact]
	public void HitTestsGoThroughTheImageAndTheRoomCamera()
	{
		Host.Reset();
		var room = CustomRoom.CreateRoom<TestRoom>("room");
		var cam = new GameObject("cam").AddComponent<Camera>();
		room.Init(cam, 1);
		var box = new GameObject("box");
		box.AddComponent<BoxCollider>().size = Vector3.one;
		box.transform.position = new Vector3(0, 0, 5);
		var img = Image(1280, 720);
		room.SetImage(img);
		Host.Step();

		var center = new Vector2(640, 360);
		// The box at z 5 in front of the camera is hit through the image centre. It is not hit
		// near the corner at 10,10, nor with a layer mask of 0.
		Assert.Same(box, room.HitTest(new PointerEventData { position = center }, 1));
		Assert.Null(room.HitTest(new PointerEventData { position = new Vector2(10, 10) }, 1));
		Assert.Null(room.HitTest(center, 0));
		// Projecting the box back lands on the image centre, 640,360.
		Assert.Equal(center, room.WorldToImageLocalPos(box.transform.position));
		// 5,5 is the middle of the 10 × 10 source rect. The middle of the target rect, starting at
		// 100,0 and sized 200 × 100, is 200,50.
		Assert.Equal(new Vector2(200, 50), GuiBaseRoom.ConvertPos(new Vector2(5, 5), new Rect(0, 0, 10, 10), new Rect(100, 0, 200, 100)));

		var go = new GameObject("go");
		room.View(go, new Vector3(0.5f, 0.5f, 0), 8, 1);
		// The viewport centre at distance 8 lies straight ahead at z 8, and offset_y 1 raises it
		// to y 1.
		Assert.Equal(new Vector3(0, 1, 8), go.transform.position);
	}

	[Fact]
	public void SceneRoomTakesTheSceneAndItsCamera()
	{
		Host.Reset();
		var room = CustomRoom.CreateRoom<GuiSceneBaseRoom>("scene room");
		int loaded = 0;
		room.OnRoomLoadEvent += () => loaded++;
		room.IsSceneCamera = true;
		var scene = new GameObject("scene");
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.transform.SetParent(scene.transform, false);
		new GameObject("prop").transform.SetParent(scene.transform, false);
		scene.SetActive(false);
		// InitScene activates the inactive scene, enables its camera and raises OnRoomLoadEvent
		// once.
		room.InitScene(scene);
		Assert.Equal(1, loaded);
		Assert.True(scene.activeInHierarchy && cam.enabled);
		Assert.Same(cam, room.GetSceneCamera());
		Assert.Equal("prop", room.FindObject("prop").name);
		Assert.Null(room.FindObject("none"));
		Assert.False(room.IsLoading);
		room.IsSceneCamera = false;
		// Once the room has its scene camera, setting IsSceneCamera to false does not clear it.
		Assert.True(room.IsSceneCamera);

		room.Destroy();
		Host.Step();
		// Destroying the room also destroys the scene object, which reads as null after a frame.
		Assert.True(room == null && scene == null);
	}

	[Fact]
	public void CameraEffectSetsUpOnceAndFadesDof()
	{
		Host.Reset();
		// A null asset builds no effect camera. Applying the same asset twice still leaves a
		// single camera.
		CameraEffect.ApplyEffect(null);
		Assert.Null(GameObject.Find("Effect Camera"));
		CameraEffect.ApplyEffect(Resources.Load("camera_effect"));
		CameraEffect.ApplyEffect(Resources.Load("camera_effect"));
		var cam = Assert.Single(Object.FindObjectsOfType<Camera>());
		Assert.Equal((90f, 0.3f, 100f), (cam.depth, cam.nearClipPlane, cam.farClipPlane));
		Assert.Equal(new Vector3(0, 1, -10), cam.transform.position);
		Assert.Equal(2, cam.GetComponent<BloomAndLensFlares>().bloomBlurIterations);
		Assert.Null(cam.GetComponent<BloomOptimized>());
		var dof = cam.GetComponent<DepthOfFieldScatter>();
		Assert.False(dof.enabled);
		Assert.True(dof.nearBlur);

		// Twenty frames of 0.05 s cover the 0.5 s fade-out, which enables the effect and brings
		// the aperture to 0. Fading in brings it back to 12.
		CameraEffect.FadeOut(0.5f);
		Assert.True(dof.enabled);
		Host.Steps(20, 0.05f);
		Assert.Equal(0f, dof.aperture);
		CameraEffect.FadeIn(0.5f);
		Host.Steps(20, 0.05f);
		Assert.Equal(12f, dof.aperture);
	}

	[Fact]
	public void EffectHelpersRunOnTheEngineMessages()
	{
		Host.Reset();
		var cam = new GameObject("cam").AddComponent<Camera>();
		BloomCS.AddBloom(cam, 1, 0.5f, 2);
		// The second AddBloom reuses the single component and overwrites its intensity, threshold
		// and spread.
		BloomCS.AddBloom(cam, 2, 0.3f, 3);
		var bloom = Assert.Single(cam.GetComponents<BloomAndLensFlares>());
		Assert.Equal((2f, 0.3f, 3f), (bloom.bloomIntensity, bloom.bloomThreshhold, bloom.sepBlurSpread));
		var blur = cam.gameObject.AddComponent<Blur>();
		// Enable(false) turns off the Blur on the same object.
		cam.gameObject.AddComponent<BlurCS>().Enable(false);
		Assert.False(blur.enabled);

		var adjust = cam.gameObject.AddComponent<RoomCameraAdjustBehaviour>();
		adjust.angle_y = 90;
		adjust.distance = 10;
		var t = new GameObject("t").transform;
		// At angle_y 90 and distance 10, the target is placed at x −10.
		adjust.Adjust(t);
		Assert.Equal(-10f, t.position.x, 4);

		var go = new GameObject("anim");
		go.SetActive(false);
		var delay = go.AddComponent<DealyAnimtion>();
		delay.anim = go.AddComponent<Animation>();
		delay.dealy_time = 0.5f;
		var fix = go.AddComponent<FixAnimationProperties>();
		var receiver = go.AddComponent<Receiver>();
		go.SetActive(true);
		Assert.False(delay.anim.enabled);
		// The animation waits 0.5 s. Five frames of 0.05 s reach only 0.25 s, and ten more reach
		// 0.75 s.
		Host.Steps(5, 0.05f);
		Assert.False(delay.anim.enabled);
		Host.Steps(10, 0.05f);
		Assert.True(delay.anim.enabled);
		Assert.True(fix.enabled);
		// One message arrived per frame over the 15 frames.
		Assert.Equal(15, receiver.count);

		// A FixAnimationProperties with no Animation beside it turns itself off after one frame.
		var lone = new GameObject("lone").AddComponent<FixAnimationProperties>();
		Host.Step();
		Assert.False(lone.enabled);
	}
}
