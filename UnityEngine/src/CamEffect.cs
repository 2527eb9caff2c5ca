/*
 * Plain serializable data with no behaviour. Each nested class carries the settings of one image
 * effect, using that effect's field names and enum types. Shaders come as strings, and the
 * selective colours are named fromColor and toColor, so any code that copies them onto the effects
 * has to map those fields by hand. position, rotation, near and far belong to the camera itself.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The effect camera's settings as CameraEffect reads them from a JSON text asset. A section left
/// out of the JSON stays null and its effect is not added.
/// </summary>
[Serializable]
public class CamEffect
{
    public CamEffect.BloomConfig bloom;
    public CamEffect.DofConfig dof;
    public CamEffect.BloomOptimizedConfig bloomOptimizedEffect;
    public CamEffect.ColorCorrectCurveConfig colorCorrectCurveEffect;
    /// <summary>
    /// A value left out of the JSON keeps its default: a zero vector, an all-zero quaternion (not
    /// identity), and 0 for near and far.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation;
    public float near;
    public float far;

    [Serializable]
    public class BloomConfig
    {
        public BloomScreenBlendMode screenBlendMode;
        public TweakMode34 tweakMode;
        public HDRBloomMode hdr;
        public float bloomIntensity;
        public float bloomThreshhold;
        public float sepBlurSpread;
        public int bloomBlurIterations;
    }

    [Serializable]
    public class DofConfig
    {
        public bool visualizeFocus;
        public bool highResolution;
        public bool nearBlur;
        public float focalLength;
        public float focalSize;
        public float aperture;
        public float maxBlurSize;
        public float foregroundOverlap;
    }

    [Serializable]
    public class BloomOptimizedConfig
    {
        public float threshold;
        public float intensity;
        public float blurSize;
        public int blurIterations;
        public BloomOptimized.BlurType blurType;
        /// <summary>
        /// A string here, where BloomOptimized.fastBloomShader is a Shader.
        /// </summary>
        public string fastBloomShader;
    }

    [Serializable]
    public class ColorCorrectCurveConfig
    {
        public AnimationCurve redChannel;
        public AnimationCurve greenChannel;
        public AnimationCurve blueChannel;
        public AnimationCurve zCurve;
        public AnimationCurve depthRedChannel;
        public AnimationCurve depthGreenChannel;
        public AnimationCurve depthBlueChannel;
        public float saturation;
        public bool useDepthCorrection;
        public bool updateTextures;
        public ColorCorrectionCurves.ColorCorrectionMode mode;
        public string colorCorrectShader;
        public string simpleCorrectShader;
        public string selectiveShader;
        public Color fromColor;
        public Color toColor;
    }
}

