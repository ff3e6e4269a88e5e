/*
 * Shows the scores of an Apex AI option action over sampled positions. GetOptions takes the
 * positions from UnitBaseContext.sampledPositions. DrawGUI prints each score at its screen point,
 * coloured by sign. DrawGizmos draws a sphere at each position, coloured by where its score falls
 * between the lowest and highest score.
 */
using System.Collections.Generic;
using DORSARA;
using UnityEngine;
using Apex.AI;
using Apex.AI.Visualization;

public sealed class PositionDebugVizEnemy : ActionWithOptionsVisualizerComponent<ActionWithOptions<Vector3>, Vector3>
{
	public float sphereSize = 0.25f;
	public float sphereAlpha = 0.5f;
	
	protected override IList<Vector3> GetOptions(Apex.AI.IAIContext context) {
		return ((UnitBaseContext)context).sampledPositions;
	}

	protected override void DrawGUI(IList<ScoredOption<Vector3>> scoredOptions) {
		if (scoredOptions == null || scoredOptions.Count == 0) return;

		var cam = Camera.main;
		if (cam == null) return;

		var len = scoredOptions.Count;
		for (int ix = 0; ix < len; ix++) {
			var option = scoredOptions[ix].option;
			var score = scoredOptions[ix].score;

			var screenPos = cam.WorldToScreenPoint(option);
			// Screen points count y from the bottom and GUI rects from the top, so y is flipped.
			screenPos.y = Screen.height - screenPos.y;

			if (score < 0f) {
				GUI.color = Color.red;
			}
			else if (score == 0f) {
				GUI.color = Color.black;
			}
			else {
				GUI.color = Color.green;
			}

			// F0 shows the score rounded to a whole number.
			var content = new GUIContent(score.ToString("F0"));
			var size = new GUIStyle(GUI.skin.label).CalcSize(content);
			GUI.Label(new Rect(screenPos.x, screenPos.y, size.x, size.y), content);
		}
	}

	protected override void DrawGizmos(IList<ScoredOption<Vector3>> scoredOptions) {
		if (scoredOptions == null || scoredOptions.Count == 0) return;

		var maxValue = float.MinValue;
		var minValue = float.MaxValue;

		var len = scoredOptions.Count;
		for (int ix = 0; ix < len; ix++) {
			var option = scoredOptions[ix];
			var score = option.score;
			if (score > maxValue) {
				maxValue = score;
			}
			if (score < minValue) {
				minValue = score;
			}
		}

		var range = maxValue - minValue;

		for (int ix = 0; ix < len; ix++) {
			var option = scoredOptions[ix];
			var pos = option.option;
			var score = option.score;
			// Shifts scores into 0 to `range`, so the lowest score maps to red.
			var shifted = score - minValue;

			Gizmos.color = GetColor(shifted, range);
			Gizmos.DrawSphere(pos, sphereSize);
		}
	}

	private Color GetColor(float score, float maxScore) {
		// A range of 0, from one option or all scores equal, draws every sphere opaque green.
		if (maxScore <= 0f) return Color.green;

		if (score == maxScore) return Color.cyan;

		// Scores of 10 to 30 with a score of 20 give col 0.5, so the colour is (0.5, 0.5, 0) with
		// sphereAlpha; the top score is opaque cyan.
		var col = score / maxScore;
		return new Color(1-col, col, 0, sphereAlpha);
	}
}
