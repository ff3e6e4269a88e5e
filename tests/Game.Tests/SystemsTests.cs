using System.Linq;
using _DORSARA.WeaponSelectScreenFinal.Scripts;
using DORSARA;
using Example;
using InventoryBase;
using PathologicalGames;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The package and system jobs inside a level built by example/: tweens, input maps and the last
    // active controller, post-processing volumes, the bullet pool, slow motion, pause, reload and upgrades.
    public class SystemsTests : GameTest
    {
        static PostProcessVolume[] Volumes(string name) =>
            Object.FindObjectsOfType<PostProcessVolume>().Where(v => v.name.StartsWith(name)).ToArray();

        // ---- DOTween ----

        [Fact]
        public void TheAmmoHudShowsThePickedWeaponOnlyWhenItsSequenceCallbackRuns()
        {
            LoadLevel();
            Pick("Pistol", 1);
            var image = (Image)B.Get(Object.FindObjectOfType<HudAmmoWeaponDisplayBase>(), "_weaponDisplayImage");
            var sprite = GameManager.Instance.LastSelectedWeapon.UiDisplay;
            Assert.NotSame(sprite, image.sprite);
            Engine.Run(60);
            Assert.Same(sprite, image.sprite);
        }

        // ---- Rewired: input maps and the last active controller ----

        [Fact]
        public void PausingFromAliveFreezesTimeSwitchesToTheMenuMapsAndResumingRestoresBoth()
        {
            LoadLevel();
            var player = Pick("Pistol");
            Assert.Equal(PlayerBase.State.Alive, player.PlayerState);
            var maps = Input.controllers.maps;
            Assert.True(maps.IsEnabled("Default"));

            Tap("Options");
            Assert.Equal(PlayerBase.State.Freeze, player.PlayerState);
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Object.FindObjectOfType<PauseMenuFinalBase>());
            Assert.True(maps.IsEnabled("Menu"));
            Assert.False(maps.IsEnabled("Default"));
            Assert.Contains(Volumes("DepthOfField"), v => v.weight == 1f);

            Tap("Options");
            Assert.Equal(PlayerBase.State.Alive, player.PlayerState);
            Assert.True(Time.timeScale > 0f);
            Assert.Null(Object.FindObjectOfType<PauseMenuFinalBase>());
            Assert.True(maps.IsEnabled("Default"));
            Assert.False(maps.IsEnabled("Menu"));
            Assert.Empty(Volumes("DepthOfField"));
        }

        [Fact]
        public void AJoystickAsLastActiveControllerHidesTheCursorAndTheMouseShowsItAgainOnTheSelectScreen()
        {
            LoadLevel();
            ReInput.SetLastActiveController(ControllerType.Joystick);
            Engine.Step();
            Assert.Equal(GlobalGameEventsBase.LastController.Controller, GlobalGameEventsBase.Instance.DDDDastController);
            Assert.False(Cursor.visible);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

            ReInput.SetLastActiveController(ControllerType.Mouse);
            Engine.Step();
            Assert.Equal(GlobalGameEventsBase.LastController.MouseKeyBoard, GlobalGameEventsBase.Instance.DDDDastController);
            Assert.True(Cursor.visible);
            Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        }

        // ---- slow motion and post-processing ----

        [Fact]
        public void HoldingSlowMotionDrivesTheTimeScaleAndTheChromaticVolumeAndReleasingReturnsToOne()
        {
            LoadLevel();
            var player = Pick("Pistol");
            Assert.Equal(1f, Time.timeScale, 3);
            var chromatic = Volumes("Chromatic").Single();

            Input.Press("SlowMotion");
            Engine.Run(120);
            Assert.True(Time.timeScale < 0.5f, "time scale " + Time.timeScale);
            Assert.Equal(player.TimeScale, Time.timeScale);
            Assert.Equal(1f - player.TimeScale, chromatic.weight, 3);

            Input.Release("SlowMotion");
            Engine.Run(60);
            Assert.Equal(1f, Time.timeScale, 3);
            Assert.Equal(0f, chromatic.weight, 3);
        }

        [Fact]
        public void HoldingSlowMotionOnTheWeaponSelectScreenLeavesTimeAlone()
        {
            LoadLevel();
            Input.Press("SlowMotion");
            Engine.Run(30);
            Assert.Equal(PlayerBase.State.Freeze, Player.PlayerState);
            Assert.Equal(1f, Time.timeScale);
        }

        // ---- PathologicalGames pool, death screen ----

        [Fact]
        public void AnEnemyBulletThatHitsThePlayerGoesBackToItsPoolAndTheDeathScreenFollowsInRealTime()
        {
            LoadLevel();
            Stats._playerData.DEBUG_Godmode = false;
            var player = Pick("Pistol", 1);
            StepIntoView(0);
            var pools = Object.FindObjectsOfType<WeaponBase>().Where(w => w.IsEnemyOwned)
                .Select(w => PoolManager.Pools["BulletProjectile" + w.UID].GetPrefabPool(w.BulletProjectile[0])).ToList();
            Assert.Equal(3, pools.Count);
            var flown = new System.Collections.Generic.HashSet<Transform>();
            for (int i = 0; i < 1200 && player.PlayerState != PlayerBase.State.Dead; i++)
            {
                Engine.Step();
                foreach (var p in pools) flown.UnionWith(p.spawned);
            }
            Assert.Equal(PlayerBase.State.Dead, player.PlayerState);
            Assert.Contains(pools, p => p.despawned.Any(t => flown.Contains(t) && !t.gameObject.activeSelf));
            Engine.Step();
            Assert.Equal(0.05f, Time.timeScale, 3);

            var death = Volumes("PostFxDeath").Single();
            Engine.Run(30);
            Assert.True(death.weight > 0f && death.weight < 1f, "weight " + death.weight);
            Assert.Null(Object.FindObjectOfType<LevelRestartMenuBase>());
            Engine.Run(100);
            Assert.Equal(1f, death.weight);
            Assert.NotNull(Object.FindObjectOfType<LevelRestartMenuBase>());
        }

        // ---- WaitForRealSeconds ----

        [Fact]
        public void AnEnemyShotJustBeforePausingIsStillPushedWhileTimeIsStopped()
        {
            LoadLevel();
            var player = Pick("Pistol");
            StepIntoView(0);
            var enemies = Object.FindObjectsOfType<BasicContextProvider>().ToList();
            Engine.Run(30);
            FireAt(GameObject.Find("Enemy1").transform.position);
            var body = enemies.Single(e => !e.isAlive)._Rigidbody;
            Tap("Options");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(Vector3.zero, body.velocity);
            Engine.Run(10);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(body.velocity.magnitude > 10f, "velocity " + body.velocity);
        }

        // ---- player: reload, upgrades, exit to menu ----

        [Fact]
        public void ReloadRefillsTheClipAndLastsUntilTheAnimatorLeavesTheReloadState()
        {
            LoadLevel();
            Stats._playerData.WeaponObjectIsLocked[(int)Mods.InfinteAmmo] = false;
            var player = Pick("Pistol");
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            var weapon = player.WeaponMain;
            Assert.Equal(weapon.ClipSize - 1, weapon.Clip);

            Tap("Reload");
            Assert.Equal(weapon.ClipSize, weapon.Clip);
            Assert.True(player.IsReloading);
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(weapon.ClipSize, weapon.Clip);

            player.GetComponent<Animator>().ExitState(weapon.AnimReloadString);
            Assert.False(player.IsReloading);
            Engine.Run(30);
            FireAt(player.transform.position + new Vector3(10, 0, 0));
            Assert.Equal(weapon.ClipSize - 1, weapon.Clip);
        }

        // The confirm dialog the select screens open (the level's builder has none).
        static WeaponItemUnlockConfirmBase ConfirmDialog()
        {
            var go = B.Ui("UnlockConfirm");
            var c = B.Add<WeaponItemUnlockConfirmBase>(go, "CanvasGroup", B.Add<CanvasGroup>(go), "_rectTransform", go.transform,
                "_Text", B.Add<Text>(B.Ui("Text", go.transform)), "_BlurPostProcessVolume", B.Add<PostProcessVolume>(B.Go("Blur", go.transform)),
                "_enableSound", B.Add<AudioSource>(go), "_enableSoundNoPoints", B.Add<AudioSource>(go));
            c.SelectedButton = B.Ui("Yes", go.transform);
            return c;
        }

        [Theory]
        [InlineData("Rifle", 3, (int)WeaponItemData.Upgrade.RifleClipsize, (int)WeaponItemData.Upgrade.RifleReload, 1, 3)]
        [InlineData("Shotgun", 1, (int)WeaponItemData.Upgrade.ShotgunClipsize, (int)WeaponItemData.Upgrade.ShotgunReload, 0, 3)]
        public void UpgradesBoughtOnTheSelectScreenGiveTheWeaponItsUpgradedClipAndReserve(string name, int index, int clipUpgrade, int reloadUpgrade, int clipSlot, int reloadSlot)
        {
            LoadLevel();
            Stats._playerData.PlayerGamePoints = 10000;
            var window = GameObject.Find(name).GetComponent<WeaponSelectWindowBase>();
            var upgrade = (WeaponSelectWindowUpgrade)B.Get(window, "_selectWindowUpgrade");
            window._UnlockConfirm = window._NotEnoughPoints = upgrade._UnlockConfirm = upgrade._NotEnoughPoints = ConfirmDialog();

            window.StartGameWithWeapon();
            window._UnlockConfirm.UnlockWeapon();
            Assert.False(Stats.IsWeaponLocked(index));

            GameObject.Find(name + "Upgrades").GetComponent<Button>().onClick.Invoke();
            foreach (var (number, slot) in new[] { (clipUpgrade, clipSlot), (reloadUpgrade, reloadSlot) })
            {
                upgrade.SetUpgradeCostIndex(slot);
                upgrade.BuyUpgrades(number);
                upgrade._UnlockConfirm.UnlockUpgrades();
                Assert.False(Stats._playerData.WeaponObjectIsLocked[number]);
                var display = ((UpgradesDisplayBase[])B.Get(upgrade, "_upgradesDisplay"))[slot];
                Assert.Equal(0f, ((CanvasGroup)B.Get(display, "_lockedCanvas")).alpha);
            }
            window.HideUpgradeWindow();
            var costs = (int[])B.Get(upgrade, "_upgradesCost");
            Assert.Equal(10000 - Cost(name) - costs[clipSlot] - costs[reloadSlot], Stats.PlayerGamePoints);

            var player = Pick(name);
            var data = player.WeaponMain.WeaponItemData;
            Assert.Equal(name, data.ItemName);
            Assert.Equal(data.ClipSizeUpgraded, player.WeaponMain.Clip);
            Assert.Equal(data.ClipSizeUpgraded, player.WeaponMain.Ammo);
        }

        static int Cost(string name) => GameData.Weapons.First(w => w.ItemName == name).UnlockCost;

        [Fact]
        public void ExitToMenuFromThePauseMenuLoadsTheMainMenuAtNormalSpeed()
        {
            LoadLevel();
            Pick("Pistol");
            Tap("Options");
            Assert.Equal(0f, Time.timeScale);
            Object.FindObjectOfType<PauseMenuFinalBase>().ExitToMenu();
            Engine.Run(2);
            Assert.Equal(Scenes.MainMenu, Scene);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(GameManager.Instance.SelectWeaponOnLevelLoad);
        }
    }
}
