/*
 * Builds the weapon selection grid. Start takes the inventory from the player object, lays out
 * four category headings, then lays out twenty weapon tiles in rows of four, each showing its
 * weapon sprite or a locked sprite. Selecting or hovering a tile fills the detail panel with that
 * weapon. Clicking a tile records its index, links the start button's navigation back to it and
 * passes the choice on. The inventory, data and tile arrays are read by the same index, so they
 * must line up and each hold at least twenty entries.
 */
using _DORSARA.HUD.HeadsUpDisplayBase;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using INab.WeaponSystem;
using DORSARA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;

public class WeaponItemScreenLayoutBase : MonoBehaviour
{
    [SerializeField] private WeaponItemBaseUI _weaponItemBaseUi;
    [SerializeField] private WeaponItemNameBaseUI _weaponItemNameBaseUi;
    [SerializeField] private InventoryBase.WeaponItemDisplayInfoBase _displayInfoBase;
    [SerializeField] private Canvas _canvas;
    [SerializeField] private int _widht;
    [SerializeField] private int _height;
    [SerializeField] private int _offsetX;
    [SerializeField] private Sprite _lockedSprite;

    public WeaponItemData[] _WeaponItemData;
    private InventoryBase.WeaponInventoryBase inventoryBase;
    /// <summary>
    /// Total tile count; both layouts derive their row count from it, so changing it also changes
    /// the vertical centering.
    /// </summary>
    private int ammount = 20;
    private WeaponItemBaseUI[] _weaponDisplay = new WeaponItemBaseUI[20];
    
    private void Start()
    {
        inventoryBase = GlobalEnemyManager.Instance.PlayerBase.GetComponent<InventoryBase.WeaponInventoryBase>();
        
        LayoutSelectionNames();
        LayoutSelectionScreen();
    }

    private void Update()
    {
    }

