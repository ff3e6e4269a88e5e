/*
 * Declares an empty class in the pause menu namespace.
 */
using _DORSARA.LevelSelectMenuFinal.Scripts;
using DORSARA;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace _DORSARA.PauseMenuFinal.Scripts
{
    public class TutorialPromptBase
    {
    }
}
