/*
 * Checks the vertices and the material that the custom graphics and their modifiers produce, and
 * the cross-fade and config behaviour of the pet cards. Make builds a sized object pivoted at its
 * bottom-left, so vertex positions equal local coordinates. Host.Step runs the frame that rebuilds
 * meshes, and Verts copies only the used part of a graphic's vertex buffer. PetCardRender.config
 * is static and is put back to null after use.
 */
namespace Tests;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

// Mesh effects, material modifiers and pet cards, the edit-mode canvas.
public class GraphicTests
{
	// three quads side by side, 10 wide each, as a line of glyphs would be
	class Strip : Graphic
	{
		/// <summary>
		/// Each quad gets the full UV range, giving 12 vertices spread over x 0..30.
		/// </summary>
		protected override void OnFillVBO(VertexBuff vbo)
		{
			for (int i = 0; i < 3; ++i)
				AddQuad(vbo, new Rect(i * 10, 0, 10, 10), new Rect(0, 0, 1, 1));
		}
	}

	/// <summary>
	/// Lets a test choose whether ClearResource really releases the texture.
	/// </summary>
	class Saver : IResourceSaver
	{
		public bool IsDoClear { get; set; }
	}

	static T Make<T>(float w = 100, float h = 50) where T : Component
	{
		var go = new GameObject(typeof(T).Name, typeof(RectTransform));
		var rt = (RectTransform)go.transform;
		rt.pivot = Vector2.zero;
		rt.sizeDelta = new Vector2(w, h);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The buffer can be longer than Count, so only the first Count vertices are taken.
	/// </summary>
	static UIVertex[] Verts(Graphic g) => g.vertices.Buff.Take(g.vertices.Count).ToArray();

	[Fact]
	public void MeshEffectsRunByOrderOnTheImageQuad()
	{
		Host.Reset();
		var img = Make<RawImage>();
		var glow = img.gameObject.AddComponent<Glow>();
		var grad = img.gameObject.AddComponent<Gradient>();
		grad.StartColor = Color.red;
		img.gameObject.AddComponent<ClipSlider>().SetValues(0.25f, 0.5f);
		Host.Step();

		// four glow passes, then the clipped and coloured quad on top
		var v = Verts(img);
		// Four glow copies plus the quad: 5 x 4 = 20 vertices. Each copy is the final clipped,
		// coloured quad shifted by one corner of effectDistance and painted in effectColor.
		Assert.Equal(20, v.Length);
		var quad = v.Skip(16).ToArray();
		// Clipping 0.25..0.5 of a width of 100 gives x 25..50, with the UVs cut the same way; the
		// gradient puts red on the first two vertices and grey on the others.
		Assert.Equal(new[] { 25f, 25f, 50f, 50f }, quad.Select(p => p.position.x));
		Assert.Equal(new[] { 0.25f, 0.25f, 0.5f, 0.5f }, quad.Select(p => p.uv0.x));
		Assert.Equal(new Color32[] { Color.red, Color.red, Color.gray, Color.gray }, quad.Select(p => p.color));
		var d = glow.effectDistance;
		var offsets = new Vector3[] { new Vector2(d.x, d.y), new Vector2(d.x, -d.y), new Vector2(-d.x, d.y), new Vector2(-d.x, -d.y) };
		for (int i = 0; i < 16; ++i)
		{
			Assert.Equal(quad[i % 4].position + offsets[i / 4], v[i].position);
			Assert.Equal((Color32)glow.effectColor, v[i].color);
		}
	}

	[Fact]
	public void ClipSliderCutsPartQuadsAndClearsHiddenOnes()
	{
		Host.Reset();
		var strip = Make<Strip>();
		var clip = strip.gameObject.AddComponent<ClipSlider>();
		// Keeping 0.5..1 of the 0..30 strip leaves x 15..30. The first quad lies wholly outside
		// and is zeroed but kept. The second is cut to 15..20 with UVs 0.5..1, and the third is
		// untouched.
		clip.SetValues(0.5f, 1f);
		Host.Step();
		var v = Verts(strip);
		Assert.Equal(12, v.Length);
		Assert.All(v.Take(4), p => Assert.Equal(default(UIVertex), p));
		Assert.Equal(new[] { 15f, 15f, 20f, 20f }, v.Skip(4).Take(4).Select(p => p.position.x));
		Assert.Equal(new[] { 0.5f, 0.5f, 1f, 1f }, v.Skip(4).Take(4).Select(p => p.uv0.x));
		Assert.Equal(new[] { 20f, 20f, 30f, 30f }, v.Skip(8).Select(p => p.position.x));

		// At 0 nothing is kept and the count drops to zero rather than leaving zeroed quads.
		clip.Value = 0;
		Host.Step();
		Assert.Equal(0, strip.vertices.Count);
	}

	[Fact]
	public void RichGradientRecoloursQuadsOfItsStyleColours()
	{
		Host.Reset();
		var img = Make<RawImage>();
		// The image colour equals the green1 style colour, so the green1 entry recolours the quad
		// from white to red: green goes 255 to 0.
		img.color = TextStyleUtils.GetColor(TextStyleId.green1);
		var rich = img.gameObject.AddComponent<RichGradient>();
		rich.color_list = new[]
		{
			new RichGradient.ColorInfo { ColorId = TextStyleId.red1, StartColor = Color.black, EndColor = Color.black },
			new RichGradient.ColorInfo { ColorId = TextStyleId.green1, StartColor = Color.white, EndColor = Color.red },
		};
		Host.Step();
		Assert.Equal(new byte[] { 255, 255, 0, 0 }, Verts(img).Select(p => p.color.g));

		// A colour that matches no entry leaves every vertex at the image colour.
		img.color = Color.gray;
		Host.Step();
		Assert.All(Verts(img), p => Assert.Equal((Color32)Color.gray, p.color));
	}

	[Fact]
	public void FadeRawImageFadesTowardsItsBorder()
	{
		Host.Reset();
		var img = Make<FadeRawImage>();
		// Without a texture no vertices are made.
		Host.Step();
		Assert.Equal(0, img.vertices.Count);

		img.texture = new Texture2D(8, 8);
		Host.Step();
		var v = Verts(img);
		// Four border strips and a centre quad make 20 vertices. The centre spans (10,5) to
		// (90,45) in the 100x50 rect, a border of a tenth on each side.
		Assert.Equal(20, v.Length);
		// each border strip: two outer corners clear, two inner opaque; the centre opaque
		Assert.Equal(new byte[] { 0, 0, 255, 255 }, v.Take(4).Select(p => p.color.a));
		Assert.All(v.Skip(16), p => Assert.Equal(255, p.color.a));
		Assert.Equal(new Vector3(10, 5, 0), v[16].position);
		Assert.Equal(new Vector3(90, 45, 0), v[18].position);
	}

	[Fact]
	public void MaterialModifiersDecideTheRenderedMaterial()
	{
		Host.Reset();
		var img = Make<RawImage>();
		var text = Make<Text>();
		text.transform.SetParent(img.transform, false);
		Host.Step();
		var normal = img.materialForRendering;

		// On the root this switches to the shared gray material; the asserts find no Gray
		// component added to the child Text.
		img.gameObject.SetGrayAll(true);
		Host.Step();
		Assert.Same(GraphicAssets.grayGraphicMaterial, img.materialForRendering);
		Assert.Null(text.GetComponent<Gray>());

		img.SetGray(false);
		Host.Step();
		Assert.Same(normal, img.materialForRendering);

		// CullBack alone keeps the normal material. DoubleSide switches to the double-sided one,
		// and disabling it restores the normal one.
		img.gameObject.AddComponent<CullBack>();
		Host.Step();
		Assert.Same(normal, img.materialForRendering);
		var ds = img.gameObject.AddComponent<DoubleSide>();
		Host.Step();
		Assert.Same(GraphicAssets.doubleGraphicMaterial, img.materialForRendering);
		ds.enabled = false;
		Host.Step();
		Assert.Same(normal, img.materialForRendering);
	}

	[Fact]
	public void SwitchRawImageCrossFadesToTheNewTexture()
	{
		Host.Reset();
		var img = Make<RawImage>();
		var a = new Texture2D(4, 4);
		var b = new Texture2D(4, 4);
		img.texture = a;
		var sw = img.gameObject.AddComponent<SwitchRawImage>();
		// With game time, the 0.05 s frames of Host.Steps drive the fade.
		sw.UseRealtime = false;
		sw.SwitchTexture<RawImage>(b);
		// The switch puts the old texture on a created child "childimage" while the image itself
		// takes the new one.
		var child = img.transform.Find("childimage").GetComponent<RawImage>();
		Assert.Same(b, img.texture);
		Assert.Same(a, child.texture);
		Host.Steps(5, 0.05f);
		// After 5 frames (0.25 s) the new image is at 0.25 alpha and the old child at 0.75, a
		// linear fade over one second.
		Assert.Equal(0.25f, img.canvasRenderer.GetAlpha(), 2);
		Assert.Equal(0.75f, child.canvasRenderer.GetAlpha(), 2);
		Host.Steps(20, 0.05f);
		Assert.False(sw.enabled);
		Assert.False(child.gameObject.activeSelf);

		var idle = Make<RawImage>().gameObject.AddComponent<SwitchRawImage>(); // no switch yet: waits
		Host.Step();
		Assert.False(idle.enabled);
	}

	[Fact]
	public void PetCardsShowTheTextureAndCrossFade()
	{
		Host.Reset();
		// A null config makes cards size their content from the texture itself.
		PetCardRender.config = null;
		var sw = Make<PetCardSwitcher>(200, 100);
		var tex = new Texture2D(400, 200) { name = "pet012" };
		sw.SetTexture(tex);
		Host.Steps(30, 0.05f);
		// The switcher holds two cards; the one still holding a texture after the fade is the
		// front.
		var front = new[] { "card 0", "card 1" }.Select(n => sw.transform.Find(n).GetComponent<PetCardRender>()).Single(c => c.texture != null);
		Assert.Same(tex, sw.texutre);
		// no config: content at the texture's size, centred; the card shows half of it
		Assert.Equal(new Vector2(400, 200), ((RectTransform)front.transform.Find("content")).sizeDelta);
		// A 400x200 content behind a 200x100 card shows its centre half: UVs from 0.25 with size
		// 0.5.
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), front.uvRect);
		Assert.Equal(1f, front.canvasRenderer.GetAlpha());

