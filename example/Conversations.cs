using DORSARA;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // The bar scenes LevelDataBaseUI loads after a story level: a CutsceneConversationBase with one
    // ConversationSettingBase per level that leads there. The setting for the current level turns on its timeline
    // object, whose DialogueSystemTrigger (OnStart) starts the conversation; its DialogueSystemEvents end calls
    // ConverstationEnded (after Level 5, through the character's walk into the door), which fades out and loads the
    // setting's LevelLoad (the level select).
    // The conversation UI's continue button (_conButton, "ContinueConversation") ends the conversation, as the
    // Dialogue System's UI does on its last line.
    public static class Conversations
    {
        public static void Register()
        {
            SceneManager.RegisterScene("BarConversations", () => Build(4, 11, 16, 24, 28));
            SceneManager.RegisterScene("BarConversationsDead", () => Build(33));
        }

        static void Build(params int[] levels)
        {
            var cam = B.Go("Main Camera", null, new Vector3(0, 2, -5));
            cam.tag = "MainCamera";
            var cameraOne = B.Add<Camera>(cam);
            // the level's kill cam leaves time slowed; the bar runs at full speed
            B.Add<EndSlowmotionBase>(B.Go("EndSlowmotion"));

            var go = B.Go("CutsceneConversation");
            go.SetActive(false);
            var canvas = B.Ui("ConversationCanvas", go.transform);
            B.Add<Canvas>(canvas);
            var date = B.Add<Text>(B.Ui("DateTime", canvas.transform));
            var button = B.Add<Button>(B.Ui("ContinueConversation", canvas.transform));
            B.Add<Text>(B.Ui("Label", button.transform)).text = "CONTINUE";
            button.onClick.AddListener(DialogueManager.StopConversation);

            var cut = B.Add<CutsceneConversationBase>(go, "_dateTimeText", date, "_fadeout", B.Add<PlayableDirector>(B.Go("FadeOut", go.transform)),
                "CameraOne", cameraOne, "CameraTwo", B.Add<Camera>(B.Go("CameraTwo", go.transform)), "_conButton", button,
                "_playableDirectors", new GameObject[0], "_timeDate", new string[0], "_levelload", new string[0]);
            var settings = new ConversationSettingBase[levels.Length];
            for (int i = 0; i < levels.Length; i++)
            {
                var s = B.Go("Conversation" + levels[i], go.transform);
                var timeline = B.Go("Timeline", s.transform);
                timeline.SetActive(false);
                B.Add<PlayableDirector>(timeline);
                B.Add<DialogueSystemTrigger>(timeline, "trigger", DialogueTriggerEvent.OnStart, "conversation", "Bar Level" + (levels[i] + 1));
                var end = B.Add<DialogueSystemEvents>(timeline).conversationEvents.onConversationEnd;
                if (levels[i] == 4) Walk(timeline.transform, cut, end);
                else end.AddListener(_ => cut.ConverstationEnded());
                var partTwoCamera = B.Go("PartTwoCamera", s.transform);
                partTwoCamera.SetActive(false);
                settings[i] = B.Add<ConversationSettingBase>(s, "PlayableDirectors", timeline, "LevelLoad", Scenes.MainMenu, "TimeDate", "LEVEL " + (levels[i] + 1),
                    "LevelUnlockedActivate", levels[i], "Fadebetween", B.Add<CanvasGroup>(B.Ui("Fade", s.transform), "alpha", 0f), "PartTwoCamera", partTwoCamera);
            }
            cut._ConversationsSetting = settings;
            go.SetActive(true);
        }

        // Level 5's bar: the conversation's end starts the character's walk to the door (MoveCharacterCutscene, which the
        // timeline calls); the door's trigger (CutsceneEnterTriggerBase) ends the cutscene when the character enters it.
        static void Walk(Transform timeline, CutsceneConversationBase cut, DialogueSystemEvents.TransformEvent end)
        {
            var character = B.Go("BarCharacter", timeline, new Vector3(-1, 0, 0));
            var body = B.Add<BoxCollider>(character);
            body.center = new Vector3(0, 1, 0);
            body.size = new Vector3(0.6f, 1.8f, 0.6f);
            B.Add<Rigidbody>(character).isKinematic = true; // the moving body the trigger feels
            var door = B.Go("BarDoor", timeline, new Vector3(1.5f, 0, 0));
            var trigger = B.Add<BoxCollider>(door);
            trigger.isTrigger = true;
            trigger.center = new Vector3(0, 1, 0);
            trigger.size = new Vector3(0.5f, 2, 1);
            B.Add<CutsceneEnterTriggerBase>(door, "_Conversation", cut, "_AudioSource", B.Add<AudioSource>(door, "clip", AudioClip.Create("BarDoor", 44100, 1, 44100, false)));
            var walk = B.Add<MoveCharacterCutscene>(character, "_MeshAgent", B.Add<NavMeshAgent>(character), "_Animator", B.Add<Animator>(character),
                "_target", door.transform, "_AudioSource", B.Add<AudioSource>(character), "AnimationsSpeed", 0.5f);
            end.AddListener(_ => walk.MoveToDestination());
        }
    }
}
