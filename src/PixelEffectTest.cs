using UnityEngine;

#if UNITY_5_4_OR_NEWER
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/DORSARA/Pixelated Effect")]
public class PixelEffectTest : MonoBehaviour
{

    #region Exposed properties

    public Color _color;

    #region private
    Material material;
    #endregion

    #region public population
    [SerializeField]
    Texture2D distortioTexture2D;
    [SerializeField]
    Texture2D distortioDiffsueTexture2D;
    #endregion


    [Range(0f, 1920f)]
    public int ResolutionX = 320;
    [Range(0f, 1080f)]
    public int ResolutionY = 240;
    [Range(0f, 1f)]
    public float Blend = 1f;


    #endregion

    #region Private methods
    void Awake()
    {
        try
        {
            material = new Material(Shader.Find("PixelTEST"));
        }
        catch { }
    }
    void OnDestroy()
    {
        if (material != null)
            DestroyImmediate(material);
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
            Graphics.Blit(source, destination);
        else
        {
            material.SetColor("_Color0", _color);
            material.SetFloat("_Float0", ResolutionX);
            material.SetFloat("_Blend", Blend);
            material.SetFloat("_PixelX", ResolutionX);
            material.SetFloat("_PixelY", ResolutionY);


            material.SetTexture("_Distort", distortioTexture2D);
            material.SetTexture("_distortDiffuse", distortioDiffsueTexture2D);
            Graphics.Blit(source, destination, material);
        }
    }
    #endregion
}
#endif
