using System.Linq;
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The music of the scenes and the first level's prompts.
    // Music: each level holds the LevelMusic prefab (the nine tracks, looping, out through the "Music" group of the
    // mixer whose MusicVolume the setting drives) with its level's track; the first player keeps playing across
    // loads, the level clear fades it, and a stopped one starts again on the next load. The menu and the video
    // cutscenes hold a LevelMusicStop, which ends the level's track (the videos carry their own sound); a LevelMusic
    // of the menu's own would keep playing into the next level, whose track could then never start. The first scene's
    // menu music is IntroManagerStory's two backdrops.
    // Prompts: in the first level, a DisplayInfoPromptTrigger south of the start, off the level's paths, on the
    // Ignore Raycast layer: on load, while a weapon is to be picked and the player has points, it shows the weapon buy
    // prompt if he has bought no weapon, else the upgrade buy prompt if he has bought no upgrade; walking into it shows
    // the tutorial prompt.
    public static class MusicPrompts
    {
        const int IgnoreRaycast = 2;
        public static readonly Vector3 TutorialTriggerPosition = LevelScenes.PlayerStart + new Vector3(0, 0, -4);

        static readonly string[] ClipFields = { "_musicCasino", "_musicWarehouse", "_musicApartment", "_musicRestaurant", "_musicStreet",
            "_musicHotel", "_musicPangea", "_musicMarket", "_musicMoth" };

        // A placeholder track of two minutes.
        public static AudioClip Clip(string name) => AudioClip.Create(name, 44100 * 120, 2, 44100, false);

        // Called at the end of LevelScenes.Build: the level's music, and the prompts of the first level.
        public static void Level(LevelItemData level)
        {
            // the nine tracks in turn, from the first level's Warehouse
            var go = B.Go("LevelMusic");
            var source = B.Add<AudioSource>(go, "loop", true);
            var mixer = GlobalGameStatistics.Instance != null ? GlobalGameStatistics.Instance.audioMixerMusic : null;
            if (mixer != null) source.outputAudioMixerGroup = mixer.FindMatchingGroups("Music")[0];
            var music = B.Add<LevelMusic>(go, "MusicList", (LevelMusic.Playlist)((level.LevelIndex + 1) % ClipFields.Length));
            for (int i = 0; i < ClipFields.Length; i++) B.Set(music, ClipFields[i], Clip(((LevelMusic.Playlist)i).ToString()));

            if (level.LevelIndex == 0) Prompts();
        }

        // The menu and the video cutscenes: the running track ends here.
        public static void Stop() => B.Add<LevelMusicStop>(B.Go("LevelMusicStop"));

        static void Prompts()
        {
            var trigger = B.Go("TutorialTrigger", null, TutorialTriggerPosition);
            trigger.layer = IgnoreRaycast;
            var box = B.Add<BoxCollider>(trigger);
            box.isTrigger = true;
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(3, 2, 2);
            B.Add<DisplayInfoPromptTrigger>(trigger, "weaponInfo", true,
                "PromptGameObject", Prompt("TutorialPrompt", "DIVE WITH FIRE 2, SLOW DOWN TIME WITH SLOW MOTION", 1),
                "WeaponBuyPromptGameObject", Prompt("WeaponBuyPrompt", "YOU HAVE POINTS: BUY A WEAPON OR AN UPGRADE", 0),
                "UpgradeBuyPromptGameObject", Prompt("UpgradeBuyPrompt", "YOU HAVE POINTS: BUY AN UPGRADE", 0));
        }

        // A prompt prefab: a canvas whose panel slides in, holds and slides back (TutorialIndex 1-4 shows once per save).
        static GameObject Prompt(string name, string text, int tutorialIndex)
        {
            var go = B.Ui(name);
            B.Add<Canvas>(go);
            var panel = B.Ui("Panel", go.transform);
            B.Add<Text>(B.Ui("Text", panel.transform)).text = text;
            B.Add<DisplayInfoPromptBase>(go, "_rect", (RectTransform)panel.transform, "position", 200f, "waitTime", 3f,
                "TutorialIndex", tutorialIndex, "_CanvasGroup", B.Add<CanvasGroup>(go));
            return Engine.MakePrefab(go);
        }

        // For `state`: the track playing and the mixer's music volume, the prompts showing, a cutscene's intro text.
        public static string State()
        {
            var s = "";
            var music = Object.FindObjectsOfType<LevelMusic>().FirstOrDefault(m => m._audioSource != null && m._audioSource.isPlaying);
            if (music != null)
            {
                var src = music._audioSource;
                float db = 0f;
                bool mixed = src.outputAudioMixerGroup != null && src.outputAudioMixerGroup.audioMixer.GetFloat("MusicVolume", out db);
                s += ", music " + src.clip.name + " volume " + src.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (mixed ? " mixer MusicVolume " + db.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "");
            }
            var prompts = Object.FindObjectsOfType<DisplayInfoPromptBase>().Where(p => p._CanvasGroup.alpha > 0f).Select(p => p.name.Replace("(Clone)", ""));
            if (prompts.Any()) s += ", prompts [" + string.Join(", ", prompts) + "]";
            var intro = Object.FindObjectOfType<CutsceneTextIntroBase>();
            if (intro != null) s += ", intro text \"" + intro._Datetext.text + ": " + intro._text.text + "\"";
            return s;
        }
    }
}
