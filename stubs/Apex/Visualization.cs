// Stand-in for the Apex Utility AI package: the options visualizer base (Apex.AI.Visualization).
// Draws nothing itself: when OnGUI/OnDrawGizmos is called it scores the options of the AI's action of type T
// and hands them to the project's DrawGUI/DrawGizmos.
using System.Collections.Generic;
using Apex.AI.Components;
using UnityEngine;

namespace Apex.AI.Visualization
{
    public abstract class ActionWithOptionsVisualizerComponent<T, TOption> : MonoBehaviour where T : ActionWithOptions<TOption>
    {
        protected abstract IList<TOption> GetOptions(IAIContext context);

        protected virtual void DrawGUI(IList<ScoredOption<TOption>> scoredOptions) { }

        protected virtual void DrawGizmos(IList<ScoredOption<TOption>> scoredOptions) { }

        public void OnGUI()
        {
            var data = GetScoredOptions();
            if (data != null) DrawGUI(data);
        }

        public void OnDrawGizmos()
        {
            var data = GetScoredOptions();
            if (data != null) DrawGizmos(data);
        }

        private IList<ScoredOption<TOption>> GetScoredOptions()
        {
            var component = GetComponent<UtilityAIComponent>();
            var provider = GetComponent<IContextProvider>();
            if (component == null || provider == null) return null;
            foreach (var ai in component.ais)
            {
                foreach (var action in ai.actions)
                {
                    if (action is T withOptions)
                    {
                        var context = provider.GetContext(ai.id);
                        return withOptions.GetAllScores(context, GetOptions(context), new List<ScoredOption<TOption>>());
                    }
                }
            }
            return null;
        }
    }
}
