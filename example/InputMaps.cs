using Rewired;

namespace Example
{
    // The map categories of player 0's actions, as the game's Rewired input manager holds them: "Default" for play,
    // "Menu" for the menus (GlobalGameStatistics.SetMenuLayout / SetGameLayout switch between them). An action that
    // both read is in both.
    public static class InputMaps
    {
        static readonly string[] Default = { "MoveX", "MoveY", "AimX", "AimY", "Fire01", "SlowMotion", "Back" };
        // Read in play and in the menus: Options (pause and resume), Use (restart when dead, the intro skip),
        // Reload and Fire02 (the level select's leaderboard and chapter buttons).
        static readonly string[] Both = { "Options", "Use", "Reload", "Fire02" };
        // Only the level select reads these.
        static readonly string[] Menu = { "Triangle", "LeftOneTrigger" };

        public static void Set()
        {
            var player = ReInput.players.GetPlayer(0);
            foreach (var a in Default) player.SetActionCategories(a, "Default");
            foreach (var a in Both) player.SetActionCategories(a, "Default", "Menu");
            foreach (var a in Menu) player.SetActionCategories(a, "Menu");
        }
    }
}
