/*
 * Gives every listed renderer the Materials entry at the player index, and shows or hides all of
 * those renderers together.
 */
using UnityEngine;

public class CrossHairMaterial : MonoBehaviour {

    public Material[] Materials;
    public Renderer[] Renderers;

    public void SetMaterial(int playerId)
    {
        foreach (Renderer r in Renderers)
        {
            r.material = Materials[playerId];
        }
    }

    public void isVisible(bool visible)
    {
        foreach (Renderer r in Renderers)
        {
            r.enabled = visible;
        }
    }
}
