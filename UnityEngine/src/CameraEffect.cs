/*
 * Builds one extra camera carrying image effects from a JSON text asset, then animates its
 * depth-of-field aperture. The public ApplyEffect parses the asset and creates the camera; the
 * private overload adds each effect whose section is present and places the camera. All state is
 * static, so the fade and enable calls act on that one camera and do nothing for depth of field
 * until it has been applied.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraEffect
{
    private static Camera _camera;
    /// <summary>
    /// Becomes true only after a successful parse, so a failed call leaves later calls free to
    /// retry.
    /// </summary>
    private static bool isInited = false;

    #region camera-effect
    private static BloomAndLensFlares be;
    private static DepthOfFieldScatter scatter;
    private static UnityStandardAssets.ImageEffects.BloomOptimized bloomOptimized;
    private static ColorCorrectionCurves colorCorrectionCurves;
    /// <summary>
    /// The aperture from the config, used as the target of FadeIn.
    /// </summary>
    private static float apertureCached;
    #endregion

    private static void CreateCamera()
    {
        var go = new GameObject("Effect Camera");
        _camera = go.AddComponent<Camera>();

        // A culling mask of 0 renders no layers, and clearing only depth keeps the colour already
        // drawn, so the camera exists just to run its image effects over the picture.
        _camera.cullingMask = 0;
        _camera.clearFlags = CameraClearFlags.Depth;

        // Depth 90 draws it after cameras with lower depth, so the effects see their output.
        _camera.depth = 90f;
        _camera.orthographic = false;
    }

    public static void ApplyEffect(UnityEngine.Object config)
    {
        if (isInited) return;
        // Any other object type, or a null config, leaves the effects unapplied.
        TextAsset txt = config as TextAsset;
        if(txt != null)
        {
            var camera_effects = JsonUtility.FromJson<CamEffect>(txt.text);
            if (camera_effects != null)
            {
                CreateCamera();
                ApplyEffect(camera_effects);
                isInited = true;
            }
        }
    }

    private static void ApplyEffect(CamEffect camEffect)
    {
        if (isInited) return;

        var bloom_effect = camEffect.bloom;
        // Each effect is added only when its section is non-null, so a config may enable any
        // subset.
        if (bloom_effect != null)
        {
            be = _camera.gameObject.AddComponent<BloomAndLensFlares>();
            be.screenBlendMode = bloom_effect.screenBlendMode;
            be.tweakMode = bloom_effect.tweakMode;
            be.hdr = bloom_effect.hdr;
            be.bloomIntensity = bloom_effect.bloomIntensity;
            be.bloomThreshhold = bloom_effect.bloomThreshhold;
            be.sepBlurSpread = bloom_effect.sepBlurSpread;
            be.bloomBlurIterations = bloom_effect.bloomBlurIterations;
        }

        var dof_effect = camEffect.dof;
        if (dof_effect != null)
        {
            scatter = _camera.gameObject.AddComponent<DepthOfFieldScatter>();
            scatter.visualizeFocus = dof_effect.visualizeFocus;
            scatter.focalLength = dof_effect.focalLength;
            scatter.focalSize = dof_effect.focalSize;
            scatter.aperture = dof_effect.aperture;
            scatter.maxBlurSize = dof_effect.maxBlurSize;
            scatter.highResolution = dof_effect.highResolution;
            scatter.nearBlur = dof_effect.nearBlur;
            scatter.foregroundOverlap = dof_effect.foregroundOverlap;
            // Depth of field starts disabled; EnableDof or a fade switches it on.
            scatter.enabled = false;
            apertureCached = scatter.aperture;
        }

        var bloom_opt_effect = camEffect.bloomOptimizedEffect;
        if(bloom_opt_effect != null)
        {
            bloomOptimized = _camera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
            bloomOptimized.threshold = bloom_opt_effect.threshold;
            bloomOptimized.intensity = bloom_opt_effect.intensity;
            bloomOptimized.blurSize = bloom_opt_effect.blurSize;
            bloomOptimized.blurIterations = bloom_opt_effect.blurIterations;
            bloomOptimized.blurType = bloom_opt_effect.blurType;
            // Shaders are found by name; a name that matches no shader gives null.
            bloomOptimized.fastBloomShader = Shader.Find(bloom_opt_effect.fastBloomShader);
        }

        var cc_effect = camEffect.colorCorrectCurveEffect;
        if(cc_effect != null)
        {
            colorCorrectionCurves = _camera.gameObject.AddComponent<ColorCorrectionCurves>();
            colorCorrectionCurves.redChannel = cc_effect.redChannel;
            colorCorrectionCurves.greenChannel = cc_effect.greenChannel;
            colorCorrectionCurves.blueChannel = cc_effect.blueChannel;

            colorCorrectionCurves.zCurve = cc_effect.zCurve;
            colorCorrectionCurves.depthRedChannel = cc_effect.depthRedChannel;
            colorCorrectionCurves.depthGreenChannel = cc_effect.depthGreenChannel;
            colorCorrectionCurves.depthBlueChannel = cc_effect.depthBlueChannel;

            colorCorrectionCurves.saturation = cc_effect.saturation;
            colorCorrectionCurves.useDepthCorrection = cc_effect.useDepthCorrection;
            colorCorrectionCurves.updateTextures = cc_effect.updateTextures;

            colorCorrectionCurves.mode = cc_effect.mode;

            colorCorrectionCurves.colorCorrectionCurvesShader = Shader.Find(cc_effect.colorCorrectShader);
            colorCorrectionCurves.simpleColorCorrectionCurvesShader = Shader.Find(cc_effect.simpleCorrectShader);
            colorCorrectionCurves.colorCorrectionSelectiveShader = Shader.Find(cc_effect.selectiveShader);
            colorCorrectionCurves.selectiveFromColor = cc_effect.fromColor;
            colorCorrectionCurves.selectiveToColor = cc_effect.toColor;

        }

        _camera.orthographic = false;
        _camera.transform.position = camEffect.position;
        _camera.transform.localRotation = camEffect.rotation;

        _camera.nearClipPlane = camEffect.near;
        _camera.farClipPlane = camEffect.far;
    }

    public static void EnableDof(bool enable)
    {
        if (scatter)
        {
            scatter.enabled = enable;
        }
    }

    public static void FadeIn(float duration)
    {
        // Fades from a closed aperture up to the configured one.
        Fade(0f, apertureCached, duration);
    }

    public static void FadeOut(float duration)
    {
        if (scatter == null) return;
        // Starts at the current aperture, so it continues from wherever an earlier fade reached.
        Fade(scatter.aperture, 0f, duration);
    }

    public static void Fade(float from, float to, float duration)
    {
        if (scatter == null) return;
        // Enabling first makes the blur visible during a fade-in from 0.
        EnableDof(true);
        task.Start(DoFade(from, to, duration));
    }

    private static IEnumerator DoFade(float from, float to, float duration)
    {
        var time_start = Time.time;
        do
        {
            var time_pass = Time.time - time_start;
            // Example: with duration 2 and 0.5 s elapsed, rate is 0.25, so fading from 0 to 4 sets
            // aperture 1.
            var rate = Mathf.Clamp01(time_pass / duration);
            scatter.aperture = Mathf.Lerp(from, to, rate);
            // Breaking only after the assignment makes the last frame set exactly the target
            // value.
            if (rate >= 1f)
            {
                break;
            }
            yield return null;
        } while (scatter != null);
    }

    static Task task = new Task(true);
}
