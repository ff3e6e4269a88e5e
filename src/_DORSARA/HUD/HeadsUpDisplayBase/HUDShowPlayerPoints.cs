/*
 * Animates the player's score counter with three text slots: one centred showing the score, and
 * one above and one below at ±75. UpdateScore compares the previous and new global points and
 * shows a "+ n" or "- n" delta that slides away while a slot carrying the new score moves to the
 * centre. It then rotates the three parallel slot lists so index 1 is again the centred slot.
 */
using _DORSARA.HUD.HeadsUpDisplayBase;
using BitStrap;
using DG.Tweening;
using System.Collections.Generic;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.HUD.HeadsUpDisplayBase
{
public class HUDShowPlayerPoints : HeadsUpDisplayBase
{
    public CanvasGroup _updateOverLay;

    public List<RectTransform> _text01 = new List<RectTransform>();

    public List<Text> _textText01 = new List<Text>();
    public List<CanvasGroup> _text01Canvas = new List<CanvasGroup>();

    /// <summary>
    /// Holds the last shown score at index 0. UpdateScore appends the new one and drops the old, so
    /// the list returns to one entry. Start must run first, or _points[1] is out of range.
    /// </summary>
    private List<int> _points = new List<int>();

    private int _oldScore;

    public float speed = .5f;

    int index0;
    int index1;
    int index2;

    private void Start()
    {
        _textText01[1].text = GlobalGameStatistics.Instance.PlayerGamePoints.ToString();
        _points.Add(GlobalGameStatistics.Instance.PlayerGamePoints);
    }

    [Button]
    public void AddPoints()
    {
        GlobalGameStatistics.Instance.PlayerGamePoints++;
        UpdateScore();
    }

    [Button]
    public void RemovePoints()
    {
        GlobalGameStatistics.Instance.PlayerGamePoints--;
        UpdateScore();
    }

    public void UpdateScore()
    {
        _points.Add(GlobalGameStatistics.Instance.PlayerGamePoints);

        if (_points[0] > _points[1])
        {
            if (_points.Count > 0)
            {
                _textText01[0].text = _points[1].ToString();
                _text01[0].DOLocalMoveY(0, speed).SetUpdate(true);
                _text01Canvas[0].DOFade(1, speed).SetUpdate(true);

                // Example: going from 10 to 7 shows "- 3". Slot 0 becomes the centre, and the
                // delta slot drops to -75 and fades out.
                int count = _points[0] - _points[1];

                _textText01[1].text = "- " + count.ToString();
                _text01[1].DOLocalMoveY(-75, speed).SetUpdate(true);
                _text01Canvas[1].DOFade(0, speed).SetUpdate(true);

                _textText01[2].text = _points[1].ToString();
                _text01[2].DOLocalMoveY(75, speed).SetUpdate(true);
                _text01Canvas[2].alpha = 0;

                var slotText = _textText01[2];
                var slotRect = _text01[2];
                var slotCanvas = _text01Canvas[2];

                // Moving the last slot to the front keeps the three lists aligned and puts the
                // slot now at the centre back at index 1.
                _textText01.RemoveAt(2);
                _text01.RemoveAt(2);
                _text01Canvas.RemoveAt(2);

                _textText01.Insert(0, slotText);
                _text01.Insert(0, slotRect);
                _text01Canvas.Insert(0, slotCanvas);

                _points.RemoveAt(0);
            }
        }
        else
        if (_points.Count > 0)
        {
            // Rising or unchanged scores land here, so equal scores show "+ 0". Example: going
            // from 7 to 9 shows "+ 2" rising to 75, while slot 2 brings 9 to the centre.
            _textText01[0].text = _points[1].ToString();
            _text01[0].DOLocalMoveY(-75, speed).SetUpdate(true);
            _text01Canvas[0].alpha = 0;

            int count = _points[1] - _points[0];

            _textText01[1].text = "+ " + count.ToString();
            _text01[1].DOLocalMoveY(75, speed).SetUpdate(true);
            _text01Canvas[1].DOFade(0, speed).SetUpdate(true);

            _textText01[2].text = _points[1].ToString();
            _text01[2].DOLocalMoveY(0, speed).SetUpdate(true);
            _text01Canvas[2].DOFade(1, speed).SetUpdate(true);

            var slotText = _textText01[0];
            var slotRect = _text01[0];
            var slotCanvas = _text01Canvas[0];

            // Moving the first slot to the end restores index 1 as the centred slot.
            _textText01.RemoveAt(0);
            _text01.RemoveAt(0);
            _text01Canvas.RemoveAt(0);

            _textText01.Insert(2, slotText);
            _text01.Insert(2, slotRect);
            _text01Canvas.Insert(2, slotCanvas);

            _points.RemoveAt(0);
        }
    }

    public void FlashForPointUpdate()
    {
        Sequence mySequence = DOTween.Sequence();

        // Fades the overlay in over 0.25s, holds for MoveTime, then fades it out, with the
        // sequence on unscaled time.
        mySequence.Append(_updateOverLay.DOFade(1, .25f).SetUpdate(true)).AppendInterval(MoveTime).SetUpdate(true).Append(_updateOverLay.DOFade(0, .25f)).SetUpdate(true);
    }
}
}
