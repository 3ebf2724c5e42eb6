using UnityEngine.UI;
using UnityEngine;

public class StoreMusicValue : MonoBehaviour
{
    public Slider s;
    public AudioSource audioSource;

    /// <summary>
    /// Static copy of the music volume so other scripts can compare with IsEquals without a
    /// reference to this component.
    /// </summary>
    public static float volume;

    void Awake()
    {
        float f1 = GetValue();
        s.value = f1;
        float f2 = f1;

        audioSource.volume = f2;
        volume = f2;
    }

    public void Changed()
    {
        PlayerPrefs.SetFloat(KeyTags.Settings.VolumeMusic, s.value);

        float f2 = s.value;

        audioSource.volume = f2;
        volume = f2;
    }

    public static float GetValue()
    {
        // A missing key means full volume, 1.0.
        if (PlayerPrefs.HasKey(KeyTags.Settings.VolumeMusic))
            return PlayerPrefs.GetFloat(KeyTags.Settings.VolumeMusic);
        else
            return 1.0f;
    }

    public static bool IsEquals(float value)
    {
        // Exact float comparison; it matches only a value taken from the same stored source.
        if (volume != value)
            return false;
        else
            return true;
    }
}
