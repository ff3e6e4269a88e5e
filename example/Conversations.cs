using DORSARA;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // The bar scenes LevelDataBaseUI loads after a story level: a CutsceneConversationBase with one
    // ConversationSettingBase per level that leads there. The setting for the current level turns on its timeline
    // object, whose DialogueSystemTrigger (OnStart) starts the conversation; its DialogueSystemEvents end calls
    // ConverstationEnded, which fades out and loads the setting's LevelLoad (the level select).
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
                B.Add<DialogueSystemEvents>(timeline).conversationEvents.onConversationEnd.AddListener(_ => cut.ConverstationEnded());
                var partTwoCamera = B.Go("PartTwoCamera", s.transform);
                partTwoCamera.SetActive(false);
                settings[i] = B.Add<ConversationSettingBase>(s, "PlayableDirectors", timeline, "LevelLoad", Scenes.MainMenu, "TimeDate", "LEVEL " + (levels[i] + 1),
                    "LevelUnlockedActivate", levels[i], "Fadebetween", B.Add<CanvasGroup>(B.Ui("Fade", s.transform), "alpha", 0f), "PartTwoCamera", partTwoCamera);
            }
            cut._ConversationsSetting = settings;
            go.SetActive(true);
        }
    }
}
