using UnityEngine;

public class DebugFloatFirst : MonoBehaviour
{
    public DebugFloatSecond second;
    private Rewired.Player _playerController;

    // Start is called before the first frame update
    void Start()
    {
        _playerController = Rewired.ReInput.players.GetPlayer(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Setting state first freezes the timers, then CheckHighScore logs their values.
        if (_playerController.GetButtonDown("Fire01"))
        {
            second.state = true;
            second.CheckHighScore();
        }

        if (_playerController.GetButtonDown("Fire02"))
        {
        }
    }
}
