/*
 * Holds the sound-effect and music flags as 1 or 0. Start loads them from data_utility while the
 * listener is muted and then restores the volume, and the static toggles write the inverted flag
 * to PlayerPrefs.
 */
using UnityEngine;

public class AudioSetting:MonoBehaviour
{
    
    public static int soundEffects = 1;
    public static int background = 1;

    public AudioSetting()
    {
    }
    void Start()
    {
        AudioListener.volume = 0;
        soundEffects = data_utility.instance.sound;
        background = data_utility.instance.music;
        AudioListener.volume = 1;

    }
    #region Preferences
    /// <returns>
    /// 1 => enabled , 0=> Disabled
    /// </returns>
    public static int ToggleSaveSoundEffectsSettings()
    {
        // Writes the inverse of the cached flag (1 becomes 0) without changing the static field,
        // then reads back the stored value and returns it.
        PlayerPrefs.SetInt("SFX", 1 - soundEffects);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("SFX");
    }
    public static int ToggleSaveBackgroundSoundSettings()
    {
        PlayerPrefs.SetInt("BackgroundSound", 1 - background);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("BackgroundSound");
    }
   
    #endregion

}
