using UnityEngine;

public class DebugFloatSecond : MonoBehaviour
{
    private float timer;
    private float timerTotal;

    public bool state;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!state)
        {
            // Unscaled time keeps counting while timeScale is zero. The timers advance only while
            // state is false.
            timer += Time.unscaledDeltaTime;
            timerTotal += Time.unscaledDeltaTime;
            Debug.Log(timer + " Current");
            Debug.Log(timerTotal + " Total");
        }
    }

    public void CheckHighScore()
    {
        Debug.Log(timer);
        Debug.Log(timerTotal);
    }
}
