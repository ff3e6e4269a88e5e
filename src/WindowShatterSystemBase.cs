/*
 * Breaks a window made of left, middle and right panes and spreads the shattered look along linked
 * neighbour windows. Each destroy method swaps the listed renderers to the shatter material, hides
 * one pane and emits a pooled effect at that pane. The material change spreads left and right with
 * a short random delay per step. The _isGlassShattered flag stops a window from repeating it,
 * which ends the chain. DestroyLeft and DestroyRight also remove the touching pane of the adjacent
 * window, so a shared edge breaks on both sides.
 */
using System.Collections;
using System.Collections.Generic;
using BitStrap;
using DORSARA;
using UnityEngine;

public class WindowShatterSystemBase : MonoBehaviour
{
    public Transform LeftSide;
    public Transform RightSide;
    public Transform MiddleSide;
    public Transform BottomSide;
    public WindowShatterSystemBase LeftNeighbourWindow;
    public WindowShatterSystemBase RightNeighbourWindow;
    public EffectPoolManager.EffectPool.Objects effect;

    public Material ShatterMaterial;
    public MeshRenderer[] MeshRenderer;
    
    /// <summary>
    /// Set once and not cleared in this class, so each window swaps its material and notifies its
    /// neighbours at most once.
    /// </summary>
    private bool _isGlassShattered;
    
    public void ChangeShatterMaterial()
    {
        if(_isGlassShattered)
            return;

        _isGlassShattered = true;
        
        ChangeShatterMaterialFromOther();
        
        if(LeftNeighbourWindow != null)
            StartCoroutine(ChangeLeft());
        
        if(RightNeighbourWindow != null)
            StartCoroutine(ChangeRight());
    }

    /// <summary>
    /// Not guarded by the flag, so a direct call swaps the materials without marking the window
    /// shattered or reaching its neighbours.
    /// </summary>
    public void ChangeShatterMaterialFromOther()
    {
        for (var i = 0; i < MeshRenderer.Length; i++)
        {
            var meshRenderer = MeshRenderer[i];

            meshRenderer.material = ShatterMaterial;
        }
    }

    private IEnumerator ChangeLeft()
    {

        // A delay of 0.01 to 0.2 scaled seconds staggers the spread, so a row of windows cracks
        // one after another.
        yield return new WaitForSeconds(Random.Range(.01f, 0.2f));
        LeftNeighbourWindow.ChangeShatterMaterial();
    }

    private IEnumerator ChangeRight()
    {

        yield return new WaitForSeconds(Random.Range(.01f, 0.2f));
        RightNeighbourWindow.ChangeShatterMaterial();
        
    }

    [Button]
    public void DestroyMiddle()
    {
        ChangeShatterMaterial();
        MiddleSide.gameObject.SetActive(false);
        EffectPoolManager.Instance.EmittObjectDestroyed(MiddleSide.position, MiddleSide.rotation, effect);
    }

    /// <summary>
    /// Removes only this pane; DestroyRight on the window to the left calls it, so the pane removal
    /// stops after one neighbour.
    /// </summary>
    public void DestroyLeftSingle()
    {
        ChangeShatterMaterial();
        LeftSide.gameObject.SetActive(false);
        EffectPoolManager.Instance.EmittObjectDestroyed(LeftSide.position, LeftSide.rotation, effect);
    }
    

    [Button]
    public void DestroyLeft()
    {
        ChangeShatterMaterial();
        LeftSide.gameObject.SetActive(false);
        EffectPoolManager.Instance.EmittObjectDestroyed(LeftSide.position, LeftSide.rotation, effect);
        
        // Uses the Single variant so the neighbour does not call back into this window and
        // recurse.
        if(LeftNeighbourWindow != null)
            LeftNeighbourWindow.DestroyRightSingle();
    }

    [Button]
    public void DestroyRight()
    {
        ChangeShatterMaterial();
        RightSide.gameObject.SetActive(false);
        EffectPoolManager.Instance.EmittObjectDestroyed(RightSide.position, RightSide.rotation, effect);
        
        if(RightNeighbourWindow != null)
            RightNeighbourWindow.DestroyLeftSingle();
    }

    public void DestroyRightSingle()
    {
        ChangeShatterMaterial();
        RightSide.gameObject.SetActive(false);
        EffectPoolManager.Instance.EmittObjectDestroyed(RightSide.position, RightSide.rotation, effect);
    }
}
