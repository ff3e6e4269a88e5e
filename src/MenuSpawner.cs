/*
 * Spawns the level menu prefab on Start. BitStrap buttons let either the menu or weapon-select
 * prefab be spawned again by hand.
 */
using BitStrap;
using UnityEngine;

public sealed class MenuSpawner : MonoBehaviour
{
    public GameObject LevelMenuPrefab;
    public GameObject LevelWeaponPrefab;

    private void Start()
    {
        SpawnLevelMenu();
    }
    
    [Button]
    public void SpawnLevelMenu()
    {
        Instantiate(LevelMenuPrefab);
    }
    
    [Button]
    public void SpawnWeaponSelect()
    {
        Instantiate(LevelWeaponPrefab);
    }
    
}
