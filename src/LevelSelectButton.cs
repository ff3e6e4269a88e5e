using UnityEngine;

/// <summary>
/// Plain data for one level entry: display name, sprite and number.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    public string Name;
    public Sprite Image;
    public int Number;


    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
