// Stand-in for the Apex Utility AI package: contexts, scorers and the FriendlyName attribute (Apex.AI).
using System;
using Apex.Serialization;
using UnityEngine;

namespace Apex.AI
{
    public interface IAIContext { }

    public interface IContextualScorer
    {
        float Score(IAIContext context);
    }

    public interface IOptionScorer<TOption>
    {
        float Score(IAIContext context, TOption option);
    }

    public abstract class ContextualScorerBase : IContextualScorer
    {
        [ApexSerialization(defaultValue = 0f)]
        public float score;

        public abstract float Score(IAIContext context);
    }

    public abstract class OptionScorerBase<TOption> : IOptionScorer<TOption>
    {
        public abstract float Score(IAIContext context, TOption option);
    }

    // A contextual scorer whose score follows a curve: GetCurveScore(t) evaluates the curve at t.
    public abstract class UtilityCurveEditorBaseScorer : ContextualScorerBase
    {
        [ApexSerialization]
        public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

        public float GetCurveScore(float t) => curve.Evaluate(t);
    }

    public struct ScoredOption<TOption>
    {
        public TOption option;
        public float score;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class FriendlyNameAttribute : Attribute
    {
        public FriendlyNameAttribute(string name, string description = null) { }
    }
}
