// Stand-in for the Apex Utility AI package: actions and actions that pick the best of a list of options (Apex.AI).
using System.Collections.Generic;

namespace Apex.AI
{
    public interface IAction
    {
        void Execute(IAIContext context);
    }

    public abstract class ActionBase : IAction
    {
        public abstract void Execute(IAIContext context);
    }

    public abstract class ActionWithOptions<TOption> : ActionBase
    {
        protected List<IOptionScorer<TOption>> _scorers = new List<IOptionScorer<TOption>>();

        public List<IOptionScorer<TOption>> scorers => _scorers;

        // Sum of every option scorer's score for this option.
        public float ScoreOption(IAIContext context, TOption option)
        {
            float sum = 0f;
            foreach (var scorer in _scorers) sum += scorer.Score(context, option);
            return sum;
        }

        // The option with the highest summed score (ties: the first); default when there are no options.
        public TOption GetBest(IAIContext context, IList<TOption> options)
        {
            var best = default(TOption);
            if (options == null) return best;
            float max = float.MinValue;
            foreach (var option in options)
            {
                float s = ScoreOption(context, option);
                if (s > max)
                {
                    max = s;
                    best = option;
                }
            }
            return best;
        }
    }
}
