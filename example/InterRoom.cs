using DORSARA;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // "InterRoomScene01", which LevelDataBaseUI loads after the first clear of level 2: a room without weapons.
    // The level's player (frozen until the short intro timeline enables its CutsceneActivatePlayer) with
    // PlayerDialogue and PlayerBaseExitLevelPrompt; a DialogueBase character beside the start on the Prompt layer,
    // whose conversation end enables the exit (an ExitLevelPromptBase to the level select) and, through its
    // DialogueSystemEvents, gives control back. The conversation UI's continue button ends the conversation.
    public static class InterRoom
    {
        public const string Name = "InterRoomScene01";
        public static readonly Vector3 CharacterPosition = LevelScenes.PlayerStart + new Vector3(1.2f, 0, 0);
        public static readonly Vector3 ExitPosition = new Vector3(0, 0, 6);
        public static float IntroSeconds = 0.2f;

        public static void Register() => SceneManager.RegisterScene(Name, Build);

        static void Build()
        {
            var layers = B.Add<LayersHelper>(B.Go("LayersHelper"));
            layers.playerLayer = Layers.Mask(Layers.Player);
            layers.obstacleLayer = Layers.Mask(Layers.Obstacle);
            layers.staticLayer = Layers.Mask(Layers.Obstacle, Layers.Floor);
            B.Add<GlobalEnemyManager>(B.Go("GlobalEnemyManager"));
            var cam = B.Go("Main Camera", null, new Vector3(0, 20.3f, 0));
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            B.Add<Camera>(cam).nearClipPlane = 0.3f;
            if (EventSystem.current == null)
            {
                var es = B.Go("EventSystem");
                B.Add<EventSystem>(es);
                B.Add<StandaloneInputModule>(es);
            }
            var floor = B.Go("Floor", null, new Vector3(0, -0.5f, 0));
            floor.layer = Layers.Floor;
            B.Add<BoxCollider>(floor).size = new Vector3(20, 1, 20);
            // the walls, so the walk to the exit stays on the floor
            foreach (var (pos, size) in new[] { (new Vector3(0, 1.5f, 10), new Vector3(20, 3, 1)), (new Vector3(0, 1.5f, -10), new Vector3(20, 3, 1)),
                (new Vector3(10, 1.5f, 0), new Vector3(1, 3, 20)), (new Vector3(-10, 1.5f, 0), new Vector3(1, 3, 20)) })
            {
                var wall = B.Go("Wall", null, pos);
                wall.layer = Layers.Obstacle;
                B.Add<BoxCollider>(wall).size = size;
            }

            var player = LevelScenes.BuildPlayer(nonWeaponLevel: true);
            var pb = player.GetComponent<PlayerBase>();
            var promptMask = (LayerMask)Layers.Mask(Layers.Prompt);
            B.Add<PlayerDialogue>(player, "_player", pb, "_itemLayer", promptMask);
            B.Add<PlayerBaseExitLevelPrompt>(player, "_player", pb, "_itemLayer", promptMask);

            // the intro: a timeline whose end enables the object that gives the player control
            var activate = B.Go("ActivatePlayer");
            activate.SetActive(false);
            B.Add<CutsceneActivatePlayer>(activate, "_PlayerBase", pb);
            var intro = B.Add<PlayableDirector>(B.Go("IntroTimeline"));
            intro.playableAsset = ScriptableObject.CreateInstance<PlayableAsset>();
            intro.playableAsset.duration = IntroSeconds;
            intro.stopped += _ => activate.SetActive(true);
            intro.Play(); // playOnAwake

            // the way on, enabled when the conversation ends
            var exit = Trigger("Exit", ExitPosition, new Vector3(2, 2, 1));
            B.Add<ExitLevelPromptBase>(exit, "LevelName", new[] { Scenes.MainMenu, Scenes.MainMenu });
            exit.SetActive(false);

            var character = Trigger("Character", CharacterPosition, new Vector3(1, 2, 1));
            var prompt = B.Ui("UsePrompt", character.transform);
            B.Add<Text>(prompt).text = "TALK";
            var dialogue = B.Add<DialogueBase>(character, "_DialogueSystemTrigger", B.Add<ConversationTrigger>(character, "conversation", "InterRoom01"),
                "_EnableGameObjects", B.Add<EnableGameObjects>(character, "GameObjects", new[] { exit }), "promtCanvas", B.Add<CanvasGroup>(prompt));
            B.Add<DialogueSystemEvents>(character).conversationEvents.onConversationEnd.AddListener(_ => dialogue.ConversationEnded());

            var canvas = B.Ui("ConversationCanvas");
            B.Add<Canvas>(canvas);
            var button = B.Add<Button>(B.Ui("ContinueConversation", canvas.transform));
            B.Add<Text>(B.Ui("Label", button.transform)).text = "CONTINUE";
            button.onClick.AddListener(DialogueManager.StopConversation);
        }

        // A trigger box on the Prompt layer, standing on the floor.
        static GameObject Trigger(string name, Vector3 pos, Vector3 size)
        {
            var go = B.Go(name, null, pos);
            go.layer = Layers.Prompt;
            var box = B.Add<BoxCollider>(go);
            box.isTrigger = true;
            box.center = new Vector3(0, size.y / 2, 0);
            box.size = size;
            return go;
        }
    }
}
