/*
 * When the use button is pressed, an Alive player looks for an ExitLevelPromptBase on colliders
 * within one unit and calls ExitLevel on the one found. The use event is subscribed in OnEnable
 * and released in OnDisable.
 */
using UnityEngine;

namespace DORSARA
{
    public class PlayerBaseExitLevelPrompt : MonoBehaviour
    {
        public PlayerBase _player;
        ExitLevelPromptBase _dialogue;
        /// <summary>
        /// Only colliders on these layers are considered by the overlap.
        /// </summary>
        [SerializeField] public LayerMask _itemLayer;

        // Use this for initialization
        void Start()
        {

        }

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
            //if player active
            if (_player.PlayerState == PlayerBase.State.Alive)
            {
                //Check for dialogue prompts on use
                _dialogue = RayForDialougePrompt();
                // Nothing happens when no prompt is in range.
                if (_dialogue != null)
                {
                    _dialogue.ExitLevel();
                }
            }
        }

        public ExitLevelPromptBase RayForDialougePrompt()
        {

            var itemsAround = new Collider[3];

            // Trigger colliders are included. The buffer holds at most three colliders, so further
            // overlaps are dropped, and unfilled slots stay null, which the loop skips.
            Physics.OverlapSphereNonAlloc(transform.position, 1, itemsAround, _itemLayer, QueryTriggerInteraction.Collide);
            ExitLevelPromptBase closestDialogue = null;
            Vector3 closestItem = Vector3.zero;
            float targetClosest = float.MaxValue;
            // No distance check is done: the last collider with an ExitLevelPromptBase wins;
            // other colliders in range are passed over.
            for (int i = 0; i < itemsAround.Length; i++)
            {
                var item = itemsAround[i];
                if (item != null && item.GetComponent<ExitLevelPromptBase>() != null)
                {
                    closestDialogue = item.GetComponent<ExitLevelPromptBase>();
                }

            }

            return closestDialogue;
        }
    }

}
