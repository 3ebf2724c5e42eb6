/*
 * The sound effects volume is kept in PlayerPrefs, with 1 as the default when unset. It is
 * mirrored to the slider, the audio source and the static volume field at load and on every slider
 * change.
 */
using UnityEngine.UI;
using UnityEngine;

public class StoreSFXValue : MonoBehaviour
{
    public Slider slider;
    public AudioSource audioSource;

    public static float volume;

    void Awake()
    {
        float storedVolume = GetValue();
        slider.value = storedVolume;

        audioSource.volume = storedVolume;
        volume = storedVolume;
    }

    public void Changed()
    {
        PlayerPrefs.SetFloat(KeyTags.Settings.VolumeSfx, slider.value);

        audioSource.volume = slider.value;
        volume = slider.value;
    }

    public static float GetValue()
    {
        if (PlayerPrefs.HasKey(KeyTags.Settings.VolumeSfx))
            return PlayerPrefs.GetFloat(KeyTags.Settings.VolumeSfx);
        else
            return 1.0f;
    }

    public static bool IsEquals(float value)
    {
        // This is an exact float comparison with the static volume.
        if (volume != value)
            return false;
        else
            return true;
    }
}
