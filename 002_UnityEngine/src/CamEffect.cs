// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = UnityEngine.Object;

public class CamEffect
{
    public CamEffect.BloomConfig bloom;
    public CamEffect.DofConfig dof;
    public CamEffect.BloomOptimizedConfig bloomOptimizedEffect;
    public CamEffect.ColorCorrectCurveConfig colorCorrectCurveEffect;
    public Vector3 position;
    public Quaternion rotation;
    public float near;
    public float far;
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
    public class BloomOptimizedConfig
    {
        public float threshold;
        public float intensity;
        public float blurSize;
        public int blurIterations;
        public BloomOptimized.BlurType blurType;
        public string fastBloomShader;
    }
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

