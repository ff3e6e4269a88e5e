/*
 * Asset describing one level: display names, description, preview images, index, time value, scene
 * name and whether it is a boss level.
 */
using UnityEngine;

[CreateAssetMenu()]
public class LevelItemData : ScriptableObject
{
    [Header("Settings")]
    public string LevelName;

    public string LevelNameLocation;
    public string LevelNameLocationChinesse;

    public string SimpleName;

    [TextArea(3, 10)]
    public string Description;

    public Sprite LevelImage;
    public Sprite LevelImageFull;

    public int LevelIndex;

    public float LevelTime;

    public string Scene;

    public bool IsBossLevel;
}
