// Stand-in for the Apex Utility AI package: an AI built in code (the real one is an editor asset):
// qualifiers that each sum their scorers and carry an action; the highest-scoring one wins.
using System;
using System.Collections.Generic;

namespace Apex.AI
{
    public class Qualifier
    {
        public List<IContextualScorer> scorers = new List<IContextualScorer>();
        public IAction action;

        public Qualifier(IAction action, params IContextualScorer[] scorers)
        {
            this.action = action;
            this.scorers.AddRange(scorers);
        }

        public float Score(IAIContext context)
        {
            float sum = 0f;
            foreach (var scorer in scorers) sum += scorer.Score(context);
            return sum;
        }
    }

    public class UtilityAI
    {
        public Guid id = Guid.NewGuid();
        public string name;
        public List<Qualifier> qualifiers = new List<Qualifier>();
        // Runs when no qualifier scores above defaultScore (Apex's default qualifier).
        public IAction defaultAction;
        public float defaultScore;

        public UtilityAI(string name = null)
        {
            this.name = name;
        }

        public UtilityAI Add(IAction action, params IContextualScorer[] scorers)
        {
            qualifiers.Add(new Qualifier(action, scorers));
            return this;
        }

        // The action of the highest-scoring qualifier (ties: the first), or defaultAction.
        public IAction Select(IAIContext context)
        {
            float max = defaultScore;
            IAction best = defaultAction;
            foreach (var q in qualifiers)
            {
                float s = q.Score(context);
                if (s > max)
                {
                    max = s;
                    best = q.action;
                }
            }
            return best;
        }

        public void Execute(IAIContext context)
        {
            Select(context)?.Execute(context);
        }
    }
}
