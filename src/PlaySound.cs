/*
 * Central audio helper that other scripts reach through the static instance, which is assigned in
 * Start. BgMusicCheck and soundCheck play or pause two sets of scene audio sources according to
 * the music and sound flags in data_utility. The one-shot UI clips play at the listener camera's
 * position, and only while the sound flag is 1. In scenes other than build indices 0 to 2, Update
 * also drives the global listener volume from the PlayerPrefs key "sound". The boost sound is
 * switched by changing the volume of this object's own AudioSource, not by starting and stopping
 * it.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
    /// <summary>
    /// The one-shot clips are played at this camera's position, so they sound at the listener. A
    /// missing camera logs a warning instead of playing.
    /// </summary>
    public Camera audio_listner_camera;

    /// <summary>
    /// Background music sources, driven by the music flag in BgMusicCheck and PauseBgMusic.
    /// </summary>
    public AudioSource[] awakeAudioSources;
    /// <summary>
    /// Effect sources that start with the scene, driven by the sound flag in soundCheck.
    /// </summary>
    public AudioSource[] awakeSoundSources;
    public AudioClip buttonClickSound, buttonOneSound, buttonTwoSound, buttonThreeSound, buttonWhooshSound, buttonWrongWaySound, buttonStatAnimationSound;
    public AudioClip buttonNosPickUpSound;
    /// <summary>
    /// The AudioSource on this same object, read in Start and muted or unmuted only through its
    /// volume.
    /// </summary>
    AudioSource NosSound;
    public static PlaySound instance;
	void Start () {
        instance = this;
	    BgMusicCheck();
	    soundCheck();
        AudioListener.volume = 1;
        NosSound = GetComponent<AudioSource>();
        // Resets the key to 1 on every start, so Update begins with the listener at full volume.
        PlayerPrefs.SetInt("sound",1);
	}
    void Update()
    {
        // Build indices 0, 1 and 2 are skipped, so in those scenes the listener volume keeps the
        // value of 1 set in Start.
        if (Application.loadedLevel != 0 && Application.loadedLevel !=1 &&Application.loadedLevel!=2)
        {
            if (PlayerPrefs.GetInt("sound")==1)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }
    }
    /// <summary>
    /// Plays nothing unless the sound flag is 1. With loop set, the source's own clip is played and
    /// the clip argument is ignored. Otherwise the given clip plays as a one-shot, then the
    /// source's own clip, and nothing plays when neither exists.
    /// </summary>
    public static void PlayEffect(AudioSource audioSrc, AudioClip clip = null, float volume = 1.0f,bool loop = false)
    {
        if (data_utility.instance.sound == 1)
        {
            if (loop)
            {
                audioSrc.Play();
            }
            else if (clip != null)
            {
                audioSrc.PlayOneShot(clip, volume);
            }
            else if (audioSrc.clip)
            {
                audioSrc.PlayOneShot(audioSrc.clip, volume);
            }
        }
    }


    /// <summary>
    /// Only forwards to PlayEffect, so loop = true still plays the source's own clip instead of a
    /// one-shot.
    /// </summary>
    public static void PlayOneShot(AudioSource audioSrc, AudioClip clip = null, float volume = 1.0f,bool loop = false)
    {
        PlayEffect(audioSrc, clip, volume,loop);
    }

    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
    {
 

        if (data_utility.instance.sound == 1)
        {
            if (clip != null)
            {
                AudioSource.PlayClipAtPoint(clip, position, volume);
            }
           
        }
    }

    /// <summary>
    /// Only a music value of 1 plays the sources, and any other value pauses them.
    /// </summary>
    public void BgMusicCheck()
    {
        if (data_utility.instance.music == 1)
        {
            for (int i = 0; i < awakeAudioSources.Length; i++)
            {
                // Empty slots in the array are skipped, here and in the pause loops.
                if (awakeAudioSources[i])
                {
                    awakeAudioSources[i].Play();
                }
            }
        }
        else
        {
            for (int i = 0; i < awakeAudioSources.Length; i++)
            {
                if (awakeAudioSources[i])
                    awakeAudioSources[i].Pause();
            }
        }
    }

    public void soundCheck()
    {
    
        if (data_utility.instance.sound == 1)
        {
            for (int i = 0; i < awakeSoundSources.Length; i++)
            {
                if (awakeSoundSources[i])
                {
                    awakeSoundSources[i].Play();
                }
            }
        }
        else
        {
            for (int i = 0; i < awakeSoundSources.Length; i++)
            {
               
                if (awakeSoundSources[i])
                    awakeSoundSources[i].Pause();
            }
        }
    }
    /// <summary>
    /// Pauses regardless of the music flag.
    /// </summary>
    public void PauseBgMusic()
    {
        for (int i = 0; i < awakeAudioSources.Length; i++)
        {
            if (awakeAudioSources[i])
                awakeAudioSources[i].Pause();
        }
    }

    /// <summary>
    /// Inside this branch the sound flag is 1, so passing it as the volume plays the clip at full
    /// volume. The Play*Sound methods below follow the same pattern with their own clips.
    /// </summary>
    public void PlayButtonSound()
    {
        
        if (data_utility.instance.sound == 1)
        {
            if (buttonClickSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonClickSound, audio_listner_camera.transform.position,
                    data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayOneSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonOneSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonOneSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayTwoSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonTwoSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonTwoSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayThreeSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonThreeSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonThreeSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayWhooshSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonWhooshSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonWhooshSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }
    public void PlayWrongWaySound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonWrongWaySound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonWrongWaySound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayStatAnimationSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonStatAnimationSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonStatAnimationSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayNosPicUpSound()
    {
        if (data_utility.instance.sound == 1)
        {
            if (buttonNosPickUpSound && audio_listner_camera)
            {
                AudioSource.PlayClipAtPoint(buttonNosPickUpSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else
            {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    /// <summary>
    /// Only raises the volume and never calls Play, so the source must already be playing to be
    /// heard. With sound off the call does nothing.
    /// </summary>
    public void play_boost_sound()
    {
        if (data_utility.instance.sound == 1)
        {
            NosSound.volume = 1f;
        }
    }
    public void off_boost_sound()
    {
        // Mutes the boost source whatever the sound flag is.
        NosSound.volume = 0f;
    }
}
