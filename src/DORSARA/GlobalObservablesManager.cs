/*
 * A MonoBehaviour holding a static GlobalEnemyManager field and a read-only list of IObservable
 * items.
 */
namespace DORSARA {
    using System.Collections.Generic;
    using UnityEngine;

    public class GlobalObservablesManager : MonoBehaviour {
        public static GlobalEnemyManager Instance;
        readonly List<IObservable> _enemiesTotal = new List<IObservable>();
    }
}
