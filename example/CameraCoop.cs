using System.Linq;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;
using static Example.Commands;

namespace Example
{
    // What the player sees of a level (the enemies' renderers in the camera's view, their off-screen arrows, the HUD
    // as `state` prints it) and the two-player level "Coop01": the first level's room with PlayerBaseCoop on the
    // player, which spawns the second player (Rewired player 1) beside it.
    public static class CameraCoop
    {
        public const string Scene = "Coop01";
        public static readonly Vector3 SecondStart = new Vector3(3, 0, -6);

        // The first player of a two-player level, and the prefab of the second (without the view, HUD and level
        // menus that the first one holds for both).
        public static void Join(GameObject player)
        {
            player.GetComponent<PlayerBase>().IsTwoPlayer = true;
            B.Set(player.GetComponent<PlayerBaseEquipWeapon>(), "_twoPlayerEquip", GameData.Pistol);
            var second = LevelScenes.BuildPlayer(secondPlayer: true);
            second.name = "Player2";
            second.GetComponent<PlayerBase>().IsTwoPlayer = true;
            B.Set(second.GetComponent<PlayerBaseEquipWeapon>(), "_twoPlayerEquip", GameData.Shotgun);
            B.Add<PlayerBaseCoop>(player, "PlayerPrefab", LevelPrefabs.Prefab(second), "PlayerStartPosition", B.Go("Player2Start", null, SecondStart).transform);
        }

        // A box on a renderer under an enemy or a unit: the engine tells its EnemyIsVisible when it comes into a camera's view.
        public static EnemyIsVisible Visible(string name, GameObject enemy)
        {
            var box = B.Go(name, enemy.transform);
            B.Add<MeshRenderer>(box);
            return B.Add<EnemyIsVisible>(box);
        }

        // An enemy's two renderers (EnemyIsVisible listens on each for the engine's OnBecameVisible/Invisible): its body,
        // and a wide box around it that reaches the view before the enemy does; and its off-screen arrow on the HUD.
        public static void Enemy(GameObject enemy, EnemyIsVisible visible, EnemyIsVisible visibleBig)
        {
            visible.transform.localPosition = visibleBig.transform.localPosition = new Vector3(0, 1, 0);
            visible.transform.localScale = new Vector3(1, 2, 1);
            visibleBig.transform.localScale = new Vector3(6, 2, 6);
            var arrow = B.Ui(enemy.name + "Arrow");
            var exit = B.Add<UIExitLocation>(arrow, "_CanvasGroupLocation", B.Add<CanvasGroup>(arrow, "alpha", 0f), "_RectTransform", arrow.GetComponent<RectTransform>());
            exit.arrow = LevelPrefabs.Ui<Image>("Arrow", arrow.transform);
            B.Add<EnemyOffScreenIndicator>(enemy, "_exitLocationUI", exit);
        }

        static string Screen(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ")";

        // What the HUD shows: ammo (and reserve), slow-motion slider, crosshair on screen, off-screen arrows, points
        // (the boss's health bar is in Bosses.State); then the camera's place and the other players.
        public static string State()
        {
            var s = "";
            var hud = Object.FindObjectOfType<PlayerBaseHUD>();
            if (hud != null)
            {
                var ammo = (HudAmmoWeaponDisplayBase)B.Get(hud, "_ammoWeaponDisplay");
                var reserve = (CanvasGroup)B.Get(ammo, "_extraAmmoCanvas");
                var cross = (PlayerBaseUICrosshair)B.Get(hud, "_playerBaseUiCrosshair");
                s += ", hud [" + (((CanvasGroup)B.Get(ammo, "_MainCanvasGroup")).alpha > 0f ? "" : "hidden, ") + "ammo " + ((Text)B.Get(ammo, "_ammoDisplayText")).text
                     + (reserve.alpha > 0f ? " reserve " + ((Text)B.Get(ammo, "_extraAmmoDisplayText")).text : "")
                     + ", slow motion " + F(((Slider)B.Get(hud, "_slowmotionCanvasHudSlider")).value);
                if (Camera.main != null) s += ", crosshair on screen " + Screen(Camera.main.WorldToScreenPoint(cross.Position));
                var arrows = Object.FindObjectsOfType<EnemyOffScreenIndicator>().Where(i => i._exitLocationUI._CanvasGroupLocation.alpha > 0f)
                    .Select(i => i.name + " " + Screen(i._exitLocationUI.arrow.transform.position));
                s += ", arrows [" + string.Join(", ", arrows) + "]]";
            }
            foreach (var points in Object.FindObjectsOfType<_DORSARA.HUD.HeadsUpDisplayBase.HUDShowPlayerPoints>())
                if (points._textText01.Count > 1) s += ", points shown " + points._textText01[1].text;
            if (Camera.main != null && Object.FindObjectOfType<Cinemachine.CinemachineBrain>() != null) s += ", camera at " + V(Camera.main.transform.position);
            foreach (var p in Object.FindObjectsOfType<PlayerBase>().Where(p => p.PlayerId != 0))
                s += ", player " + p.PlayerId + " " + p.PlayerState + " at " + V(p.transform.position) + " crosshair " + V(p.CrosshairPosition)
                     + (p.WeaponMain != null ? ", weapon " + p.WeaponMain.WeaponItemData.ItemName + " clip " + p.WeaponMain.Clip : "");
            return s;
        }
    }
}
