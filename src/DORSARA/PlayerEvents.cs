/*
 * Acts as a per-player hub of C# events: 37 events, each with one public virtual raise method that
 * copies the event's delegate to a local, does nothing when no one is subscribed, and otherwise
 * runs every subscriber with the given arguments. Input, weapon, dialogue, fade and movement code
 * meet here: subscribers attach with += and detach with -=, while only this class can invoke the
 * events directly. PlayerDialogue shows the usual pairing, subscribing PressedUse to OnUsePressed
 * in OnEnable and removing it in OnDisable. The class keeps no other state.
 */
using UnityEngine;
using DORSARA;
namespace DORSARA
{
    /// <summary>
    /// A plain class rather than a MonoBehaviour; PlayerDialogue reaches an instance through
    /// _player.Events.
    /// </summary>
    public class PlayerEvents
    {
        /// <summary>
        /// Signature for events that carry no data, used by 31 of the 37 events.
        /// </summary>
        public delegate void EventHandler();
        /// <summary>
        /// Used by OnTakingDamage, OnDied and OnVizPosition, each passing one Vector3 through
        /// unchanged.
        /// </summary>
        public delegate void EventHandlerVector3(Vector3 pos);
        /// <summary>
        /// Used only by OnChangedWeapon; the WeaponBase reference is handed on exactly as the
        /// raiser received it.
        /// </summary>
        public delegate void EventHandlerWeapon(WeaponBase weapon);
        /// <summary>
        /// Used only by OnAmmoUpdate; both ints reach subscribers in the same order the raiser
        /// received them.
        /// </summary>
        public delegate void EventHandlerInt(int value, int value1);
        /// <summary>
        /// Used only by OnPlayerStateChanged, which, unlike OnStateChanged, hands a
        /// PlayerBase.State value to its subscribers.
        /// </summary>
        public delegate void EventHandlerPlayerState(PlayerBase.State state);
        /// <summary>
        /// Declared with the event keyword, so code outside this class can only add or remove
        /// handlers, and invocation happens only through the Event methods below. A handler added
        /// twice runs twice per raise, and removing a handler that was never added does nothing.
        /// </summary>
        public event EventHandler OnFirePressed;
        public event EventHandler OnFireSecondPressed;
        public event EventHandler OnFireSecondPressedDown;
        public event EventHandler OnFireSecondPressedUp;
        public event EventHandler OnFireSecondPressedDownLong;
        public event EventHandler OnCoverShortUp;
        public event EventHandler OnCoverLongUp;
        public event EventHandler OnWeaponIsFired;
        public event EventHandler OnWeaponIsEmpty;
        public event EventHandler OnSlowmotionPressed;
        public event EventHandler OnReloadPressed;
        public event EventHandler OnUsePressed;
        public event EventHandler OnUsePressedLong;
        public event EventHandler OnRestartPressed;
        public event EventHandlerVector3 OnTakingDamage;
        public event EventHandlerVector3 OnDied;
        public event EventHandler OnOptionsPressed;
        public event EventHandler OnStateChanged;
        public event EventHandler OnLevelCleared;
        public event EventHandler OnShowViz;
        public event EventHandler OnHideViz;
        public event EventHandler OnReloadStarted;
        public event EventHandler OnReloadEnded;
        public event EventHandler OnWeaponPickedUp;
        public event EventHandler OnDialougeStarted;
        public event EventHandler OnDialougeEnded;
        public event EventHandler OnShowEndLevelScreen;
        public event EventHandlerWeapon OnChangedWeapon;
        public event EventHandlerInt OnAmmoUpdate;
        public event EventHandler OnLevelStartFadeOutDone;
        public event EventHandler OnStartFadeFromBlack;
        public event EventHandlerVector3 OnVizPosition;
        public event EventHandlerPlayerState OnPlayerStateChanged;
        public event EventHandler OnEnterSlide;
        public event EventHandler OnEnterObstacle;
        public event EventHandler OnExitSlide;
        public event EventHandler OnExitObstacle;
        // Invoke will call all subscribers of Method
        public virtual void EventOnFirePressed()
        {
            // Copying the field into a local takes one snapshot of the subscriber list, so a
            // handler removed on another thread between the null check and the call cannot turn
            // the call into a null dereference.
            EventHandler handler = OnFirePressed;
            // A null delegate means no subscribers; the raise then does nothing instead of
            // throwing.
            if (handler != null)
            {
                // Runs the handlers in the order they were added; if one throws, the remaining
                // ones are skipped and the exception reaches whoever called EventOnFirePressed.
                handler();
            }
        }
        public virtual void EventOnFireSecondPressed()
        {
            EventHandler handler = OnFireSecondPressed;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnFireSecondPressedDown()
        {
            EventHandler handler = OnFireSecondPressedDown;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnSlowmotionPressed()
        {
            EventHandler handler = OnSlowmotionPressed;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnReloadPressed()
        {
            EventHandler handler = OnReloadPressed;
            if (handler != null)
            {
                handler();
            }
        }
        /// <summary>
        /// Raised without any check of player state; filtering is left to subscribers, such as
        /// PlayerDialogue.PressedUse, which returns unless the player is Alive.
        /// </summary>
        public virtual void EventOnUsePressed()
        {
            EventHandler handler = OnUsePressed;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnRestartPressed()
        {
            EventHandler handler = OnRestartPressed;
            if (handler != null)
            {
                handler();
            }
        }
        /// <summary>
        /// The position is forwarded to OnTakingDamage subscribers without change.
        /// </summary>
        public virtual void EventOnTakingDamage(Vector3 pos)
        {
            EventHandlerVector3 handler = OnTakingDamage;
            if (handler != null)
            {
                handler(pos);
            }
        }
        public virtual void EventOnDied(Vector3 pos)
        {
            EventHandlerVector3 handler = OnDied;
            if (handler != null)
            {
                handler(pos);
            }
        }
        public virtual void EventOnOptionsPressed()
        {
            EventHandler handler = OnOptionsPressed;
            if (handler != null)
            {
                handler();
            }
        }
        /// <summary>
        /// OnStateChanged and OnPlayerStateChanged are raised separately; calling one never raises
        /// the other.
        /// </summary>
        public virtual void EventOnStateChanged()
        {
            EventHandler handler = OnStateChanged;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnLevelCleared()
        {
            EventHandler handler = OnLevelCleared;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnVizPosition(Vector3 pos)
        {
            EventHandlerVector3 handler = OnVizPosition;
            if (handler != null)
            {
                handler(pos);
            }
        }
        public virtual void EventOnShowViz()
        {
            EventHandler handler = OnShowViz;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnHideViz()
        {
            EventHandler handler = OnHideViz;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Nothing here compares the weapon with a previous one, so raising twice with the same
        /// weapon notifies subscribers twice.
        /// </summary>
        public virtual void EventOnChangedWeapon(WeaponBase weapon)
        {
            EventHandlerWeapon handler = OnChangedWeapon;
            if (handler != null)
            {
                handler(weapon);
            }
        }

        /// <summary>
        /// Both ints are passed straight through with no range check, so zero or negative values
        /// reach subscribers as given.
        /// </summary>
        public virtual void EventOnAmmoUpdate(int value,int value1)
        {
            EventHandlerInt handler = OnAmmoUpdate;
            if (handler != null)
            {
                handler(value,value1);
            }
        }
        public virtual void EventOnEnterSlide()
        {
            EventHandler handler = OnEnterSlide;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnEnterObstacle()
        {
            EventHandler handler = OnEnterObstacle;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnExitSlide()
        {
            EventHandler handler = OnExitSlide;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnExitObstacle()
        {
            EventHandler handler = OnExitObstacle;
            if (handler != null)
            {
                handler();
            }
        }   
         
        /// <summary>
        /// The Down, Up and DownLong events are raised by separate methods, and nothing here
        /// enforces their order, so subscribers cannot rely on a Down always coming before an Up.
        /// </summary>
        public virtual void EventOnFireSecondPressedUp()
        {
            EventHandler handler = OnFireSecondPressedUp;
            if (handler != null)
            {
                handler();
            }
        } 
        public virtual void EventOnFireSecondPressedDownLong()
        {
            EventHandler handler = OnFireSecondPressedDownLong;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnDialougeStarted()
        {
            EventHandler handler = OnDialougeStarted;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnDialougeEnded()
        {
            EventHandler handler = OnDialougeEnded;
            if (handler != null)
            {
                handler();
            }
        }
        /// <summary>
        /// The only raise method whose name lacks the On prefix; it still raises
        /// OnShowEndLevelScreen.
        /// </summary>
        public virtual void EventShowEndLevelScreen()
        {
            EventHandler handler = OnShowEndLevelScreen;
            if (handler != null)
            {
                handler();
            }
        }            
        
        public virtual void EventOnCoverShortUp()
        {
            EventHandler handler = OnCoverShortUp;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnCoverLongUp()
        {
            EventHandler handler = OnCoverLongUp;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnWeaponIsFired()
        {
            EventHandler handler = OnWeaponIsFired;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnWeaponIsEmpty()
        {
            EventHandler handler = OnWeaponIsEmpty;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual void EventOnWeaponPickedUp()
        {
            EventHandler handler = OnWeaponPickedUp;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnReloadStarted()
        {
            EventHandler handler = OnReloadStarted;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual void EventOnReloadEnded()
        {
            EventHandler handler = OnReloadEnded;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual void EventOnLevelStartFadeOutDone()
        {
            EventHandler handler = OnLevelStartFadeOutDone;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnStartFadeFromBlack()
        {
            EventHandler handler = OnStartFadeFromBlack;
            if (handler != null)
            {
                handler();
            }
        }
        public virtual void EventOnPlayerStateChanged(PlayerBase.State state)
        {
            EventHandlerPlayerState handler = OnPlayerStateChanged;
            if (handler != null)
            {
                handler(state);
            }
        }
        /// <summary>
        /// Last of the raisers; every declared event has exactly one Event method in this class.
        /// </summary>
        public virtual void EventOnUsePressedLong()
        {
            EventHandler handler = OnUsePressedLong;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
