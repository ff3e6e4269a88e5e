/*
 * Slides a trophy banner to `endX` over 1 s, holds it for 3 s and slides it back over 1 s.
 * SetNameAndDescription must run before Start, since Start shows the stored text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace DORSARA {
public class DebugThrophyDisplay : MonoBehaviour {
	public RectTransform _rect;
	public float endX;
	private float _startXpos;
	private string _name;
	private string _description;

	public Text TrophyName;
	public Text TrophyDescription;
	
	public void SetNameAndDescription(string name, string description) {
		_name = name;
		_description = description;
	}

	private void Start() {
		// Taken before the tween starts, so the slide returns the banner to its laid-out position.
		_startXpos = _rect.anchoredPosition.x;
		ActivateThrophy(_name, _description);
	}

	public void ActivateThrophy(string headline, string basetext) {
		TrophyName.text = headline;
		TrophyDescription.text = basetext;
		
		Sequence sequence = DOTween.Sequence();
		sequence.Append(_rect.DOAnchorPosX(endX, 1f));
		sequence.AppendInterval(3f);
		sequence.Append(_rect.DOAnchorPosX(_startXpos, 1f));
	}
}
}
