// Stand-in for Unity's Standard Assets image effects: plain holders of the settings set on them;
// leaves out the shaders and every rendering pass (nothing is drawn).
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
    public TweakMode34 tweakMode;
    public BloomScreenBlendMode screenBlendMode;
    public HDRBloomMode hdr;
    public float sepBlurSpread;
    public float bloomIntensity;
    public float bloomThreshhold;
    public int bloomBlurIterations;
    public float lensflareIntensity;
}

public enum BloomScreenBlendMode
{
    Screen = 0,
}

/// <summary>
/// This enum declares no values, unlike the Standard Assets enum with Basic and Complex. Likewise,
/// HDRBloomMode lacks Auto, On and Off, BloomScreenBlendMode lacks Add, and the BlurType and
/// ColorCorrectionMode enums below are empty too.
/// </summary>
public enum TweakMode34
{
}

public enum HDRBloomMode
{
}

public class Blur : MonoBehaviour
{
}

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfFieldScatter : MonoBehaviour
    {
        public bool visualizeFocus;
        public float focalLength;
        public float focalSize;
        public float aperture;
        public float maxBlurSize;
        public bool highResolution;
        public bool nearBlur;
        public float foregroundOverlap;
    }

    public class BloomOptimized : MonoBehaviour
    {
        public float threshold;
        public float intensity;
        public float blurSize;
        public int blurIterations;
        public BloomOptimized.BlurType blurType;
        public Shader fastBloomShader;
        public enum BlurType
        {
        }
    }

    public class ColorCorrectionCurves : MonoBehaviour
    {
        public AnimationCurve redChannel;
        public AnimationCurve greenChannel;
        public AnimationCurve blueChannel;
        public bool useDepthCorrection;
        public AnimationCurve zCurve;
        public AnimationCurve depthRedChannel;
        public AnimationCurve depthGreenChannel;
        public AnimationCurve depthBlueChannel;
        public bool updateTextures;
        public Color selectiveFromColor;
        public Color selectiveToColor;
        public ColorCorrectionCurves.ColorCorrectionMode mode;
        public float saturation;
        public Shader simpleColorCorrectionCurvesShader;
        public Shader colorCorrectionCurvesShader;
        public Shader colorCorrectionSelectiveShader;
        public enum ColorCorrectionMode
        {
        }
    }

}
