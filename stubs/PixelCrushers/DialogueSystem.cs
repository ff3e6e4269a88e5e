// Stand-in for Pixel Crushers' Dialogue System (PixelCrushers.DialogueSystem): no dialogue UI runs. A started
// conversation is recorded on DialogueManager until the host stops it; start and stop send OnConversationStart /
// OnConversationEnd to the participants, as the real system does. Cleared on Engine.Reset.
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    public enum DialogueTriggerEvent { OnStart = 16, OnUse = 32 }

    public class DialogueTriggerEventAttribute : PropertyAttribute
    {
    }

    public class DialogueDatabase : ScriptableObject
    {
    }

    public static class DialogueManager
    {
        public static bool isConversationActive { get; private set; }
        public static string lastConversationStarted { get; private set; }
        public static Transform currentActor { get; private set; }
        public static Transform currentConversant { get; private set; }

        static DialogueManager()
        {
            Engine.Resetting += () =>
            {
                isConversationActive = false;
                lastConversationStarted = null;
                currentActor = currentConversant = null;
            };
        }

        // Only one conversation at a time: starting another stops the active one first.
        public static void StartConversation(string title, Transform actor, Transform conversant)
        {
            if (isConversationActive) StopConversation();
            lastConversationStarted = title;
            currentActor = actor;
            currentConversant = conversant;
            isConversationActive = true;
            Inform("OnConversationStart");
        }

        public static void StopConversation()
        {
            if (!isConversationActive) return;
            isConversationActive = false;
            Inform("OnConversationEnd");
            currentActor = currentConversant = null;
        }

        private static void Inform(string message)
        {
            Transform actor = currentActor, conversant = currentConversant;
            if (actor != null) actor.gameObject.SendMessage(message, conversant != null ? conversant : actor, SendMessageOptions.DontRequireReceiver);
            if (conversant != null && conversant != actor) conversant.gameObject.SendMessage(message, actor != null ? actor : conversant, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class ConversationTrigger : MonoBehaviour
    {
        public string conversation = "";

        public void TryStartConversation(Transform actor)
        {
            DialogueManager.StartConversation(conversation, actor, transform);
        }
    }

    public class DialogueSystemTrigger : MonoBehaviour
    {
        public DialogueTriggerEvent trigger = DialogueTriggerEvent.OnUse;
        public string conversation = "";

        // As in the real trigger, Start fires only when the trigger event is OnStart.
        public void Start()
        {
            if (trigger == DialogueTriggerEvent.OnStart) OnUse(null);
        }

        public void OnUse(Transform actor)
        {
            DialogueManager.StartConversation(conversation, actor, transform);
        }
    }

    // Relays the OnConversationEnd message that reaches its GameObject to a UnityEvent (the real DialogueSystemEvents shape).
    public class DialogueSystemEvents : MonoBehaviour
    {
        [System.Serializable]
        public class TransformEvent : UnityEvent<Transform> { }

        [System.Serializable]
        public class ConversationEvents
        {
            public TransformEvent onConversationEnd = new TransformEvent();
        }

        public ConversationEvents conversationEvents = new ConversationEvents();

        void OnConversationEnd(Transform actor) { conversationEvents.onConversationEnd.Invoke(actor); }
    }
}
