/*
 * Declares a MonoBehaviour with an inner TrophyBase type that pairs an unlock threshold with a
 * current value; its Start and UpdateTick methods have empty bodies.
 */
namespace DORSARA {
    using UnityEngine;

    public class GlobalTrophyManagerBase : MonoBehaviour {
        //==========================
        // INNER TYPES
        //==========================
        public class TrophyBase {
            public float UnlockValue;
            public float CurrentValue;
        }

        //==========================
        // MONOBEHAVIOUR METHODS
        void Start() {
        }

        //==========================

        private void UpdateTick() {
        }
        //==========================
    }
}
