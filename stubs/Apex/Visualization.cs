// Stand-in for the Apex Utility AI package: the options visualizer base (Apex.AI.Visualization).
// Draws nothing: the engine stand-in sends no OnGUI/OnDrawGizmos, so the project's DrawGUI/DrawGizmos are never called.
using System.Collections.Generic;
using UnityEngine;

namespace Apex.AI.Visualization
{
    public abstract class ActionWithOptionsVisualizerComponent<T, TOption> : MonoBehaviour where T : ActionWithOptions<TOption>
    {
        protected abstract IList<TOption> GetOptions(IAIContext context);

        protected virtual void DrawGUI(IList<ScoredOption<TOption>> scoredOptions) { }

        protected virtual void DrawGizmos(IList<ScoredOption<TOption>> scoredOptions) { }
    }
}
