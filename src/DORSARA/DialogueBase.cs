using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    /// <summary>
    /// Marks a dialogue zone. It draws the zone as a red box gizmo in the editor, starts its
    /// conversation through the assigned ConversationTrigger at most once, and reacts to a finished
    /// conversation by enabling objects or setting the enemy manager's player back to Alive. The
    /// HideInInspector fields are serialized but not drawn by the default inspector.
    /// </summary>
    public class DialogueBase : MonoBehaviour
    {
        public bool _isActivated;

        [HideInInspector]
        public string conversation;

        [HideInInspector]
        public string barkText;

        [SerializeField]
        private bool _hasSound;

        private bool _isCurrentObjective;


        [HideInInspector]
        public DialogueDatabase selectedDatabase;

        [HideInInspector]
        [DialogueTriggerEvent]
        public DialogueTriggerEvent trigger = DialogueTriggerEvent.OnUse;

        [HideInInspector]
        public bool useConversationTitlePicker = true;

        public ConversationTrigger _DialogueSystemTrigger;

        public EnableGameObjects _EnableGameObjects;

        public CanvasGroup promtCanvas;

        public bool IsCurrentObjective
        {
            get { return _isCurrentObjective; }
            set { _isCurrentObjective = value;}
        }

        public bool HasSound
        {
            get { return _hasSound; }
        }

        /// <summary>
        /// Draws a unit cube in local space, so the box follows the object's position, rotation and
        /// scale. Selection raises the fill alpha from 0.1 to 0.3 and the outline alpha from 0.2 to
        /// 0.5.
        /// </summary>
        private void DrawGizmo(bool selected)
        {
            Color color = new Color(1.0f, 0.0f, 0.2f, 0.1f);
            color.a = selected ? 0.3f : 0.1f;
            Gizmos.color = color;

            Gizmos.matrix = transform.localToWorldMatrix;

            Gizmos.DrawCube(Vector3.zero, Vector3.one);

            color.a = selected ? 0.5f : 0.2f;
            Gizmos.color = color;
            Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_Dialouge.png", true);
        }

        public void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }

        public void StartConversation()
        {
            // Nothing shown here resets _isActivated, so the zone starts its conversation only
            // once; because the field is public, other code can clear it.
            if (_isActivated)
                return;

            _isActivated = true;

            promtCanvas.alpha = 0;
            _DialogueSystemTrigger.TryStartConversation(transform);


        }

        public void OnConversationEnd()
        {
            Debug.Log("CONVERSATIONS DID JUST FUCKING END");
            _EnableGameObjects.EnableObjects();

        }

        public void ConversationEnded()
        {

            Debug.Log("Conversation Ended");


            // Gives control back through the enemy manager's player reference, not through a field
            // of this component.
            GlobalEnemyManager.Instance.PlayerBase.PlayerState = PlayerBase.State.Alive;

            Debug.Log(GlobalEnemyManager.Instance.PlayerBase.PlayerState);


        }

        public void StopSound()
        {
            // Needs an AudioSource on this same object.
            GetComponent<AudioSource>().Stop();
        }

    }
}
