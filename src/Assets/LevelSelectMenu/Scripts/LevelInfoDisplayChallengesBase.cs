/*
 * Holds the description text for one challenge row in a level's info panel.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace Assets.LevelSelectMenu.Scripts
{
    public class LevelInfoDisplayChallengesBase : MonoBehaviour
    {
        public Text DescriptionText;
    }
}
