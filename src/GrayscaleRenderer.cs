/*
 * Draws the Grayscale effect by getting a property sheet for a hidden shader, copying the blend
 * setting into its _Blend property, and blitting source to destination with a fullscreen triangle
 * using shader pass 0.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public sealed class GrayscaleRenderer : PostProcessEffectRenderer<Grayscale>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/Grayscale"));
        sheet.properties.SetFloat("_Blend", settings.blend);
        RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
    }
}
