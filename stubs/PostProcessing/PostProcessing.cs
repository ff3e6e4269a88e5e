// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): volumes, profiles, effect
// settings and parameters hold their values; a camera's PostProcessLayer calls, each frame, the renderer (named by the
// effect's [PostProcess] attribute) of every effect in the profile of each volume with weight above 0; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public enum PostProcessEvent { AfterStack = 2 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class PostProcessAttribute : Attribute
    {
        public readonly Type renderer;
        /// <summary>
        /// Only the renderer type is kept; eventType, menuItem and allowInSceneView are dropped
        /// here, while the real attribute stores them.
        /// </summary>
        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true) { this.renderer = renderer; }
    }

    /// <summary>
    /// There is no overrideState flag, so a value always counts as set; in the real stack only
    /// parameters whose override is switched on take part in volume blending.
    /// </summary>
    [Serializable]
    public class ParameterOverride<T>
    {
        public T value;
        public static implicit operator T(ParameterOverride<T> prop) => prop.value;
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }

    /// <summary>
    /// There is no enabled parameter here, so every effect in a profile is rendered; the real
    /// settings carry an enabled flag that the layer checks.
    /// </summary>
    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
    }

    public abstract class PostProcessEffectRenderer
    {
        internal abstract void SetSettings(PostProcessEffectSettings settings);
        public abstract void Render(PostProcessRenderContext context);
    }

    public abstract class PostProcessEffectRenderer<T> : PostProcessEffectRenderer where T : PostProcessEffectSettings
    {
        public T settings { get; set; }
        internal override void SetSettings(PostProcessEffectSettings s) => settings = (T)s;
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            var effect = CreateInstance<T>();
            settings.Add(effect);
            return effect;
        }
    }

    // On a camera: renders the effects of the volumes each frame (after LateUpdate, as the camera renders).
    public sealed class PostProcessLayer : MonoBehaviour
    {
        readonly Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer> _renderers = new Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer>();
        // Host API (not Unity): the context the effects rendered into.
        public readonly PostProcessRenderContext context = new PostProcessRenderContext();

        void LateUpdate()
        {
            // Each volume with weight above 0 renders its own effects in turn, with no blending;
            // the real layer filters volumes by its volume layer mask, blends overrides by weight,
            // distance and priority, and renders each effect type once.
            foreach (var volume in FindObjectsOfType<PostProcessVolume>())
            {
                if (volume.weight <= 0f || volume.sharedProfile == null) continue;
                foreach (var effect in volume.sharedProfile.settings)
                {
                    if (!_renderers.TryGetValue(effect, out var renderer))
                    {
                        var attribute = (PostProcessAttribute)Attribute.GetCustomAttribute(effect.GetType(), typeof(PostProcessAttribute));
                        _renderers[effect] = renderer = (PostProcessEffectRenderer)Activator.CreateInstance(attribute.renderer);
                        renderer.SetSettings(effect);
                    }
                    renderer.Render(context);
                }
            }
        }
    }

    public sealed class PostProcessRenderContext
    {
        public CommandBuffer command { get; set; }
        public RenderTargetIdentifier source { get; set; }
        public RenderTargetIdentifier destination { get; set; }
        public PropertySheetFactory propertySheets { get; set; } = new PropertySheetFactory();
    }

    public sealed class PropertySheet
    {
        internal PropertySheet() { properties = new MaterialPropertyBlock(); }
        public MaterialPropertyBlock properties { get; }
    }

    public sealed class PropertySheetFactory
    {
        readonly Dictionary<string, PropertySheet> _sheets = new Dictionary<string, PropertySheet>();

        public PropertySheet Get(Shader shader)
        {
            if (shader == null) throw new ArgumentException("Invalid shader (null)");
            if (!_sheets.TryGetValue(shader.name, out var sheet)) _sheets[shader.name] = sheet = new PropertySheet();
            return sheet;
        }
    }

    public static class RuntimeUtilities
    {
        /// <summary>
        /// Empty in this stub, so nothing reaches the command buffer; the real call records a
        /// fullscreen draw with the sheet's material and pass.
        /// </summary>
        public static void BlitFullscreenTriangle(CommandBuffer cmd, RenderTargetIdentifier source, RenderTargetIdentifier destination, PropertySheet propertySheet, int pass, bool clear = false) { }
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        [Range(0f, 1f)] public float weight = 1f;
        public PostProcessProfile sharedProfile;
    }
}
