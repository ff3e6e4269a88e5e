/*
 * Base for interactable objects drawn as editor boxes. Subclasses override Show/HideInteraction,
 * which do nothing here, and only they may set IsAnyInteraction.
 */
using UnityEngine; using UnityEngine.EventSystems; namespace DORSARA {
public class InteractionBase : EditorDrawObject
{
    [SerializeField] private InteractionUI _interactionUi;

    public InteractionBase.Type InteractionType;

    public enum Type
    {
        PhoneInteraction,
        BoardInteraction,
        WeaponInteraction,
        NoteInteraction
    }

    public bool IsAnyInteraction { get; protected set; }

    public virtual void ShowInteraction() { }

    public virtual void HideInteraction() { }
}
}
