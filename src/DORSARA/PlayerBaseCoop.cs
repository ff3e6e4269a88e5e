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
            // the first player's; the enemies aim at whichever player is nearer.
            _playerTwo = Instantiate(PlayerPrefab, PlayerStartPosition.position, PlayerStartPosition.rotation);
            _playerTwo.GetComponent<PlayerBase>().PlayerId = 1;
            GetComponent<PlayerAI>().SecondPlayerAi = _playerTwo.GetComponent<PlayerAI>();

            _playerTwo.GetComponent<PlayerBase>().PlayerState = PlayerBase.State.Action;
            _playerTwo.GetComponent<PlayerBase>().TimeScale = 1f;
        }
    }
}
