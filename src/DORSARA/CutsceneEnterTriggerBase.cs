/*
 * Any collider that enters this trigger ends the linked cutscene conversation and plays the audio
 * source; no tag is checked.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace DORSARA
{
    public class CutsceneEnterTriggerBase : MonoBehaviour
    {

        public CutsceneConversationBase _Conversation;

        public AudioSource _AudioSource;


        void OnTriggerEnter(Collider other)
        {
            _Conversation.ConverstationEnded();
            _AudioSource.Play();

        }
    }
}
