/*
 * Builds every scene that is not a level: RegisterAll pairs each scene name with a builder that
 * SceneManager calls on load, so it must run before the first load. BuildFirst and StartAt both
 * create the persistent managers through BuildManagers; StartAt skips the intro and loads a named
 * scene directly. BuildFirst and BuildMenu share BuildMenuObjects, which wires the main menu, its
 * dialogs, the options panel and the level select to each other through closures and component
 * fields. Txt, Btn, Interact, Nav, Dialog and Challenges build the repeated UI pieces, and
 * BuildCutscene makes each video scene that returns to the menu.
 */
using System;
using System.Collections.Generic;
using _DORSARA.HUD.HeadsUpDisplayBase;
using _DORSARA.LevelEndScreen.Scripts;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using _DORSARA.MainMenuFinal.Scripts;
using Cinemachine;
using DORSARA;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    // The scenes that are not levels: the first scene (managers, Steam, intro and main menu), the main menu
    // with its level select and leaderboard, and the cutscenes the flow passes through.
    public static class Scenes
    {
        public const string First = "Intro";
        /// <summary>
        /// Also the scene every cutscene loads next, through the builders RegisterAll creates.
        /// </summary>
        public const string MainMenu = "MainMenuFinal";

        // Scenes that the scripts load on the way; each plays a short video and goes back to the menu.
        public static readonly string[] Cutscenes =
        {
            "Intro_Busted_01", "Cutscene02", "Cutscene03", "Cutscene04", "Cutscene05", "Cutscene06", "Cutscene07",
            "Cutscene08", "BarConversations", "BarConversationsDead"
        };

        /// <summary>
        /// Read each time a cutscene is built, so a new value applies from the next cutscene load
        /// on.
        /// </summary>
        public static float CutsceneSeconds = 3f;

        public static void RegisterAll()
        {
            SceneManager.RegisterScene(First, BuildFirst);
            SceneManager.RegisterScene(MainMenu, BuildMenu);
            // Each builder closes over its own copy of the name, and every one passes MainMenu as
            // the scene to load after the video.
            foreach (var name in Cutscenes) { var n = name; SceneManager.RegisterScene(n, () => BuildCutscene(n, MainMenu)); }
            Conversations.Register(); // the two bar scenes hold a conversation instead of a video
            InterRoom.Register(); // and "InterRoomScene01" is a room to walk and talk in
            // "Menu" gets the same builder as MainMenu, so loading either name builds the
            // identical menu.
            SceneManager.RegisterScene("Menu", BuildMenu);
            // StartAt matches a requested scene against the Scene field of each entry in
            // GameData.Levels.
            LevelScenes.Register();
        }

        // A try that begins behind the Steam launch check: the first scene's managers and its SteamManager with the
        // Steam client, kept for the whole run as the first scene keeps them, then the scene (a level as the level
        // select starts it: its index is the current level).
        public static void StartAt(string scene)
        {
            GameObject root = null;
            // root is set inside the callback, so it can only be used after Engine.Build returns.
            Engine.Build(() => root = BuildManagers());
            // Keeps the managers alive through the LoadScene below.
            UnityEngine.Object.DontDestroyOnLoad(root);
            Steam.BehindTheCheck();
            // Every level whose Scene equals the name sets CurrentLevel; if two matched, the later
            // one wins. A name that is not a level matches none and leaves CurrentLevel as the
            // managers set it.
            foreach (var level in GameData.Levels.LevelItemData)
                if (level.Scene == scene) GlobalGameStatistics.Instance.CurrentLevel = level.LevelIndex;
            SceneManager.LoadScene(scene);
        }

        // The persistent managers of the first scene (all but SteamShitBase).
        public static GameObject BuildManagers()
        {
            var root = B.Go("GlobalManagers");
            B.Add<DebugDontDestroyOnLoad>(root);
            var trophies = B.Add<TrophyPS4Base>(B.Go("Trophies", root.transform));
            var data = new GlobalGameStatistics.PlayerData(-50f);
            // Each slot gets its own index as LevelIndex, so slot 2 holds LevelIndex 2 and lookups
            // by index agree with the stats' contents.
            for (int i = 0; i < data.LevelData.Length; i++) data.LevelData[i] = new GlobalGameStatistics.LevelStats { LevelIndex = i };
            B.Add<GlobalGameStatistics>(root, "LevelPlayerListBase", GameData.Levels, "audioMixerMusic", new AudioMixer(),
                "_playerData", data, "_TrophyPs4Base", trophies);
            var events = B.Add<GlobalGameEventsBase>(root, "LastUsedController", GlobalGameEventsBase.LastController.MouseKeyBoard);
            // Each of the ten glyph fields gets four fresh Sprites. PlayerExtras.SpriteName walks
            // the same ten fields and compares by reference, so an image's sprite can be told
            // apart by device.
            foreach (var f in new[] { "ButtonCross", "ButtonCircle", "ButtonSquare", "ButtonTriangle", "ButtonL1", "ButtonL2", "ButtonR1", "ButtonR2", "AxisLeft", "AxisRight" })
                B.Set(events, f, new GlobalGameEventsBase.GlyphSpriteBase { SpriteXbox360 = new Sprite(), SpriteXboxOne = new Sprite(), SpritePS4 = new Sprite(), KeyBoard = new Sprite() });
            // A bare UI object turned into a prefab, so the alert field is never null.
            events.ControllerDisconnectAlertPrefab = Engine.MakePrefab(B.Ui("ControllerDisconnectAlert"));
            B.Add<GlobalEventsBase>(root);
            InputMaps.Set();
            // The EventSystem with its StandaloneInputModule hangs under the persistent root, so
            // menu buttons in later scenes still get input without building their own.
            var es = B.Go("EventSystem", root.transform);
            B.Add<EventSystem>(es);
            B.Add<StandaloneInputModule>(es);
            return root;
        }

        // Build index 0: managers, the Steam client and its launch check, the intro and the main menu.
        static void BuildFirst()
        {
            if (SteamShitBase.Instance == null) // a try of this scene has them already, behind the launch check
            {
                BuildManagers();
                // Created only with the managers, so a second load of this scene reuses the
                // existing instance.
                B.Add<SteamShitBase>(B.Go("SteamManager"), "AppId", 480u);
            }
            // Outside the check, so one is built on every load of this scene and is not under the
            // persistent root.
            B.Add<GlobalEnemyManager>(B.Go("GlobalEnemyManager"));

            // The menu camera and the video camera are both handed to IntroManagerStory, which
            // switches between them.
            var menuCam = MainCamera();
            var videoCam = B.Add<Camera>(B.Go("VideoCamera"));
            var video = B.Add<VideoPlayer>(videoCam.gameObject, "clip", new VideoClip("IntroStory", 54));
            var intro = B.Go("IntroManager");
            var canvas = B.Add<Canvas>(B.Ui("IntroMenuCanvas"));
            var start = B.Add<MenuStart>(B.Ui("MenuStart", canvas.transform));
            // PRESS START gets no click handler here; it is only the object MenuStart focuses.
            start.ButtonFocus = Btn("PressStartButton", start.transform, "PRESS START", null).gameObject;
            // MenuStart starts hidden and is handed to IntroManagerStory both as mainMenuView and
            // as LevelMenu.
            start.gameObject.SetActive(false);
            B.Add<IntroManagerStory>(intro, "videoCamera", videoCam, "menuCamera", menuCam, "video", video, "mainMenuView", start,
                "menuCanvas", canvas, "LevelMenu", start.gameObject,
                "backrop01", B.Add<AudioSource>(B.Go("Backdrop01", intro.transform), "clip", MusicPrompts.Clip("Backdrop01"), "loop", true),
                "backrop02", B.Add<AudioSource>(B.Go("Backdrop02", intro.transform), "clip", MusicPrompts.Clip("Backdrop02"), "loop", true));
            // The first scene carries the same full menu objects that BuildMenu builds for
            // MainMenuFinal.
            BuildMenuObjects();
        }

        // "MainMenuFinal": main menu, level select, leaderboard.
        static void BuildMenu()
        {
            MainCamera();
            BuildMenuObjects();
            MusicPrompts.Stop(); // a level's track ends at the menu
        }

        static Camera MainCamera()
        {
            // Twenty units above the origin and pitched 90 degrees, so it looks straight down. The
            // MainCamera tag lets Camera.main find it.
            var cam = B.Go("Main Camera", null, new Vector3(0, 20, 0));
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            var c = B.Add<Camera>(cam);
            return c;
        }

        static void BuildMenuObjects()
        {
            var canvas = B.Add<Canvas>(B.Ui("MenuCanvas"));
            var ct = canvas.transform;

            // main menu
            var menuGo = B.Ui("MainMenu", ct);
            var select = B.Add<SelectMainMenuBase>(menuGo);
            // Menu layout values, read by MainMenuManagerBase.
            var menu = B.Add<MainMenuManagerBase>(menuGo, "menuPosition", -215f, "ButtonDistance", 50f, "LogoPosition", 0f);
            var cont = Btn("ContinueButton", menuGo.transform, "CONTINUE", null);
            var newGame = Btn("NewGameButton", menuGo.transform, "NEW GAME", null);
            var options = Btn("OptionsButton", menuGo.transform, "OPTIONS", null);
            var exit = Btn("ExitButton", menuGo.transform, "EXIT", menu.ExitGame);
            // Button order is Continue, New Game, Options, Exit. The selector gets a separate copy
            // of the list, and the menu gets a list of the buttons' RectTransforms.
            var menuButtons = new List<Button> { cont, newGame, options, exit };
            B.Set(select, "_camera", B.Add<CinemachineVirtualCamera>(B.Go("MainMenuCam")));
            B.Set(select, "_buttons", new List<Button>(menuButtons));
            // New Game is the button selected first.
            B.Set(select, "_standardFirst", newGame.gameObject);
            B.Set(menu, "_rectMainLogo", (RectTransform)B.Ui("Logo", menuGo.transform).transform);
            B.Set(menu, "_rectButtons", menuButtons.ConvertAll(b => (RectTransform)b.transform));
            // Glyph-only buttons: no click action, only a gamepad glyph chosen from each name.
            menu._swipeRight = Interact("SwipeRightButton", menuGo.transform, null);
            menu._swipeLeft = Interact("SwipeLeftButton", menuGo.transform, null);
            menu._press = Interact("PressButton", menuGo.transform, null);
            menu._back = Interact("MenuBackButton", menuGo.transform, null);

            // new game: pick a difficulty, then confirm an overwrite if that difficulty has a save
            var newDialog = Dialog("NewGameDialog", ct, out var newBox);
            // For d = 1 this makes NewEasyButton, labelled EASY, which passes difficulty 1.
            var diffButtons = new List<Button>();
            string[] diffNames = { "Easy", "Normal", "Hard" };
            for (int d = 1; d <= 3; d++)
            {
                // A for-loop variable is shared by all iterations. Without this copy every closure
                // would see d after the loop (4) and pass difficulty 4.
                int diff = d;
                diffButtons.Add(Btn("New" + diffNames[d - 1] + "Button", newBox, diffNames[d - 1].ToUpper(), () =>
                {
                    menu.SetDifficultyOnButton(diff);
                    menu.StartFirstLevel(newGame.gameObject);
                }));
            }
            Btn("NewBackButton", newBox, "BACK", menu.CancelConfirmDifficulty);
            // Index 1 is the Normal button, focused when the dialog opens.
            newDialog.SelectedButton = diffButtons[1].gameObject;
            menu.ConfirmNewDifficulty = newDialog;

            var overwrite = Dialog("OverwriteDialog", ct, out var owBox);
            overwrite.SelectedButton = Btn("OverwriteYesButton", owBox, "YES", menu.ConfirmedStartNewGame).gameObject;
            Btn("OverwriteNoButton", owBox, "NO", menu.CancelConfirmNewGame);
            menu.ConfirmNewGame = overwrite;

            // continue: pick the difficulty whose save to load, then the level select opens
            var contDialog = Dialog("ContinueDialog", ct, out var cBox);
            // Declared before the closures so the Continue buttons can capture it. It is assigned
            // by the last line of this method, before any click can run; without that assignment a
            // difficulty click would hit a null reference.
            LevelSelectionMenuFinalBase levelSelect = null;
            var contButtons = new Button[3];
            for (int d = 1; d <= 3; d++)
            {
                int diff = d;
                contButtons[d - 1] = Btn("Continue" + diffNames[d - 1] + "Button", cBox, diffNames[d - 1].ToUpper(), () =>
                {
                    menu.ContinueGame(diff);
                    select.Deactivate(cont.gameObject);
                    // Load the chosen save, hide the main menu, then lock the level select's tiles
                    // for that save.
                    levelSelect.ContinueGameAndLockLevels();
                });
                // All three start hidden; the menu holds them as EasyBtn, MediumBtn and HardBtn
                // below.
                contButtons[d - 1].gameObject.SetActive(false);
            }
            Btn("ContinueBackButton", cBox, "BACK", menu.CancelContinueDifficulty);
            contDialog.SetSelectedDelayButton = true;
            // The dialog receives all three buttons as the candidates it may select.
            contDialog.selectedObjetList = Array.ConvertAll(contButtons, b => b.gameObject);
            menu.ConfirmNewDifficulty = newDialog;
            menu.ContinueNewDifficulty = contDialog;
            menu.EasyBtn = contButtons[0]; menu.MediumBtn = contButtons[1]; menu.HardBtn = contButtons[2];
            // Continue and New Game were built with no action, so their handlers are added here,
            // once the dialogs they open exist.
            cont.onClick.AddListener(() => menu.ContinueGameAfterDifficulty(cont.gameObject));
            newGame.onClick.AddListener(() => menu.StartFirstLevelWithDifficulty(newGame.gameObject));

            // options and settings
            var opt = Options.Panel(ct, out var optBack);
            optBack.onClick.AddListener(select.Activate);
            // Hide the main menu, then open the options panel. Its back button, above, reactivates
            // the main menu.
            options.onClick.AddListener(() => { select.Deactivate(options.gameObject); opt.Activate(options.gameObject); });

            levelSelect = BuildLevelSelect(ct, select);
        }

        static LevelSelectionMenuFinalBase BuildLevelSelect(Transform ct, SelectMainMenuBase mainMenu)
        {
            var go = B.Ui("LevelSelect", ct);
            var ls = B.Add<LevelSelectionMenuFinalBase>(go, "offsetx", 150f, "windowGap", 20f);
            // One virtual camera and one canvas per chapter, five in all, in the same index order.
            var cams = new CinemachineVirtualCamera[5];
            var canvases = new Canvas[5];
            for (int i = 0; i < 5; i++)
            {
                cams[i] = B.Add<CinemachineVirtualCamera>(B.Go("ChapterCam" + i));
                canvases[i] = B.Add<Canvas>(B.Ui("ChapterCanvas" + i, go.transform));
            }

            // the level tile, instantiated once per level
            var tile = B.Ui("LevelButton");
            var lockImage = B.Ui("Locked", tile.transform);
            var unlock = B.Ui("UnlockNotice", tile.transform);
            var unlockBase = B.Add<ShowLevelUnlockBase>(unlock, "_rectTransform", unlock.transform, "_canvasGroup", B.Add<CanvasGroup>(unlock, "alpha", 0f),
                "_audioSource", B.Add<AudioSource>(unlock), "_audioSourceConfirm", B.Add<AudioSource>(B.Go("ConfirmSound", unlock.transform)),
                "_text", Txt("UnlockText", unlock.transform, ""));
            B.Add<Image>(tile);
            var tileButton = B.Add<Button>(tile);
            B.Add<EventTrigger>(tile);
            B.Add<LevelSelectionWindowBase>(tile, "_button", tileButton, "_lockedImage", B.Add<CanvasGroup>(lockImage),
                "_challengeSystemDisplay", Challenges(tile.transform), "_nameText", Txt("Name", tile.transform, ""),
                "_challengeText", Txt("ChallengeText", tile.transform, "CHALLENGES"), "_levelPreview", B.Add<Image>(B.Ui("Preview", tile.transform)),
                "_unlockConfirm", unlockBase);
            // The tile object itself is what the level select receives in _leveButtons.
            Engine.MakePrefab(tile);

            var info = B.Ui("LevelInfo", ct);
            var display = B.Add<LevelSelectionInfoDisplayBase>(info, "_CanvasGroup", B.Add<CanvasGroup>(info, "alpha", 0f, "interactable", false),
                "_levelName", Txt("LevelName", info.transform, ""), "_levelNameLocation", Txt("LevelLocation", info.transform, ""),
                "_levelNameLocationChinese", Txt("LevelLocationChinese", info.transform, ""), "_bestTime", Txt("BestTime", info.transform, ""),
                "_levelImage", B.Add<Image>(B.Ui("LevelImage", info.transform)), "_challengeSystemDisplay", Challenges(info.transform));
            Btn("StartLevelButton", info.transform, "START LEVEL", ls.StartLevel);
            Btn("InfoBackButton", info.transform, "BACK", ls.HideLevelDisplayInfoClick);

            var navRight = Nav("NavRightButton", go.transform, NavigationButtonInteractBase.Direction.Right, ls.MoveScreenRight);
            var navLeft = Nav("NavLeftButton", go.transform, NavigationButtonInteractBase.Direction.Left, ls.MoveScreenLeft);

            // points counter
            var points = B.Ui("Points", go.transform);
            var hud = B.Add<HUDShowPlayerPoints>(points, "_mainRectTransform", points.transform, "_mainCanvasGroup", B.Add<CanvasGroup>(points),
                "_displayText", Txt("PointsLabel", points.transform, "POINTS"), "_updateOverLay", B.Add<CanvasGroup>(B.Ui("PointsFlash", points.transform)));
            // Three point slots, added to three parallel lists at the same index. Only the middle
            // one shows: i = 0 gets alpha 0, i = 1 gets 1, i = 2 gets 0.
            for (int i = 0; i < 3; i++)
            {
                var slot = Txt("PointsSlot" + i, points.transform, "");
                hud._text01.Add((RectTransform)slot.transform);
                hud._textText01.Add(slot);
                hud._text01Canvas.Add(B.Add<CanvasGroup>(slot.gameObject, "alpha", i == 1 ? 1f : 0f));
            }

            // leaderboard view (opened from the level info with the Steam client)
            var boardGo = B.Ui("LeaderBoard", ct);
            // One scoreboard row prefab, passed to the leaderboard as _scoreboardLinePrefab.
            var line = B.Ui("ScoreboardLine");
            B.Add<ScoreboardLine>(line, "_textRank", Txt("Rank", line.transform, ""), "_textName", Txt("PlayerName", line.transform, ""),
                "_textScore", Txt("Score", line.transform, ""), "_image", B.Add<Image>(line));
            Engine.MakePrefab(line);
            var scroll = B.Ui("ScrollList", boardGo.transform);
            var board = B.Add<GlobalLeaderBoardBase>(boardGo, "_textScore", Txt("Score0", boardGo.transform, ""), "_textScore1", Txt("Score1", boardGo.transform, ""),
                "_textScore2", Txt("Score2", boardGo.transform, ""), "_Canvas", B.Add<Canvas>(boardGo), "ScrollList", scroll,
                "_LoadingCanvasGroup", B.Add<CanvasGroup>(B.Ui("Loading", boardGo.transform)), "ErrorScreen", B.Add<CanvasGroup>(B.Ui("Error", boardGo.transform), "alpha", 0f),
                "Selectedscroll", scroll, "_scoreboardLinePrefab", line,
                "leaderboardTypeName", Txt("BoardTypeName", boardGo.transform, "TOP 100"), "leaderboardTypeSelect", Txt("BoardTypeSelect", boardGo.transform, "SHOW USER RANK"),
                "scrollRect", B.Add<ScrollRect>(scroll));
            // Hidden until ShowLeaderBoard opens it from the level info.
            boardGo.SetActive(false);

            B.Set(ls, "_levelPlayerList", GameData.Levels);
            B.Set(ls, "_camera", cams);
            B.Set(ls, "_leveButtons", tile);
            B.Set(ls, "_levelCanvas", canvases);
            B.Set(ls, "_displayBase", display);
            B.Set(ls, "_navRight", navRight);
            B.Set(ls, "_navLeft", navLeft);
            B.Set(ls, "_selectBase", Interact("SelectButton", go.transform, null));
            B.Set(ls, "_backBase", Interact("BackButton", go.transform, ls.OnCancelClicked));
            // The leaderboard button sits on the level info panel, not on the level select, so it
            // is reachable only while a level is shown.
            B.Set(ls, "_leaderBoardBase", Interact("LeaderBoardButton", info.transform, ls.ShowLeaderBoard));
            B.Set(ls, "_pointBase", B.Add<UIFadeObjectBase>(points, "_canvasGroup", points.GetComponent<CanvasGroup>()));
            B.Set(ls, "_hudShowPlayerPoints", hud);
            B.Set(ls, "_levelStartText", Txt("LevelStartText", go.transform, "SELECT"));
            B.Set(ls, "_highScorePs4Base", board);
            B.Set(ls, "_leaderBoardDisplayLeft", Txt("BoardLeft", boardGo.transform, "SHOW USER RANK"));
            B.Set(ls, "_leaderBoardDisplayRight", Txt("BoardRight", boardGo.transform, "SHOW FRIENDS"));
            B.Set(ls, "_leaderBoardDisplayCurrent", Txt("BoardCurrent", boardGo.transform, "TOP 100"));
            ls.MainMenu = mainMenu;
            ls._leaderBoardAlpha = board._LoadingCanvasGroup; // the side buttons switch boards once the list has loaded
            ls._leaderBoardObject = boardGo;
            return ls;
        }

        // A cutscene: a short video whose end (or the skip button) loads the next scene, with the current level's intro text.
        static void BuildCutscene(string name, string next)
        {
            MainCamera();
            var go = B.Go("Cutscene");
            // The clip is named after its scene and lasts CutsceneSeconds.
            var video = B.Add<VideoPlayer>(go, "clip", new VideoClip(name, CutsceneSeconds));
            // next is MainMenu for every cutscene registered in RegisterAll.
            var cut = B.Add<CutsceneVideoPlayerBase>(go, "_VideoPlayer", video, "LevelToLoad", next);
            var canvas = B.Add<Canvas>(B.Ui("CutsceneCanvas"));
            Btn("SkipButton", canvas.transform, "SKIP", cut.SkipCutscene);
            MusicPrompts.Stop(); // the video carries its own sound
            B.Add<CutsceneTextIntroBase>(go, "_text", Txt("IntroText", canvas.transform, ""), "_Datetext", Txt("DateText", canvas.transform, ""),
                "_IntroTexts", Array.ConvertAll(GameData.Levels.LevelItemData, l => new CutsceneTextIntroBase.IntroText { Index = l.LevelIndex, Text = l.LevelNameLocation, DateText = "LEVEL " + (l.LevelIndex + 1) }));
            World.Cutscene(); // its camera rig and post effects
        }

        // ---- small UI pieces ----

        internal static Text Txt(string name, Transform parent, string text)
        {
            var t = B.Add<Text>(B.Ui(name, parent));
            t.text = text;
            return t;
        }

        /// <summary>
        /// Each button has an Image, a CanvasGroup that Interact and Nav reuse, and a child Label.
        /// A null onClick adds no listener, so the caller can attach one later.
        /// </summary>
        internal static Button Btn(string name, Transform parent, string label, Action onClick)
        {
            var go = B.Ui(name, parent);
            B.Add<Image>(go);
            B.Add<CanvasGroup>(go);
            var b = B.Add<Button>(go);
            Txt("Label", go.transform, label);
            // Wrapped in a lambda because onClick takes a UnityAction, not an Action.
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        static ButtonInteractBase Interact(string name, Transform parent, Action onClick)
        {
            // The label is the object's own name.
            var b = Btn(name, parent, name, onClick);
            // The glyph is picked from the name: SwipeRightButton gets R1, MenuBackButton and
            // BackButton get Circle, LeaderBoardButton gets Triangle, and PressButton and
            // SelectButton fall through to Cross.
            PlayerExtras.Glyph(b);
            return B.Add<ButtonInteractBase>(b.gameObject, "_button", b, "_canvasGroup", b.GetComponent<CanvasGroup>());
        }

        static NavigationButtonInteractBase Nav(string name, Transform parent, NavigationButtonInteractBase.Direction dir, Action move)
        {
            // The label is ">" for Right and "<" for Left, and move runs on each click.
            var b = Btn(name, parent, dir == NavigationButtonInteractBase.Direction.Right ? ">" : "<", move);
            var nav = B.Add<NavigationButtonInteractBase>(b.gameObject, "_button", b, "_canvasGroup", b.GetComponent<CanvasGroup>(),
                "_arrow", (RectTransform)B.Ui("Arrow", b.transform).transform, "_direction", dir);
            // The press animation is a second listener beside the move.
            b.onClick.AddListener(nav.DoPressAnimation);
            return nav;
        }

        static DialogConfirmBase Dialog(string name, Transform parent, out Transform box)
        {
            var go = B.Ui(name, parent);
            // The box is the dialog itself, so its buttons sit directly under the object whose
            // CanvasGroup shows and hides them.
            box = go.transform;
            // Starts invisible, not interactable and not blocking raycasts, so the menu behind it
            // can still be clicked until the dialog is shown.
            return B.Add<DialogConfirmBase>(go, "_CanvasGroup", B.Add<CanvasGroup>(go, "alpha", 0f, "interactable", false, "blocksRaycasts", false));
        }

        static ChallengeSystemDisplayBase[] Challenges(Transform parent)
        {
            // Fixed order Time, SlowMo, OneShot, so index i is the same challenge on every tile
            // and on the info panel.
            var types = new[] { ChallengeSystemDisplayBase.ChallengeType.Time, ChallengeSystemDisplayBase.ChallengeType.SlowMo, ChallengeSystemDisplayBase.ChallengeType.OneShot };
            var list = new ChallengeSystemDisplayBase[3];
            for (int i = 0; i < 3; i++)
            {
                var go = B.Ui("Challenge" + types[i], parent);
                // The name text is the type upper-cased (TIME, SLOWMO, ONESHOT). The points text
                // starts at "1", and the whole display's CanvasGroup goes in _canvas.
                list[i] = B.Add<ChallengeSystemDisplayBase>(go, "Type", types[i], "_icon", B.Add<Image>(go), "_nameText", Txt("Name", go.transform, types[i].ToString().ToUpper()),
                    "_descriptionText", Txt("Description", go.transform, ""), "_pointsText", Txt("Points", go.transform, "1"),
                    "_completeIcon", B.Add<Image>(B.Ui("Complete", go.transform)), "_notCompleteIcon", B.Add<Image>(B.Ui("NotComplete", go.transform)),
                    "_completeBackground", B.Add<Image>(B.Ui("Background", go.transform)), "_mainRect", go.transform, "_canvas", B.Add<CanvasGroup>(go));
            }
            return list;
        }
    }
}
