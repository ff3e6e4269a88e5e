/*
 * Shows one leaderboard row: rank, name and a score given in ticks of 1/10000 second, formatted as
 * minutes and seconds.
 */
using BitStrap;
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardLine : MonoBehaviour
{
    public Text _textRank;
    public Text _textName;
    public Text _textScore;
    public Image _image;
    
    // Start is called before the first frame update
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {}

    public void SetInfo(string rank, string name, long score)
    {
        _textRank.text = rank;
        _textName.text = name;
        // For example, 754321 ticks gives 75.4321 seconds, then minutes 1 and seconds 15.4321,
        // shown as 01:15.43.
        var time = score / 10000f;

        var minutes = Mathf.Floor(time / 60);
        var seconds = time % 60;
        _textScore.text = string.Format ("{0:00}:{1:00.00}", minutes, seconds);
    }

    public void SetLOwTrans()
    {
        // Half-transparent red marks alternating rows.
        _image.color = new Color(1, 0, 0, 0.5f);
    }
}
