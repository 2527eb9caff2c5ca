using UnityEngine;

#pragma warning disable 0219

/// <summary>
/// 使用后处理的形式添加 Bloom 效果
///
/// 问题：Bloom 滤镜会让 UGUI 顶点色渲染异常，目前的解决方法是 Canvas 不设置 Sorting Layer，即 Override Sorting 保持 false。因为只有 UI 在 Overlay 的时候才需要用到 Bloom，该方法勉强可用。
/// </summary>
public class BloomCS
{
	public static void AddBloom(Camera cam, float intensity, float threshhold, float spread)
	{
		// Repeated calls reuse the same component and overwrite its settings.
		var o = cam.gameObject.GetOrCreateComponent<BloomAndLensFlares>();
		o.screenBlendMode = BloomScreenBlendMode.Screen;

		o.bloomIntensity = intensity;
		o.bloomThreshhold = threshhold;
		o.sepBlurSpread = spread;
	}
}
