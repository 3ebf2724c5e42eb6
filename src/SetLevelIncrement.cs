using UnityEngine;

public class SetLevelIncrement : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        // Saves the level after this one when this level is at least the stored value; a missing key
        // counts as 0.
        if (Application.loadedLevel >= GetLastPlayedLevel()) {
            PlayerPrefs.SetInt (KeyTags.MainMenu.LastPlayerLevel, Application.loadedLevel + 1);
        }
    }

    private int GetLastPlayedLevel ()
    {
        if (PlayerPrefs.HasKey(KeyTags.MainMenu.LastPlayerLevel)) {
            return PlayerPrefs.GetInt(KeyTags.MainMenu.LastPlayerLevel);
        }
        return 0;
    }
}
