/*
 * Moves the attached Light's intensity linearly up and down between minValue and maxValue,
 * repeating without end.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightPulse : MonoBehaviour
{
    public float maxValue;
    public float minValue;
    public float pulseTime;
    private Light _light;

    void Start()
    {
        _light = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // pulseTime scales the speed rather than setting a period; for example, min 1, max 3 and
        // pulseTime 2 at 1.5s give PingPong(3, 2) = 1, so intensity is 2.
        _light.intensity = minValue + Mathf.PingPong(Time.time * pulseTime, (maxValue - minValue));
    }
}
