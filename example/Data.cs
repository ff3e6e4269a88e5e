/*
 * Builds the game's weapon and level ScriptableObject assets in code, and caches each in a static
 * field the first time its property is read. The static constructor hooks Clear to
 * Engine.Resetting, so after a reset the next read builds fresh instances. Each weapon property
 * passes its stats to Weapon. Levels fills an array of Count entries through Level: three named by
 * hand and the rest generated from the index.
 */
using DORSARA.Data;
using UnityEngine;

namespace Example
{
    // The game's data assets, made in code: the four weapons and the list of playable levels.
    // A weapon's MovementSpeed is ten times the player's speed in m/s (DebugPlayerCharacterMovement divides by 10).
    public static class GameData
    {
        /// <summary>
        /// Null means not built yet, or cleared by a reset; the ?? in each property builds the
        /// asset on its first read after that.
        /// </summary>
        static WeaponItemData _pistol, _shotgun, _rifle, _smg;
        static LevelPlayerListBase _levels;
        /// <summary>
        /// Size of the level array and the bound of the loop that generates levels.
        /// </summary>
        public const int Count = 35;

        /// <summary>
        /// A static constructor runs before any member is first used, so Clear is subscribed before
        /// anything is cached, and it is subscribed only once.
        /// </summary>
        static GameData() { Engine.Resetting += Clear; }

        /// <summary>
        /// Arguments in order: name, type, automatic, unlock score, ammo, upgraded ammo, reload,
        /// move, clip, upgraded clip, fire rate, upgraded fire rate, recoil, cost. Pistol gets
        /// ReloadSpeedUpgraded 0.9 (1.2 × 0.75) and MovementSpeedUpgraded 69 (60 × 1.15).
        /// </summary>
        public static WeaponItemData Pistol => _pistol ?? (_pistol = Weapon("Pistol", WeaponItemData.Type.Pistol, false, 0, 12, 15, 1.2f, 60f, 12, 16, 0.25f, 0.18f, 1f, 0));
        public static WeaponItemData Shotgun => _shotgun ?? (_shotgun = Weapon("Shotgun", WeaponItemData.Type.Shotgun, false, 200, 6, 8, 1.6f, 50f, 6, 8, 0.8f, 0.6f, 1f, 2));
        public static WeaponItemData Rifle => _rifle ?? (_rifle = Weapon("Rifle", WeaponItemData.Type.Rifle, true, 500, 30, 40, 1.8f, 45f, 30, 40, 0.12f, 0.09f, 1f, 6));
        public static WeaponItemData SMG => _smg ?? (_smg = Weapon("SMG", WeaponItemData.Type.SMG, true, 300, 25, 35, 1.4f, 55f, 25, 35, 0.08f, 0.06f, 1f, 4));

        /// <summary>
        /// Makes a new array on each call but holds the cached instances, in the order Pistol,
        /// Shotgun, Rifle, SMG.
        /// </summary>
        public static WeaponItemData[] Weapons => new[] { Pistol, Shotgun, Rifle, SMG };

        // The level select list; LevelIndex is the entry's place in the list (GlobalGameStatistics reads LevelItemData[CurrentLevel]).
        public static LevelPlayerListBase Levels
        {
            get
            {
                // Later reads return the same list until Clear nulls it.
                if (_levels != null) return _levels;
                _levels = ScriptableObject.CreateInstance<LevelPlayerListBase>();
                _levels.name = "LevelPlayerList";
                // the level select has five chapters of seven levels, and the game counts up to 35 (PlayerData.LevelData,
                // LastLevelUnlocked up to 34): one entry per level, each its own scene "LevelNN"
                _levels.LevelItemData = new LevelItemData[Count];
                _levels.LevelItemData[0] = Level(0, "Level01", "Warehouse", "Warehouse, Docks", 120f);
                _levels.LevelItemData[1] = Level(1, "Level02", "Nightclub", "Nightclub, Downtown", 150f);
                _levels.LevelItemData[2] = Level(2, "Level03", "Penthouse", "Penthouse, Uptown", 180f);
                // For i = 3 this gives "Level04", named "Level 04", in "Chapter 1" (3 / 7 + 1),
                // with a time of 120. For i = 13 it gives "Level14" in "Chapter 2" with 150 (120 +
                // 30 × 1). Boss levels fall on i = 6, 13, 20, 27 and 34. Entries 0 to 2 are built
                // outside this loop and keep the default IsBossLevel.
                for (int i = 3; i < Count; i++)
                {
                    // The "00" format pads to two digits: 4 becomes "04", and 35 stays "35".
                    string n = (i + 1).ToString("00");
                    _levels.LevelItemData[i] = Level(i, "Level" + n, "Level " + n, "Chapter " + (i / 7 + 1), 120f + 30f * (i % 3));
                    // the last level of each chapter holds its boss (example/Bosses.cs)
                    _levels.LevelItemData[i].IsBossLevel = i % 7 == 6;
                }
                return _levels;
            }
        }

