/*
 * Starts a Dialogue System trigger on request and follows the player's use-button event while
 * enabled. It finds PlayerBase at Awake but doesn't require one.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace DORSARA
{
    public class PlayerBaseDialogue : MonoBehaviour
    {
        private PlayerBase _playerBase;
        [SerializeField]
        private LayerMask _itemLayer;

        public bool ShowOnce;
        public DialogueSystemTrigger DialogueSystemTrigger;
        public void TriggerDialogue()
        {
            // Calls the trigger's Start directly so the dialogue fires on demand, not only on
            // Unity's own Start.
            DialogueSystemTrigger.Start(); 
        }

        private void Awake()
        {
            _playerBase = GetComponent<PlayerBase>();
        }

        private void OnEnable()
        {
            // Without a PlayerBase on this object there are no events to subscribe to, so enabling
            // skips it.
            if (_playerBase == null)
                return;
            _playerBase.Events.OnUsePressed += UsePressed;
        }

        private void OnDisable()
        {
            if (_playerBase == null)
                return;
            _playerBase.Events.OnUsePressed -= UsePressed;
        }

        private void UsePressed()
        {
            
        }
    }
}