		// The new texture goes to the other card; the old front is cleared and faded to zero.
		sw.SetTexture(new Texture2D(200, 100) { name = "pet3" });
		Host.Steps(30, 0.05f);
		Assert.Null(front.texture);
		Assert.Equal(0f, front.canvasRenderer.GetAlpha());
	}

	[Fact]
	public void PetCardConfigKeysByPetAndTypeElseTextureSize()
	{
		Host.Reset();
		var card = Make<PetCardRender>(200, 100);
		var content = (RectTransform)card.transform.Find("content");
		// "Pet012" is matched to the key "12.1", whose six values give the size, the pivot and the
		// anchored position, as the asserts read them.
		PetCardRender.config = new Dictionary<string, string> { { "12.1", "800,400,0,1,10,20" } };
		card.texture = new Texture2D(400, 200) { name = "Pet012" };
		Assert.Equal(new Vector2(800, 400), content.sizeDelta);
		Assert.Equal(new Vector2(0, 1), content.pivot);
		Assert.Equal(new Vector2(10, 20), content.anchoredPosition);

		// Pet 13 has no entry, so the size comes from the texture and the pivot is centred.
		card.texture = new Texture2D(300, 150) { name = "pet13" };
		Assert.Equal(new Vector2(300, 150), content.sizeDelta);
		Assert.Equal(new Vector2(0.5f, 0.5f), content.pivot);
		PetCardRender.config = null;

		// A null texture gives 0. A name that does not parse ("pet12b") also gives 0 and logs the
		// name.
		Assert.Equal(0, PetCardRender.GetPetId(null));
		Assert.Equal(0, PetCardRender.GetPetId(new Texture2D(1, 1) { name = "pet12b" }));
		Assert.Contains(Host.Logs, l => l.Contains("pet12b"));

		// Properties are saved by field name. After reloading with m_PlayAnim false and
		// re-enabling, the card is never raycast.
		var props = new Dictionary<string, object>();
		((IPropertiesOwner)card).SaveProperties(props);
		Assert.Equal(true, props["m_PlayAnim"]);
		props["m_PlayAnim"] = false;
		((IPropertiesOwner)card).LoadProperties(props);
		card.enabled = false;
		card.enabled = true;
		Assert.Equal(RaycastType.Never, card.raycastType);

		// The texture is released only when the saver's IsDoClear is true.
		card.ClearResource(new Saver { IsDoClear = false });
		Assert.NotNull(card.texture);
		card.ClearResource(new Saver { IsDoClear = true });
		Assert.Null(card.texture);
	}

	[Fact]
	public void EditModeRootCanvasLogsInPlayModeAndNamesLanguagePaths()
	{
		Host.Reset();
		// Adding the component outside edit mode logs an error naming the object.
		new GameObject("root").AddComponent<EditModeRootCanvas>();
		Assert.Contains(Host.Logs, l => l.Contains("EditModeRootCanvas must run in edit-mode! go:root"));
		// The helper is private and static, so it is reached by reflection. For English, "--len"
		// is inserted before the extension; the cn id leaves the path unchanged.
		var name = typeof(EditModeRootCanvas).GetMethod("GetLangPathName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		Assert.Equal("a/base_ui--len.txt", name.Invoke(null, new object[] { "a/base_ui.txt", EditModeRootCanvas.LangId.en }));
		Assert.Equal("a/base_ui.txt", name.Invoke(null, new object[] { "a/base_ui.txt", EditModeRootCanvas.LangId.cn }));
	}
}
