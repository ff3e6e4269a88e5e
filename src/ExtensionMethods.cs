using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;


  public static class ExtensionMethods
    {
        /// <summary>
        /// Extension method to get the component on a GameObject with the type T
        /// </summary>
        public static T GetRequiredComponent<T>(this GameObject obj) where T : class
    {
   
        T comp = obj.GetComponent<T>();

        // Logs with obj as context, so clicking the message selects the object. Null is still
        // returned.
        if (comp == null)
        {
            Debug.LogError("Expected to find component of type "
                + typeof(T) + " but found none", obj);
        }

        return comp;
    }

    public static void FadeOut(this AudioSource a, float duration)
    {
        // Needs a MonoBehaviour on the AudioSource's GameObject to host the coroutine. Without
        // one, this throws.
        a.GetComponent<MonoBehaviour>().StartCoroutine(FadeOutCore(a, duration));
    }

    static IEnumerator FadeOutCore(AudioSource a, float duration)
    {
        float startVolume = a.volume;

        while (a.volume > 0)
        {
            // Volume falls linearly in real time by startVolume/duration per second, e.g. 0.8 over
            // 2 s drops 0.4 each second. A startVolume of zero skips the loop and stops at once.
            // Stop then restores the original volume for the next play.
            a.volume -= startVolume * Time.unscaledDeltaTime / duration;

            yield return new WaitForEndOfFrame();
        }
        a.Stop();
        a.volume = startVolume;
    }

    // kills the Y value of a vector3
    public static Vector3 OnlyXZ(this Vector3 v)
    {
        return new Vector3(v.x, 0.0f, v.z);
    }

    public static Vector3 OnlyXZHeight(this Vector3 v)
    {
        // Keeps X and Z and fixes the height at 1.5, 1.0 or 0.1 respectively.
        return new Vector3(v.x,1.5f, v.z);
    }

    public static Vector3 OnlyXZHeightOne(this Vector3 v)
    {
        return new Vector3(v.x, 1.0f, v.z);
    }

    public static Vector3 OnlyZ(this Vector3 v)
    {
        return new Vector3(0.0f, 0.0f, v.z);
    }

    public static Vector3 OnlyXZHeighSmall(this Vector3 v)
    {
        return new Vector3(v.x, 0.1f, v.z);
    }

    /// <summary>
    /// Depth-first: direct children (or a path) are checked first, then each child is searched in
    /// order. Returns the first match, or null.
    /// </summary>
    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        var result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindDeepChild(aName);
            if (result != null)
                return result;
        }
        return null;
    }

    /// <summary>
    //fast culling without extra dependencies
    /// </summary>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        // Tests world bounds against the camera frustum only. An object hidden behind geometry
        // still counts as visible.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }

    /// <summary>
    // Use viewportPos instead of screen space
    /// </summary>
    public static Vector2 WorldToCanvas(this Canvas canvas, Vector3 world_position, Camera camera = null)
    {
        if (camera == null)
        {
            camera = Camera.main;
        }

        Vector3 viewport_position = camera.WorldToViewportPoint(world_position);
        RectTransform canvas_rect = canvas.GetComponent<RectTransform>();

        // Maps viewport 0..1 to coordinates centred on the canvas, e.g. (0.75, 0.5) on an 800x600
        // canvas gives (200, 0). This relies on sizeDelta holding the canvas size.
        return new Vector2((viewport_position.x * canvas_rect.sizeDelta.x) - (canvas_rect.sizeDelta.x * 0.5f),
                           (viewport_position.y * canvas_rect.sizeDelta.y) - (canvas_rect.sizeDelta.y * 0.5f));
    }

    // Rotate around a pivot point
    /// <summary>
    /// Extension for rotating a transform around a pivot using a seperate Quaternion, 
    /// not just one that is enclosed in the Transform Class Itself
    /// </summary>
    public static Vector3 RotateAroundPivot(this Vector3 Point, Vector3 Pivot, Quaternion Angle) 
    {
        // Rotates the offset from Pivot and adds Pivot back. E.g. (1,0,0) about the origin by
        // Euler (0,90,0) gives (0,0,-1).
        return ((Angle) * (Point - Pivot) + Pivot);

    }

    /// <summary>
    /// Extension for rotating a transform around a pivot using a quaternion constructed by euler angles 
    /// not just one that is enclosed in the Transform Class Itself
    /// </summary>
    public static Vector3 RotateAroundPivot(this Vector3 Point, Vector3 Pivot, Vector3 Euler)
    {
        return RotateAroundPivot(Point, Pivot, Quaternion.Euler(Euler));
    }

    /// <summary>
    /// Extension for rotating a transform around a pivot using a seperate Quaternion, 
    /// not just one that is enclosed in the Transform Class Itself
    /// </summary>
    public static void RotateAroundPivot(this Transform Me, Vector3 Pivot, Quaternion Angle)
    {
        // Only position moves. The transform's own rotation stays unchanged.
        Me.position = RotateAroundPivot(Me.position, Pivot, Angle);
    }

    /// <summary>
    /// Extension for rotating a transform around a pivot using a quaternion constructed by euler angles 
    /// not just one that is enclosed in the Transform Class Itself
    /// </summary>
    public static void RotateAroundPivot(this Transform Me, Vector3 Pivot, Vector3 Euler)
    {
        Me.position = RotateAroundPivot(Me.position, Pivot, Quaternion.Euler(Euler));
    }
}
