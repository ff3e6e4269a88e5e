/*
 * Loads the next scene from LevelName when ExitLevel is called.
 */
using UnityEngine; using UnityEngine.EventSystems; namespace DORSARA {
public class ExitLevelPromptBase : MonoBehaviour
{
    public string[] LevelName;
    private int index;

    public void ExitLevel()
    {
        CheckLevelIndex();
        LoadingScreenProBase.LoadScene(LevelName[index]);
    }

    private void CheckLevelIndex()
    {
        // Current level 4 picks the second name and any other level the first, so LevelName needs
        // two entries.
        if (GlobalGameStatistics.Instance.CurrentLevel == 4)
        {
            index = 1;
        }
        else
        {
            index = 0;
        }
    }
}
}
