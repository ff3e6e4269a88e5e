using _DORSARA.LevelSelectMenuFinal.Scripts;
using _DORSARA.WeaponSelectScreenFinal.Scripts;
using InventoryBase;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace Example
{
    // The level's menus as the scripts wire them: the pause menu's buttons, and on the weapon-select screen the
    // unlock / not-enough-points dialogs, the upgrade window's slot buttons and its back button.
    public static class LevelMenus
    {
        // The pause menu PlayerBasePauseMenu instantiates: Resume, Restart, Options and Exit to menu, the logo,
        // the glyph buttons PauseMenuFinalBase fades (swipe left/right, press, back; back resumes) and the main
        // menu's options panel, which hides the back glyph while it is open.
        public static GameObject PauseMenu()
        {
            var go = B.Ui("PauseMenu");
            B.Add<Canvas>(go);
            var menu = B.Add<PauseMenuFinalBase>(go, "ButtonDistance", 60f, "LogoPosition", 0f,
                "_rectMainLogo", (RectTransform)B.Ui("Logo", go.transform).transform);
            var options = Button("Options", go.transform, "OPTIONS", null);
            var buttons = new System.Collections.Generic.List<RectTransform>
            {
                Rect(Button("Resume", go.transform, "RESUME", menu.ResumeGame)),
                Rect(Button("Restart", go.transform, "RESTART", menu.RestartLevel)),
                Rect(options),
                Rect(Button("ExitToMenu", go.transform, "EXIT TO MENU", menu.ExitToMenu)),
            };
            var panel = Options.Panel(go.transform, out var back);
            back.onClick.AddListener(menu.ShowBackButton);
            options.onClick.AddListener(() => { menu.HideBackButton(); panel.Activate(options.gameObject); });
            B.Set(menu, "_rectButtons", buttons);
            menu._swipeRight = Interact("SwipeRightButton", go.transform, null);
            menu._swipeLeft = Interact("SwipeLeftButton", go.transform, null);
            menu._press = Interact("PressButton", go.transform, null);
            menu._back = Interact("PauseBackButton", go.transform, menu.ResumeGame);
            return LevelPrefabs.Prefab(go);
        }

        // Called by the weapon-select builder on its root: one unlock dialog for the weapon cards, one for the
        // upgrade windows, one not-enough-points dialog for both; each upgrade window's four slots become buttons
        // that set the slot's cost index and buy the slot's upgrade, and it gets a back button.
        public static void WeaponSelectDialogs(GameObject screen)
        {
            var unlock = Confirm("UnlockConfirm", screen.transform, "UnlockYes", "YES", out var unlockYes);
            unlockYes.onClick.AddListener(unlock.UnlockWeapon);
            Button("UnlockNo", unlock.transform, "NO", unlock.Hide);
            var upgradeConfirm = Confirm("UpgradeConfirm", screen.transform, "UpgradeYes", "YES", out var upgradeYes);
            upgradeYes.onClick.AddListener(upgradeConfirm.UnlockUpgrades);
            Button("UpgradeNo", upgradeConfirm.transform, "NO", upgradeConfirm.HideUpgrades);
            var noPoints = Confirm("NotEnoughPoints", screen.transform, "NotEnoughPointsOk", "OK", out var ok);
            ok.onClick.AddListener(noPoints.Hide);

            foreach (var window in screen.GetComponentsInChildren<WeaponSelectWindowBase>())
            {
                var data = (WeaponItemData)B.Get(window, "_weaponItemData");
                var upgrade = (WeaponSelectWindowUpgrade)B.Get(window, "_selectWindowUpgrade");
                window._UnlockConfirm = unlock;
                window._NotEnoughPoints = noPoints;
                upgrade._UnlockConfirm = upgradeConfirm;
                upgrade._NotEnoughPoints = noPoints;
                var slots = (UpgradesDisplayBase[])B.Get(upgrade, "_upgradesDisplay");
                var numbers = SlotUpgrades(data.WeaponType);
                for (int i = 0; i < slots.Length; i++)
                {
                    slots[i].gameObject.name = numbers[i].ToString();
                    var slot = B.Add<UpgradeSlotButton>(slots[i].gameObject, "upgrade", upgrade, "slot", i, "number", (int)numbers[i]);
                    B.Add<Button>(slots[i].gameObject).onClick.AddListener(slot.Buy);
                }
                B.Set(upgrade, "_startObject", slots[0].gameObject);
                Button(data.ItemName + "UpgradeBack", upgrade.transform, "BACK", window.HideUpgradeWindow);
            }
        }

        // The upgrade in each slot, in the order WeaponSelectWindowUpgrade.UpdateUpgradesDisplay shows them.
        static WeaponItemData.Upgrade[] SlotUpgrades(WeaponItemData.Type type)
        {
            switch (type)
            {
                case WeaponItemData.Type.Pistol: return new[] { WeaponItemData.Upgrade.PistolClipsize, WeaponItemData.Upgrade.PistolFirerate, WeaponItemData.Upgrade.PistolMovementSpeed, WeaponItemData.Upgrade.PistolReloadSpeed };
                case WeaponItemData.Type.Shotgun: return new[] { WeaponItemData.Upgrade.ShotgunClipsize, WeaponItemData.Upgrade.ShotgunMovementspeed, WeaponItemData.Upgrade.ShotgunFirerate, WeaponItemData.Upgrade.ShotgunReload };
                case WeaponItemData.Type.SMG: return new[] { WeaponItemData.Upgrade.SMGFirerate, WeaponItemData.Upgrade.SMGClipSize, WeaponItemData.Upgrade.SMGMovementSpeed, WeaponItemData.Upgrade.SMGReload };
                default: return new[] { WeaponItemData.Upgrade.RifleFirerate, WeaponItemData.Upgrade.RifleClipsize, WeaponItemData.Upgrade.RifleMovementSpeed, WeaponItemData.Upgrade.RifleReload };
            }
        }

        // A hidden dialog (alpha 0, not interactable) with its text, blur volume, sounds and first button.
        static WeaponItemUnlockConfirmBase Confirm(string name, Transform parent, string buttonName, string label, out Button yes)
        {
            var go = B.Ui(name, parent);
            yes = Button(buttonName, go.transform, label, null);
            var c = B.Add<WeaponItemUnlockConfirmBase>(go, "CanvasGroup", B.Add<CanvasGroup>(go, "alpha", 0f, "interactable", false, "blocksRaycasts", false),
                "_rectTransform", go.transform, "_Text", B.Add<Text>(B.Ui("Text", go.transform)),
                "_BlurPostProcessVolume", B.Add<PostProcessVolume>(B.Go("Blur", go.transform)),
                "_enableSound", B.Add<AudioSource>(B.Go("EnableSound", go.transform)), "_enableSoundNoPoints", B.Add<AudioSource>(B.Go("NoPointsSound", go.transform)));
            c.SelectedButton = yes.gameObject;
            return c;
        }

        static RectTransform Rect(Button b) => (RectTransform)b.transform;

        // A button with a label; Instantiate re-points onClick's references into the prefab, a lambda's captures included.
        static Button Button(string name, Transform parent, string label, UnityAction onClick)
        {
            var go = B.Ui(name, parent);
            B.Add<Image>(go);
            B.Add<CanvasGroup>(go);
            var b = B.Add<Button>(go);
            B.Add<Text>(B.Ui("Label", go.transform)).text = label;
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        static ButtonInteractBase Interact(string name, Transform parent, UnityAction onClick)
        {
            var b = Button(name, parent, name, onClick);
            PlayerExtras.Glyph(b);
            return B.Add<ButtonInteractBase>(b.gameObject, "_button", b, "_canvasGroup", b.GetComponent<CanvasGroup>());
        }
    }

    // The two persistent calls an upgrade slot's onClick holds in the scene: SetUpgradeCostIndex(slot), then
    // BuyUpgrades(number) (the upgrade's place in WeaponObjectIsLocked).
    public class UpgradeSlotButton : MonoBehaviour
    {
        public WeaponSelectWindowUpgrade upgrade;
        public int slot, number;

        public void Buy()
        {
            upgrade.SetUpgradeCostIndex(slot);
            upgrade.BuyUpgrades(number);
        }
    }
}
