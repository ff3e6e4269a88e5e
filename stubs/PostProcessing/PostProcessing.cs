// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): volumes, effect settings and
// parameters hold their values; renderers can be created and called, and nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public enum PostProcessEvent { AfterStack = 2 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class PostProcessAttribute : Attribute
    {
        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true) { }
    }

    [Serializable]
    public class ParameterOverride<T>
    {
        public T value;
        public static implicit operator T(ParameterOverride<T> prop) => prop.value;
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }

    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
    }

    public abstract class PostProcessEffectRenderer
    {
        public abstract void Render(PostProcessRenderContext context);
    }

    public abstract class PostProcessEffectRenderer<T> : PostProcessEffectRenderer where T : PostProcessEffectSettings
    {
        public T settings { get; set; }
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
        public static void BlitFullscreenTriangle(CommandBuffer cmd, RenderTargetIdentifier source, RenderTargetIdentifier destination, PropertySheet propertySheet, int pass, bool clear = false) { }
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        [Range(0f, 1f)] public float weight = 1f;
    }
}
