/*
 * On Start, registers with the required PlayerDataBase on the same GameObject and turns DoUpdate
 * on.
 */
using UnityEngine;


namespace DORSARA
{
    [RequireComponent(typeof(PlayerDataBase))]
    public class PlayerDataTypeBase : MonoBehaviour
    {
        public bool DoUpdate { get; set; }

        private void Start()
        {
            GetComponent<PlayerDataBase>().RegisterDataType(this);
            DoUpdate = true;
        }
    }
}
