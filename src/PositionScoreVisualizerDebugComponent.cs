/*
 * Debug view for an Apex AI action that scores candidate positions. GetOptions supplies the
 * positions sampled into the AI context. DrawGUI receives the scored results and labels each score
 * on screen, coloured by sign. DrawGizmos draws a sphere per position, from red at the lowest
 * score toward green, with the top score in cyan.
 */
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Visualization;
using UnityEngine;

public sealed class PositionScoreVisualizerDebugComponent : ActionWithOptionsVisualizerComponent<ActionWithOptions<Vector3>, Vector3>
{
    /// <summary>
    /// sphereAlpha applies only to the red-to-green colours; GetColor's green and cyan results are
    /// opaque.
    /// </summary>
    public float sphereSize = 0.25f;
    public float sphereAlpha = .5f;

    protected override IList<Vector3> GetOptions(IAIContext context)
    {
        // The context is cast without a check, so this visualizer only works when the AI runs with
        // a DORSARA.BasicContext.
        return ((DORSARA.BasicContext) context).SampledPositions;
    }

    protected override void DrawGUI(IList<ScoredOption<Vector3>> scoredOptions)
    {
        if (scoredOptions == null || scoredOptions.Count == 0)
        {
            return;
        }

        var vizCamera = Camera.main;

        if (vizCamera == null)
        {
            return;
        }

        int numOptions = scoredOptions.Count;
        for (int i = 0; i < numOptions; i++)
        {
            Vector3 position = scoredOptions[i].option;
            float score     = scoredOptions[i].score;

            var screenPos = vizCamera.WorldToScreenPoint(position);
            // WorldToScreenPoint counts y from the bottom and GUI from the top, so on a 1080-pixel
            // screen y 300 becomes 780.
            screenPos.y = Screen.height - screenPos.y;

            if (score < 0)
            {
                GUI.color = Color.red;
            }
            else if (score == 0)
            {
                GUI.color = Color.black;
            }
            else
            {
                GUI.color = Color.green;
            }

            // F0 rounds to a whole number, so a score of 0.4 shows as 0 while coloured green.
            var scoreText = new GUIContent(score.ToString("F0"));
            var size      = new GUIStyle(GUI.skin.label).CalcSize(scoreText);
            GUI.Label(new Rect(screenPos.x, screenPos.y, size.x, size.y), scoreText);
        }
    }

    protected override void DrawGizmos(IList<ScoredOption<Vector3>> scoredOptions)
    {
        if (scoredOptions == null || scoredOptions.Count == 0)
        {
            return;
        }

        // The first pass finds the score span, so the second pass can shift every score to start
        // at 0.
        float maxScore = float.MinValue;
        float minScore = float.MaxValue;

        int count = scoredOptions.Count;
        for (int i = 0; i < count; i++)
        {
            float score = scoredOptions[i].score;
            if (score > maxScore)
            {
                maxScore = score;
            }
            if (score < minScore)
            {
                minScore = score;
            }
        }

        float range = maxScore - minScore;

        for (int i = 0; i < count; i++)
        {
            var position = scoredOptions[i].option;
            // Example: scores 10, 20 and 30 become 0, 10 and 20, with a range of 20.
            float score     = scoredOptions[i].score - minScore;

            Gizmos.color = GetColor(score, range);
            Gizmos.DrawSphere(position, sphereSize);
        }
    }

    /// <summary>
    /// Normalises score against the span, so 10 of 20 gives (0.5, 0.5, 0) at sphereAlpha and 0
    /// gives pure red. A span of 0 or less, as with one option or all-equal scores, makes
    /// everything green, and a score equal to the span is cyan.
    /// </summary>
    private Color GetColor(float score, float maxScore)
    {
        if (maxScore <= 0.0f)
        {
            return Color.green;
        }

        if (score == maxScore)
        {
            return Color.cyan;
        }

        var normScore = score / maxScore;
        return new Color(1f - normScore, normScore, 0, sphereAlpha);
    }
}
