using BitStrap;
using UnityEngine;
using DORSARA;

namespace DORSARA
{
    /// <summary>
    /// Starts a conversation with a nearby dialogue character when the player presses use.
    /// </summary>
    public class PlayerDialogue : MonoBehaviour
    {
        public PlayerBase _player;
        DialogueBase _dialogue;

        [SerializeField]
        public LayerMask _itemLayer;

        // Start is called before the first frame update
        void Start()
        {

        }

        /// <summary>
        /// The subscription follows the component's enabled state. OnDisable removes it so a
        /// disabled component never reacts to use.
        /// </summary>
        void OnEnable()
        {
            _player.Events.OnUsePressed += PressedUse;
        }

        void OnDisable()
        {
            _player.Events.OnUsePressed -= PressedUse;
        }
        void PressedUse()
        {
            // Only the Alive state can start a dialogue, so pressing use again while frozen in
            // conversation does nothing.
            if (_player.PlayerState != PlayerBase.State.Alive)
                return;

            _dialogue = RayForDialougePrompt();

            // A dialogue that is already activated is ignored, so it cannot start twice.
            if ((_dialogue != null) && (!_dialogue._isActivated))
            {
                _dialogue.StartConversation();
                if (_dialogue.HasSound)
                    _dialogue.StopSound();

                // The player is frozen and the X/Z animator parameters are zeroed so the walk
                // animation stops during the conversation.
                _player.PlayerState = PlayerBase.State.Freeze;
                Animator _animator = _player.GetComponent<Animator>();
                _animator.SetFloat("X", 0f);
                _animator.SetFloat("Z", 0f);
            }
        }

        /// <summary>
        /// Checks up to three colliders within 1 unit, triggers included. The last entry with a
        /// DialogueBase decides the result; other colliders in range are passed over.
        /// </summary>
        public DialogueBase RayForDialougePrompt()
        {
            // The buffer is freshly allocated on every call, so slots not filled by the query stay
            // null and are skipped.
            Collider[] dia_HitColliders = new Collider[3];
            Physics.OverlapSphereNonAlloc(this.transform.position, 1f, dia_HitColliders, _itemLayer, QueryTriggerInteraction.Collide);

            DialogueBase dia = null;

            for (int i = 0; i < dia_HitColliders.Length; i++)
            {
                var hitCollider = dia_HitColliders[i];
                if (hitCollider != null && hitCollider.GetComponent<DialogueBase>() != null)
                {
                    dia = hitCollider.GetComponent<DialogueBase>();
                }
            }
            return dia;
        }
    }
}
