/*
 * Plays one looping background music source built from the last clip in AudioFiles, plus one
 * reused effect source whose clip is swapped on each Play call. A static current reference is set
 * in Awake and again in Start so other code can reach the manager. The "sound" PlayerPrefs entry
 * gates both playback paths, and setting isSound stores it and mutes or unmutes every AudioSource
 * on this object. StopSound mutes the music rather than stopping it, so PlayBackgroundMusic can
 * later unmute it without restarting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

    public AudioClip[] AudioFiles;
    private AudioSource BackGroundMusic;

    public static SoundManager current;

    private AudioSource audioSource;

    // Use this for initialization
    void Start() {        
		current = this;       
    }

    void Awake() {
        current = this;
        // The last entry of AudioFiles is taken as the music clip.
        BackGroundMusic = AddAudioBack(AudioFiles[AudioFiles.Length - 1]);
        PlayBackgroundMusic();
    }

    private AudioSource AddAudioBack(AudioClip audioClip) {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.playOnAwake = true;
        newAudio.clip = audioClip;
        newAudio.loop = true;
        return newAudio;
    }

    /// <summary>
    /// A second call replaces the clip on the same source, which cuts off any effect still playing
    /// from an earlier call.
    /// </summary>
    private AudioSource AddAudio(AudioClip audioClip)
    {
        if (audioSource != null)
        {            
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;
        }
        else
        {
            audioSource = gameObject.AddComponent<AudioSource>();            
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;            
        }
        return audioSource;

    }

    /// <summary>
    /// Waits in steps of one frame's duration until the source stops, then removes the component.
    /// </summary>
    IEnumerator RemoveAudioSource(AudioSource source)
    {        
        while (source.isPlaying)
        {            
            yield return new WaitForSeconds(Time.deltaTime);
        }
        Destroy(source);
    }

    public void PlayBackgroundMusic() {
        if (isSound && BackGroundMusic != null)
        {            
            // A source muted by StopSound is still playing, so this branch only unmutes it and it
            // continues from its current position.
            if (BackGroundMusic.isPlaying)
            {
                BackGroundMusic.mute = false;
                BackGroundMusic.volume = 0.2f;
            }
            else
            {
                BackGroundMusic.Play();
                BackGroundMusic.volume = .2f;
            }
        }
    }

    public void StopSound() {       
        if (BackGroundMusic != null) {
            BackGroundMusic.mute = true;
        }
    }

    /// <summary>
    /// index must lie within AudioFiles. With loop true, the shared source repeats until a later
    /// Play call swaps its clip.
    /// </summary>
    public void Play(int index, bool loop=false) {
        if (isSound) {
            AudioSource source = AddAudio(AudioFiles[index]);
            source.loop = loop;
            source.Play();          
        }
    }

    public bool isSound
    {
        get
        {
			// A missing key reads as 1, so sound is on by default.
			return PlayerPrefs.GetInt ("sound", 1) != 0;
        }

        set
        {
            PlayerPrefs.SetInt("sound", value ? 1 : 0);
            // The argument is inverted because val means mute, so turning sound on also unmutes
            // music that StopSound had muted.
            SetAllAudioSources(!value);
        }
    }

    public void SetAllAudioSources(bool val)
    {
        AudioSource[] source = GetComponents<AudioSource>();
        foreach (AudioSource src in source)
        {
            src.mute = val;            
        }
    }
}