        // Fresh assets after each Engine.Reset (scripts may change them while a game runs).
        public static void Clear() { _pistol = _shotgun = _rifle = _smg = null; _levels = null; }

        /// <summary>
        /// The upgraded reload time is 75% of the base time, and the upgraded move speed is 115% of
        /// the base speed; Shotgun gets 1.2 and 57.5. Only Shotgun and Rifle are two-handed. Damage
        /// is 60 for the shotgun and 40 for the others. The dual animation names copy the single
        /// ones.
        /// </summary>
        static WeaponItemData Weapon(string name, WeaponItemData.Type type, bool automatic, int unlockScore,
            int ammo, int ammoUp, float reload, float move, int clip, int clipUp, float rate, float rateUp, float recoil, int cost)
        {
            var w = ScriptableObject.CreateInstance<WeaponItemData>();
            w.name = name;
            w.ItemName = name;
            // For example "A pistol.".
            w.Description = "A " + name.ToLower() + ".";
            // The display sprites are empty, and so are the FX arrays set below.
            w.UiDisplay = new Sprite();
            w.HighDisplay = new Sprite();
            w.UnlockScore = unlockScore;
            w.UnlockCost = cost;
            w.WeaponType = type;
            w.IsAutomatic = automatic;
            w.IsTwoHanded = type == WeaponItemData.Type.Shotgun || type == WeaponItemData.Type.Rifle;
            w.Force = 5f;
            w.Damage = type == WeaponItemData.Type.Shotgun ? 60f : 40f;
            w.Recoil = recoil;
            w.Ammo = ammo; w.AmmoUpgraded = ammoUp;
            w.ReloadSpeed = reload; w.ReloadSpeedUpgraded = reload * 0.75f;
            w.MovementSpeed = move; w.MovementSpeedUpgraded = move * 1.15f;
            w.ClipSize = clip; w.ClipSizeUpgraded = clipUp;
            w.FireRate = rate; w.FireRateUpgraded = rateUp;
            w.AnimationEquip = "Equip" + name; w.AnimationFire = "Fire" + name; w.AnimationReload = "Reload" + name;
            w.AnimationPickup = "Pickup" + name; w.AnimationDrop = "Drop" + name;
            w.AnimationEquipDual = w.AnimationEquip; w.AnimationFireDual = w.AnimationFire; w.AnimationReloadDual = w.AnimationReload;
            w.AnimationPickupDual = w.AnimationPickup; w.AnimationDropDual = w.AnimationDrop;
            w.SoundFire = name + "Fire"; w.SoundImpact = "Impact"; w.SoundReload = name + "Reload"; w.SoundEmpty = "Empty";
            w.SoundEqiup = "Equip"; w.SoundPickup = "Pickup"; w.SoundDrop = "Drop";
            w.FXFire = new Transform[0]; w.FXImpact = new Transform[0]; w.FXImpactWall = new Transform[0]; w.FXImpactBlood = new Transform[0];
            return w;
        }

        /// <summary>
        /// The scene name serves as both the asset name and Scene. SimpleName repeats LevelName,
        /// and the Chinese location repeats the location. The description lowercases the name, as
        /// in "Clear the warehouse.".
        /// </summary>
        static LevelItemData Level(int index, string scene, string name, string location, float time)
        {
            var l = ScriptableObject.CreateInstance<LevelItemData>();
            l.name = scene;
            l.LevelName = name;
            l.SimpleName = name;
            l.LevelNameLocation = location;
            l.LevelNameLocationChinesse = location;
            l.Description = "Clear the " + name.ToLower() + ".";
            l.LevelImage = new Sprite();
            l.LevelImageFull = new Sprite();
            l.LevelIndex = index;
            l.LevelTime = time;
            l.Scene = scene;
            return l;
        }
    }
}
