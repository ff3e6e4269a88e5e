/*
 * Binds a UI Slider on the same object to one game setting held by GlobalGameStatistics. Start
 * copies the stored value into the slider, and each ChangeValue method copies the slider's current
 * value back into its matching setting.
 */
using UnityEngine;
using UnityEngine.UI;
using DORSARA;

public sealed class ChangeSliderGameSetting : MonoBehaviour
{
    public bool PLAYERSETTING_AIMSENSITIVITY;
    public bool PLAYERSETTING_MUSICVOLUME;
    public bool PLAYERSETTING_SOUNDVOLUME;
    public bool PLAYERSETTING_BRIGHTNESS;

    /// <summary>
    /// Each flag is tested on its own. If several are ticked, the slider ends with the last
    /// matching value, so brightness overrides the others.
    /// </summary>
    private void Start()
    {
        if (PLAYERSETTING_AIMSENSITIVITY)
        {
            GetComponent<Slider>().value = GlobalGameStatistics.Instance._playerData.SETTINGAimSensitivity;
        }

        if (PLAYERSETTING_MUSICVOLUME)
        {
            GetComponent<Slider>().value = GlobalGameStatistics.Instance.GAMESETTINGMUSIC;
        }
        if (PLAYERSETTING_SOUNDVOLUME)
        {
            GetComponent<Slider>().value = GlobalGameStatistics.Instance.GAMESETTINGSound;
        }
        if (PLAYERSETTING_BRIGHTNESS)
        {
            GetComponent<Slider>().value = GlobalGameStatistics.Instance._playerData.SETTINGGammaBrightness;
        }
    }



    /// <summary>
    /// The raw slider value is stored as is, limited only by the slider's own min and max.
    /// </summary>
    public void ChangeValueAimSensitivity()
    {
        GlobalGameStatistics.Instance._playerData.SETTINGAimSensitivity = GetComponent<Slider>().value;
    }

    public void ChangeValueMusicVolume()
    {
        GlobalGameStatistics.Instance.GAMESETTINGMUSIC = GetComponent<Slider>().value;
    }

    public void ChangeValueSoundVolume()
    {
        GlobalGameStatistics.Instance.GAMESETTINGSound = GetComponent<Slider>().value;
    }

    public void ChangeValueGammaBrightness()
    {
        GlobalGameStatistics.Instance._playerData.SETTINGGammaBrightness = GetComponent<Slider>().value;
    }
}
