using System.Linq;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using DORSARA;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The player's punch, weapon pickup and rumble, the level's weapon on the ground, and the controller UI:
    // gamepad glyphs on the menus' glyph buttons, the mouse-or-controller icons of the pickup prompt.
    public static class PlayerExtras
    {
        // On the ground of every level, south of the start: out of the enemies' sight and off the README's walks.
        public static readonly Vector3 LevelPickup = new Vector3(3, 0, -10);

        // The punch reaches an enemy beside the player (its hit box on the enemy layer); Use picks up a weapon at the feet.
        public static void AddTo(GameObject player)
        {
            B.Add<PlayerBaseCloseCombat>(player, "Range", 1.5f, "_LayerMask", (LayerMask)Layers.Mask(Layers.Enemy));
            B.Add<PlayerBaseItemPickup>(player, "_itemLayer", (LayerMask)Layers.Mask(Layers.Weapons));
            B.Add<PlayerBaseJoystickVibration>(player);
        }

        // A rifle lies on the floor with its prompt shown.
        public static void PlaceWeapon()
        {
            var weapon = Object.Instantiate((GameObject)Resources.Load("PickupRifleBase", typeof(GameObject)), LevelPickup + new Vector3(0, 0.1f, 0), Quaternion.identity);
            weapon.GetComponent<WeaponPickupUIBase>().IsOnGround = true;
        }

        // A glyph button of a menu (swipe, press, back, leaderboard): its image shows the gamepad glyph of its
        // button and hides while the mouse is in use.
        public static void Glyph(Button button)
        {
            var image = button.GetComponent<Image>();
            string n = button.name;
            var type = n.Contains("Right") ? GlobalGameEventsBase.GlyphSpriteBase.GlyphType.ButtonR1
                : n.Contains("Left") ? GlobalGameEventsBase.GlyphSpriteBase.GlyphType.ButtonL1
                : n.Contains("Back") ? GlobalGameEventsBase.GlyphSpriteBase.GlyphType.ButtonCircle
                : n.Contains("LeaderBoard") ? GlobalGameEventsBase.GlyphSpriteBase.GlyphType.ButtonTriangle
                : GlobalGameEventsBase.GlyphSpriteBase.GlyphType.ButtonCross;
            B.Add<ChangeControllerGlyphBase>(button.gameObject, "BaseImage", image, "Type", type);
            B.Add<HideButtonsMouseController>(button.gameObject, "_image", image);
        }

        // The pickup prompt shows the mouse icon or the controller icon.
        public static void MouseOrController(GameObject prompt)
        {
            B.Add<ImageSwitchDisplayMouse>(prompt, "_mouse", B.Add<CanvasGroup>(B.Ui("MouseIcon", prompt.transform)),
                "_controller", B.Add<CanvasGroup>(B.Ui("ControllerIcon", prompt.transform)));
        }

        // `controller gamepad|mouse`: input from that device, as Rewired reports it (the last active controller);
        // `controller` alone: what the controller UI shows.
        public static string Controller(string device)
        {
            if (device == "gamepad") ReInput.SetLastActiveController(ControllerType.Joystick);
            else if (device == "mouse") ReInput.SetLastActiveController(ControllerType.Mouse);
            else if (device != null) return "controller gamepad|mouse";
            var last = ReInput.players.GetPlayer(0).controllers.GetLastActiveController();
            var events = GlobalGameEventsBase.Instance;
            var s = "last active controller " + (last == null ? "none" : last.type.ToString()) + ", game reads " + events.LastUsedController;
            var glyphs = Object.FindObjectsOfType<ChangeControllerGlyphBase>()
                .Select(g => g.name + " " + SpriteName(g.BaseImage.sprite) + (g.BaseImage.color.a == 0 ? " hidden" : ""));
            s += ", glyphs [" + string.Join(", ", glyphs) + "]";
            var icons = Object.FindObjectsOfType<ImageSwitchDisplayMouse>().Select(i => i._mouse.alpha == 1 ? "mouse" : "controller");
            s += ", prompt icons [" + string.Join(", ", icons) + "]";
            return s + ", rumbles " + ReInput.players.GetPlayer(0).Vibrations.Count;
        }

        static string SpriteName(Sprite sprite)
        {
            var e = GlobalGameEventsBase.Instance;
            foreach (var g in new[] { e.ButtonCross, e.ButtonCircle, e.ButtonSquare, e.ButtonTriangle, e.ButtonL1, e.ButtonL2, e.ButtonR1, e.ButtonR2, e.AxisLeft, e.AxisRight })
            {
                if (sprite == g.KeyBoard) return "keyboard";
                if (sprite == g.SpriteXbox360) return "xbox";
                if (sprite == g.SpritePS4) return "ps4";
            }
            return "none";
        }
    }
}