    private void LayoutSelectionNames()
    {
        var across = 4; //How many images across, does not take into account partial rows
        var rows = ammount / across;
        var allX = _widht * (across-1);
        var midX = allX / 2 + _offsetX;
        var allY = _height * (rows-1);
        // With 20 tiles and 4 across there are 5 rows; for example, width 200 and height 150 give
        // allX 600 and allY 600. The headings then start at x = -(300 + offsetX) and y = 410,
        // which is 110 above the first tile row.
        var midY = allY / 2 + 110;

        var x = -midX;
        var y = midY;

        var i = 1;

        for (var k = 0; k < across; k++)
        {
            var prefab = Instantiate(_weaponItemNameBaseUi.gameObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            var rt = prefab.GetComponent<RectTransform>();
            // Passing false keeps the prefab's local layout values, so the anchoredPosition set
            // below is relative to the canvas.
            prefab.transform.SetParent(_canvas.transform, false);
            rt.anchoredPosition = new Vector2(x , y);
            x = x + _widht;

            // i runs from 1 to 4, one value per heading, so each case fires once, from left to
            // right.
            switch (i)
            {
                case 1:
                    prefab.GetComponent<WeaponItemNameBaseUI>().SetText("PISTOL");
                    break;
                case 2:
                    prefab.GetComponent<WeaponItemNameBaseUI>().SetText("SHOTGUN");
                    break;
                case 3:
                    prefab.GetComponent<WeaponItemNameBaseUI>().SetText("SMG");
                    break;
                case 4:
                    prefab.GetComponent<WeaponItemNameBaseUI>().SetText("RIFLE");
                    break;
            }
            
            i++;
        }
    }

    /// <summary>
    /// Refreshes every tile's sprite from the current lock flags, for example after a purchase; it
    /// needs all twenty tiles already built by LayoutSelectionScreen.
    /// </summary>
    public void UpdateDisplay()
    {
        for (var i = 0; i < _weaponDisplay.Length; i++)
        {
            _weaponDisplay[i].SetDisplayImage(!inventoryBase.WeaponObject[i].IsLocked? _WeaponItemData[i].UiDisplay : _lockedSprite);
        }
    }
    
    private void LayoutSelectionScreen()
    {
        var across = 4; //How many images across, does not take into account partial rows
        var rows = ammount / across;
        var allX = _widht * (across-1);
        var midX = allX / 2 + _offsetX;
        var allY = _height * (rows-1);
        // Unlike the headings, there is no extra vertical offset, so the grid is centred
        // vertically on the canvas.
        var midY = allY / 2;

        var x = -midX;
        var y = midY;

        var i = 1;
        
        for (var k = 0; k < ammount; k++)
        {
            var prefab = Instantiate(_weaponItemBaseUi.gameObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            var rt = prefab.GetComponent<RectTransform>();
            _weaponDisplay[k] = prefab.GetComponent<WeaponItemBaseUI>();
            _weaponDisplay[k].SetDisplayImage(!inventoryBase.WeaponObject[k].IsLocked? _WeaponItemData[k].UiDisplay : _lockedSprite);
            prefab.transform.SetParent(_canvas.transform, false);

            EventTrigger trigger = prefab.GetComponent<EventTrigger>();

            // add event to trigger for highlighted weapon
            var pointerEnterEntry = new EventTrigger.Entry();
            // Select fires when the tile gains UI focus, for example from keyboard or controller
            // navigation.
            pointerEnterEntry.eventID = EventTriggerType.Select;
            // Copied on each pass so every listener captures its own index; the loop variable
            // itself is shared across iterations.
            int index = k;
            pointerEnterEntry.callback.AddListener((data) => OnPointerEnterDelegate(data, index));
            trigger.triggers.Add(pointerEnterEntry);
            
            //add event to trigger for mouse over
            var pointerEnterEntryMouse = new EventTrigger.Entry();
            pointerEnterEntryMouse.eventID = EventTriggerType.PointerEnter;
            pointerEnterEntryMouse.callback.AddListener((data) => OnPointerEnterMouse(data, index, prefab));
            trigger.triggers.Add(pointerEnterEntryMouse);
            
            // add event to button for selecting item
            Button button = prefab.GetComponent<Button>();
            button.onClick.AddListener(() => OnPointerClick(button, index));
            
            rt.anchoredPosition = new Vector2(x , y);
            x = x + _widht;
            i++;

            // After four tiles, i exceeds across and the position wraps to the next row, so tiles
            // 0 to 3 form the first row and tile 4 starts the second.
            if (i > across)
            {
                x = -midX;
                y = y - _height;
                i = 1;
            }

            // If the remembered index is another valid slot, tile 0 is selected first and then
            // replaced when the loop reaches that slot. If the remembered index is out of range,
            // tile 0 stays selected.
            if (k == GameManager.Instance.LastSelectedWeaponButtonIndex)
            {
                _displayInfoBase.EventSystem.SetSelectedGameObject(null);
                _displayInfoBase.EventSystem.SetSelectedGameObject(prefab);
            }
            else if(k == 0)
            {
                _displayInfoBase.EventSystem.SetSelectedGameObject(null);
                _displayInfoBase.EventSystem.SetSelectedGameObject(prefab);
            }
        }
    }

    private void LayoutSelectionScreenFadeIn()
    {
    }

    private void OnPointerEnterMouse(BaseEventData data, int index, GameObject obj)
    {
        if (_WeaponItemData[index] != null)
        {
            // Clears UI focus so no tile stays selected while the mouse drives the details panel.
            _displayInfoBase.EventSystem.SetSelectedGameObject(null);
            _displayInfoBase.UpdateDisplay(_WeaponItemData[index], index);
        }
    }

    
    private void OnPointerEnterDelegate(BaseEventData data, int index)
    {
        if(_WeaponItemData[index] != null)
            _displayInfoBase.UpdateDisplay( _WeaponItemData[index],index);
    }
        
    private void OnPointerClick(Button button, int index)
    {
        // Navigation is a struct, so changes take effect only when assigned back to the button.
        var nav = _displayInfoBase.StartButton.GetComponent<Button>().navigation;
        
        // Stored on the game manager so the grid reselects this tile the next time it is built.
        GameManager.Instance.LastSelectedWeaponButtonIndex = index;

        nav.mode = Navigation.Mode.None;
        // Every direction from the start button leads back to the clicked tile, and the Explicit
        // mode set below makes these links active.
        nav.selectOnLeft = button;
        nav.selectOnDown = button;
        nav.selectOnUp = button;
        nav.selectOnRight = button;

        Navigation temp = nav;
        temp.mode = Navigation.Mode.Explicit;
        _displayInfoBase.StartButton.GetComponent<Button>().navigation = temp;  
        _displayInfoBase.SelectButton(button.gameObject, index);
    }
    
}
