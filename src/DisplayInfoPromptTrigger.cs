/*
 * Spawns info prompts: once when the Player-tagged collider enters this trigger, and, in Start for
 * weapon info triggers, a buy prompt chosen from the player's points and unlock state.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; namespace DORSARA {
public class DisplayInfoPromptTrigger : MonoBehaviour
{
    public GameObject PromptGameObject;
    private bool isUsed;
    public bool weaponInfo;

    public GameObject WeaponBuyPromptGameObject;
    public GameObject UpgradeBuyPromptGameObject;
    public GameObject WeaponUpgradeBuyPromptGameObject;

    private GameObject _buyPrompt;

    private void OnTriggerEnter(Collider other)
    {
        // isUsed makes the prompt appear only on the player's first entry, for as long as this
        // component exists.
        if(isUsed) return;
        if (other.gameObject.CompareTag("Player"))
        {
            Instantiate(PromptGameObject);
            isUsed = true;
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
        // A buy prompt needs two things: weapons are chosen on level load or none was chosen
        // before, and the player has points. With zero points nothing appears. With no weapon
        // unlocked, the weapon buy prompt is shown and Start returns.
        if (weaponInfo)
        {
            //NoEnhancedWeapons
            if (GameManager.Instance.SelectWeaponOnLevelLoad || GameManager.Instance.LastSelectedWeapon == null)
            {
                if (GlobalGameStatistics.Instance.PlayerGamePoints > 0)
                {
                    //Choose Primary & Secondary Weapon
                    if (!GlobalGameStatistics.Instance.IsAnyWeaponUnlocked())
                    {
                        _buyPrompt = Instantiate(WeaponBuyPromptGameObject); //WeaponBuyPromptUI
                        return;
                    }
                    else
                    {
                        //Choose Upgrade
                        if (!GlobalGameStatistics.Instance.IsAnyUpgradesUnlocked())
                        {
                            // The upgrade buy prompt is shown when a weapon is unlocked but no
                            // upgrade is unlocked yet.
                            _buyPrompt = Instantiate(UpgradeBuyPromptGameObject); //UpgradeBuyPromptUI
                        }
                    }
                }
            }
        }
    }
}
}
