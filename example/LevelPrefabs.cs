/*
 * Gives the level's layers their numbers and masks, and builds in code the prefabs that the game's
 * scripts instantiate: the effects pool, the enemy bullet, the weapon pickups, the post-processing
 * volumes, the kill camera, the HUD canvases and the restart, level-end and weapon-select menus.
 * Objects come from the B helpers. Art fills art fields with placeholder children, finding each
 * field's type by reflection. Each finished root passes through Engine.MakePrefab before B.Set
 * stores it in the field of the script that will instantiate it.
 */
using System;
using System.Reflection;
using _DORSARA.WeaponSelectScreenFinal.Scripts;
using _DORSARA.LevelEndScreen.Scripts;
using Cinemachine;
using DORSARA;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace Example
{
    // Layers the level scripts ask for (LayersHelper masks, weapon and bullet masks).
    public static class Layers
    {
        /// <summary>
        /// Layer indices, each also a bit position for Mask.
        /// </summary>
        public const int Player = 8, Enemy = 9, Obstacle = 10, Floor = 11, Weapons = 12, Room = 13, Prompt = 14;
        public static void Name()
        {
            LayerMask.SetLayerName(Player, "Player");
            LayerMask.SetLayerName(Enemy, "Enemy");
            LayerMask.SetLayerName(Obstacle, "Obstacle");
            LayerMask.SetLayerName(Floor, "Floor");
            LayerMask.SetLayerName(Weapons, "Weapons");
            LayerMask.SetLayerName(Room, "Room");
            LayerMask.SetLayerName(Prompt, "Prompt");
        }
        /// <summary>
        /// ORs one bit per layer: Mask(Floor, Obstacle) is (1 &lt;&lt; 11) | (1 &lt;&lt; 10) =
        /// 3072. No arguments give 0, and a repeated layer changes nothing.
        /// </summary>
        public static int Mask(params int[] layers) { int m = 0; foreach (var l in layers) m |= 1 << l; return m; }
    }

    // Prefabs of a level: the Resources ones (effects pool, the four pickups) and those the player's scripts instantiate.
    public static class LevelPrefabs
    {
        // Blank placeholders for the art fields: each named field gets a child object with a component of the field's type.
        public static void Art(Component c, params string[] fields)
        {
            // For each name, the field's type decides the child. A RectTransform, any Graphic, a
            // CanvasGroup or a Slider gets a UI child; anything else gets a plain one. A
            // GameObject field takes the child itself and a Transform field its transform. Any
            // other type reuses a component of that type already on the child, or adds one.
            foreach (var name in fields)
            {
                var type = FieldType(c.GetType(), name);
                var child = type == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(type) || type == typeof(CanvasGroup) || type == typeof(Slider)
                    ? B.Ui(name, c.transform) : B.Go(name, c.transform);
                object value = type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)(child.GetComponent(type) ?? child.AddComponent(type));
                B.Set(c, name, value);
            }
        }

        /// <summary>
        /// Walks up the base types, because DeclaredOnly finds only fields declared on that exact
        /// class, and a base class's private fields are not found through the derived type. A name
        /// that no class in the chain declares throws MissingMemberException carrying that name.
        /// </summary>
        static Type FieldType(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null) return f.FieldType;
            }
            throw new MissingMemberException(name);
        }

        public static T Ui<T>(string name, Transform parent) where T : Component => B.Add<T>(B.Ui(name, parent));

        /// <summary>
        /// Every prefab in this file goes through this one call to Engine.MakePrefab.
        /// </summary>
        public static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);

        static ParticleSystem Particles(string name, Transform parent) => B.Go(name, parent).AddComponent<ParticleSystem>();

        // "EffectsPool": the EffectPoolManager that PlayerBaseEffectPool instantiates when the level has none.
        public static GameObject EffectsPool()
        {
            var go = B.Go("EffectsPool");
            // Impacts and the pool's own raycasts hit only the floor and obstacles.
            var pool = B.Add<EffectPoolManager>(go, "layermask", (LayerMask)Layers.Mask(Layers.Floor, Layers.Obstacle),
                "layermaskHit", (LayerMask)Layers.Mask(Layers.Floor, Layers.Obstacle));
            foreach (var f in new[] { "MuzzleFXPistol", "MuzzleFXShotgun", "MuzzleFXRifle", "ImpactPistol", "ImpactPistolWood", "ImpactPistolRock",
                "ImpactPistolStone", "ImpactPistolMetal", "ImpactPistolElectric", "ImpactPistolPaper", "ImpactPistolGlass", "ImpactPistolSofa",
                "ImpactPistolTiles", "ImpactPistolConcrete", "ImpactPistolWater", "ImpactShotgun", "ImpactWall", "ImpactWallShotgun", "ImpactBlood",
                "WoodBoxExplode", "GlassBottleExplode", "PaperBoxExplode", "WindowsGlassDestroy", "NewsPaper" })
                B.Set(pool, f, Particles(f, go.transform));
            // The blood decal becomes its own prefab root and is not a child of the pool.
            var decal = Prefab(B.Go("DecalBlood"));
            pool._decalBlood = new[] { decal };
            return Prefab(go);
        }

        // The bullet that enemy weapons spawn from their pool: it hits the player and walls.
        public static Transform Bullet()
        {
            var go = B.Go("BulletProjectile");
            // Enemy bullets travel at velocity 10 and collide with the player and obstacles only.
            B.Add<BulletProjectile>(go, "_velocity", 10f, "layerMask", (LayerMask)Layers.Mask(Layers.Player, Layers.Obstacle));
            return Prefab(go).transform;
        }

        // "Pickup<Name>Base": a weapon on the ground (Rigidbody, collider, the weapon component with its data and fields).
        public static GameObject Pickup(WeaponItemData data, Transform bullet, GameObject pickupUi)
        {
            // For example "PickupPistolBase".
            var go = B.Go("Pickup" + data.ItemName + "Base");
            go.layer = Layers.Weapons;
            go.tag = "Weapons";
            B.Add<Animator>(go);
            var body = B.Add<Rigidbody>(go);
            var col = B.Add<BoxCollider>(go);
            col.size = new Vector3(0.2f, 0.2f, 0.6f);
            var ui = B.Add<WeaponPickupUIBase>(go, "_uiObject", pickupUi);
            var muzzle = B.Go("Muzzle", go.transform, new Vector3(0, 0, 0.4f));
            var tracer = Particles("Tracer", muzzle.transform);
            B.Add<ParticleWeaponProjectile>(go, "ps", tracer);
            B.Add<AudioSource>(go);
            var light = B.Go("MuzzleLight", muzzle.transform).AddComponent<Light>();
            var shell = Particles("Shells", go.transform);
            // _clip and _clipSize both start at ClipSize, so a picked-up Pistol begins at 12 of
            // 12.
            int clip = data.ClipSize;
            // Shotgun gets WeaponShotgun, Rifle gets WeaponRifle, and every other type (Pistol and
            // SMG) gets WeaponPistol.
            WeaponBase weapon = data.WeaponType == WeaponItemData.Type.Shotgun ? (WeaponBase)go.AddComponent<WeaponShotgun>()
                : data.WeaponType == WeaponItemData.Type.Rifle ? go.AddComponent<WeaponRifle>() : go.AddComponent<WeaponPistol>();
            B.Set(weapon, "_weaponData", data);
            B.Set(weapon, "_automatic", data.IsAutomatic);
            B.Set(weapon, "_twoHanded", data.IsTwoHanded);
            B.Set(weapon, "_fireRate", data.FireRate);
            B.Set(weapon, "_ammo", data.Ammo);
            B.Set(weapon, "_clip", clip);
            B.Set(weapon, "_clipSize", clip);
            // The float damage is truncated to an int: 40f becomes 40 and 60f becomes 60.
            B.Set(weapon, "_damage", (int)data.Damage);
            B.Set(weapon, "_force", data.Force);
            B.Set(weapon, "_recoil", data.Recoil);
            // The pickup's own Rigidbody fills _clipPrefab and is also the one entry in
            // _rigidBodies.
            B.Set(weapon, "_clipPrefab", body);
            B.Set(weapon, "_muzzleLight", light);
            B.Set(weapon, "_particleEmitterShell", shell);
            B.Set(weapon, "_sfxFire", data.SoundFire);
            B.Set(weapon, "_sfxReload", data.SoundReload);
            B.Set(weapon, "_sfxEmpty", data.SoundEmpty);
            B.Set(weapon, "_rigidBodies", new[] { body });
            B.Set(weapon, "_colliders", new Collider[] { col });
            B.Set(weapon, "_leftHandTarget", B.Go("LeftHandTarget", go.transform).transform);
            // The player's shots hit enemies and obstacles; only obstacles count for destruction.
            weapon.layerMask = Layers.Mask(Layers.Enemy, Layers.Obstacle);
            weapon.layerMaskDestruction = Layers.Mask(Layers.Obstacle);
            // The same three-way choice as the component, so SMG also uses the pistol muzzle
            // flash.
            weapon._EffectTypeMuzzleFlash = data.WeaponType == WeaponItemData.Type.Shotgun ? EffectPoolManager.EffectPool.MuzzleFlashes.MuzzleShotgun
                : data.WeaponType == WeaponItemData.Type.Rifle ? EffectPoolManager.EffectPool.MuzzleFlashes.MuzzleRifle : EffectPoolManager.EffectPool.MuzzleFlashes.MuzzlePistol;
            weapon._EffectTypeImpactWall = EffectPoolManager.EffectPool.Impacts.ImpactWall;
            weapon._muzzleflashTransform = muzzle.transform;
            // One muzzle child serves as both the flash point and the bullet origin.
            weapon._bulletTransform = muzzle.transform;
            // The only projectile is the bullet passed in.
            weapon.BulletProjectile = new[] { bullet };
            weapon.FX_MuzzleFlash = new Transform[0];
            weapon.FX_BulletImpacts = new Transform[0];
            weapon.FX_BulletImpactsWall = new Transform[0];
            weapon.FX_BulletImpactsBlood = new Transform[0];
            weapon.FX_BulletImpactsMeshPaper = new Transform[0];
            weapon.WeaponPickupUi = ui;
            return Prefab(go);
        }

        /// <summary>
        /// A UI root with a CanvasGroup; WeaponPickupUIBase receives it through its _uiObject.
        /// </summary>
        public static GameObject PickupUi()
        {
            var go = B.Ui("WeaponPickupUI");
            B.Add<CanvasGroup>(go);
            PlayerExtras.MouseOrController(go);
            return Prefab(go);
        }

        static PostProcessVolume Volume(string name)
        {
            var go = B.Go(name);
            var v = B.Add<PostProcessVolume>(go);
            // FadeBlack starts fully weighted and every other volume starts at zero weight.
            v.weight = name == "FadeBlack" ? 1f : 0f;
            // Returns the component on the prefab, not on the object built here, so the field
            // points at the prefab.
            return Prefab(go).GetComponent<PostProcessVolume>();
        }

        public static void PostFx(PlayerBasePostFx fx)
        {
            // Each effect gets a separate volume prefab.
            B.Set(fx, "_postFxDeath", Volume("PostFxDeath"));
            B.Set(fx, "_postFxFadeBlack", Volume("FadeBlack"));
            B.Set(fx, "_postFXDepthOfField", Volume("DepthOfField"));
            B.Set(fx, "_postFXChromatic", Volume("Chromatic"));
            B.Set(fx, "_postFXGamma", Volume("Gamma"));
        }

        public static void KillCam(PlayerBaseKillCam cam, PlayerBase player)
        {
            var vcam = B.Go("KillVirtualCamera").AddComponent<CinemachineVirtualCamera>();
            // The virtual camera is stored as a prefab, while _followObject is the player's own
            // transform.
            cam.VCam = Prefab(vcam.gameObject).GetComponent<CinemachineVirtualCamera>();
            cam.PlayerBase = player;
            B.Set(cam, "_postFXDepthOfField", Volume("KillDepthOfField"));
            B.Set(cam, "_postFXDepthOfFieldPlayer", Volume("KillDepthOfFieldPlayer"));
            B.Set(cam, "_followObject", player.transform);
            Art(cam, "_deathSound");
        }

        // The HUD canvases PlayerBaseHUD instantiates, and its menus: weapon select, restart, level end.
        public static void Hud(PlayerBaseHUD hud, PlayerBase player)
        {
            // Each canvas becomes a prefab only below, after its children are added, so the prefab
            // contains them.
            var world = B.Ui("WorldCanvas");
            B.Add<Canvas>(world); B.Add<CanvasGroup>(world);
            var cross = B.Ui("Crosshair");
            B.Add<PlayerBaseUICrosshair>(cross);
            var slowmo = B.Ui("SlowmotionCanvas");
            B.Add<CanvasGroup>(slowmo);
            Ui<Slider>("SlowmotionSlider", slowmo.transform);
            var ammo = B.Ui("AmmoCanvas");
            var display = Ui<HudAmmoWeaponDisplayBase>("AmmoDisplay", ammo.transform);
            // Fills the ammo display's image, rect, canvas group and text fields with placeholder
            // children.
            Art(display, "_weaponDisplayImage", "_mainRectTransform", "_MainCanvasGroup", "_ammoDisplayText", "_extraAmmoCanvas", "_extraAmmoDisplayText");
            B.Set(hud, "_worldCanvasPrefab", Prefab(world));
            B.Set(hud, "_crosshairPrefab", Prefab(cross));
            B.Set(hud, "_slowmotionPowerPrefab", Prefab(slowmo));
            B.Set(hud, "_ammoDisplayCanvasPrefab", Prefab(ammo));
            B.Set(hud, "_restartLevelMenu", RestartMenu());
            B.Set(hud, "_endLevelMenu", LevelEndScreen());
            B.Set(hud, "_weaponSelectMenu", WeaponSelect());
            B.Set(hud, "_playerBase", player);
            // The HUD's layer mask covers enemies and obstacles.
            hud.layers = Layers.Mask(Layers.Enemy, Layers.Obstacle);
        }

        /// <summary>
        /// The label text is the button's name.
        /// </summary>
        static GameObject Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
        {
            var b = Ui<Button>(name, parent);
            Ui<Text>("Text", b.transform).text = name;
            if (onClick != null) b.onClick.AddListener(onClick);
            return b.gameObject;
        }

        static GameObject RestartMenu()
        {
            var go = B.Ui("LevelRestartMenu");
            B.Add<Canvas>(go);
            var menu = B.Add<LevelRestartMenuBase>(go);
            B.Set(menu, "_canvasGroup", B.Add<CanvasGroup>(go));
            var restart = Button("Restart", go.transform, menu.RestartLevel);
            Button("SelectNewWeapon", go.transform, menu.SelectNewWeapon);
            // Restart is the menu's initially selected button.
            B.Set(menu, "_selectedButton", restart);
            return Prefab(go);
        }

        // The level end screen: stats sliders, the level's objectives and the three challenges (time, slow motion, one shot).
        static GameObject LevelEndScreen()
        {
            var go = B.Ui("LevelEndScreen");
            B.Add<Canvas>(go);
            var ui = B.Add<LevelDataBaseUI>(go);
            // Three objectives; each objective's CanvasGroup is also the challenge group at the
            // same index.
            var objectives = new LevelDataObjectiveUi[3];
            var challengeGroups = new CanvasGroup[3];
            for (int i = 0; i < 3; i++)
            {
                var o = Ui<LevelDataObjectiveUi>("Objective" + i, go.transform);
                B.Add<CanvasGroup>(o.gameObject);
                B.Set(o, "Slider", B.Add<Slider>(o.gameObject));
                Art(o, "SliderValueText", "_objectiveDescriptionText", "_objectiveCompletedText", "_objectiveCompletedColorBar", "_objectiveCompletedColorFill", "_challengeCompletedSound");
                objectives[i] = o;
                challengeGroups[i] = o.GetComponent<CanvasGroup>();
            }
            var statGroups = new CanvasGroup[6];
            for (int i = 0; i < 6; i++)
            {
                var s = Ui<Slider>("Stat" + i, go.transform);
                statGroups[i] = B.Add<CanvasGroup>(s.gameObject);
            }
            // Twelve stat sliders, against the six stat canvas groups above.
            var sliders = new SliderLevelStats[12];
            for (int i = 0; i < 12; i++)
            {
                var s = Ui<SliderLevelStats>("LevelStat" + i, go.transform);
                Art(s, "_canvasGroup", "_nameText", "_valueText");
                sliders[i] = s;
            }
            var challenges = new ChallengeSystemDisplayBase[3];
            for (int i = 0; i < 3; i++)
            {
                var c = Ui<ChallengeSystemDisplayBase>("Challenge" + i, go.transform);
                Art(c, "_icon", "_nameText", "_descriptionText", "_pointsText", "_completeIcon", "_notCompleteIcon", "_completeBackground", "_mainRect", "_canvas");
                // Casts the loop index to the enum, so the displays take its values 0, 1 and 2 in
                // order.
                c.Type = (ChallengeSystemDisplayBase.ChallengeType)i;
                c.duration = 0.5f; c.strenght = 5f; c.randomness = 90f; c.vibrato = 10;
                challenges[i] = c;
            }
            var background = B.Add<CanvasGroup>(B.Ui("Background", go.transform));
            var textBackground = B.Add<CanvasGroup>(B.Ui("LevelCompleteTextBackground", go.transform));
            var text = B.Add<CanvasGroup>(B.Ui("LevelCompleteText", go.transform));
            // Continue becomes the screen's selected button.
            var cont = Button("Continue", go.transform, ui.LevelContinuePressed);
            Button("RestartLevel", go.transform, ui.LevelRestartPressed);
            B.Set(ui, "_levelDataObjectiveUi", objectives);
            B.Set(ui, "_canvasGroupsChallanges", challengeGroups);
            B.Set(ui, "_canvasGroupsStats", statGroups);
            B.Set(ui, "_sliderGroupsStats", sliders);
            B.Set(ui, "_canvasGroupsBackground", new[] { background });
            B.Set(ui, "_canvasGroupsLevelCompleteTextBackground", textBackground);
            B.Set(ui, "_canvasGroupsLevelCompleteText", text);
            B.Set(ui, "_selectedButton", cont);
            B.Set(ui, "_challengeSystemDisplay", challenges);
            return Prefab(go);
        }

        // The weapon-select screen: one window per weapon (index = its WeaponObjectIsLocked slot), each with its upgrade window.
        static GameObject WeaponSelect()
        {
            var go = B.Ui("WeaponSelectMenu");
            B.Add<Canvas>(go);
            var menu = B.Add<WeaponSelectionMenuFinalBase>(go);
            // Slot order is Pistol 0, Shotgun 1, SMG 2, Rifle 3, which differs from the order of
            // GameData.Weapons.
            var weapons = new[] { (GameData.Pistol, 0), (GameData.Shotgun, 1), (GameData.SMG, 2), (GameData.Rifle, 3) };
            GameObject first = null;
            foreach (var (data, index) in weapons)
            {
                var w = B.Ui(data.ItemName, go.transform);
                var window = B.Add<WeaponSelectWindowBase>(w, "_weaponItemData", data, "CanvasTop", go, "index", index, "_WeaponSelectionMenuFinal", menu);
                Art(window, "_rectTransform", "_canvasGroup", "_canvasLocked", "_selecttText", "_backText", "_lockedCost", "_AudioSource",
                    "_sliderFireRate", "_sliderMovement", "_sliderClipSize", "_sliderReloadSpeed");
                // The four slider fields were just filled by Art, so B.Get returns their
                // components, and each then gets its own slider and text children.
                foreach (var s in new[] { "_sliderFireRate", "_sliderMovement", "_sliderClipSize", "_sliderReloadSpeed" })
                    Art((Component)B.Get(window, s), "_slider", "_nameText", "_valueText");
                // The window and its upgrade window each get their own set of four displays.
                B.Set(window, "_upgradesDisplay", Upgrades(w.transform));
                var upgrade = Ui<WeaponSelectWindowUpgrade>(data.ItemName + "Upgrade", go.transform);
                Art(upgrade, "_rectTransform", "_canvasGroup", "_startObject");
                B.Set(upgrade, "_upgradesDisplay", Upgrades(upgrade.transform));
                // Costs 1, 2, 3 and 4, one for each of the four upgrade slots.
                B.Set(upgrade, "_upgradesCost", new[] { 1, 2, 3, 4 });
                B.Set(window, "_selectWindowUpgrade", upgrade);
                B.Add<Button>(w).onClick.AddListener(window.StartGameWithWeapon);
                Button(data.ItemName + "Upgrades", w.transform, window.ShowUpgradeWindow);
                // The first window built, the Pistol, becomes the menu's StartButton.
                if (first == null) first = w;
            }
            menu.StartButton = first;
            // Must run after the loop, because WeaponSelectDialogs finds the windows with
            // GetComponentsInChildren and reads their _weaponItemData, _selectWindowUpgrade and
            // _upgradesDisplay. It must also run before Prefab, so the prefab includes the dialogs
            // and slot buttons.
            LevelMenus.WeaponSelectDialogs(go);
            return Prefab(go);
        }

        /// <summary>
        /// Four displays named "Upgrade0" to "Upgrade3", each with a locked canvas and cost text.
        /// </summary>
        static UpgradesDisplayBase[] Upgrades(Transform parent)
        {
            var list = new UpgradesDisplayBase[4];
            for (int i = 0; i < 4; i++)
            {
                list[i] = Ui<UpgradesDisplayBase>("Upgrade" + i, parent);
                Art(list[i], "_lockedCanvas", "_costText");
            }
            return list;
        }
    }
}
