// Stand-in for Rewired's UI input module (Rewired.Integration.UnityUI): keeps allowMouseInput; sends no UI events.
using UnityEngine.EventSystems;

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule : StandaloneInputModule
    {
        public bool allowMouseInput = true;
    }
}
