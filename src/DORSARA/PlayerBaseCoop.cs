using UnityEngine;

namespace DORSARA
{
    public class PlayerBaseCoop : MonoBehaviour
    {
        public GameObject PlayerPrefab;
        public Transform PlayerStartPosition;
        GameObject _playerTwo;

        private void Start()
        {
            // The second player is created here and takes id 1, so its input is kept apart from
            // the first player's.
            _playerTwo = Instantiate(PlayerPrefab, PlayerStartPosition.position, PlayerStartPosition.rotation);
            _playerTwo.GetComponent<PlayerBase>().PlayerId = 1;

            // PlayerState is a value type, so changing this local copy does not change the second
            // player's state.
            var state = _playerTwo.GetComponent<PlayerBase>().PlayerState;

            state = PlayerBase.State.Action;
            _playerTwo.GetComponent<PlayerBase>().TimeScale = 1f;
        }
    }
}
