/*
 * Keeps one scene-wide instance with two added audio sources, one for effects and one looping
 * source for music. The static PlaySfx and PlayMusic calls find a clip by index or name in the
 * sounds or music arrays and play it on that source. The instance methods toggle music and effects
 * and swap their button sprites. Most static calls log a warning and do nothing when no instance
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

	public static SoundManager soundMan;

	public AudioClip[] sounds;
	public AudioClip[] music;

	AudioSource sfxAudio;
	AudioSource musicAudio;

    public List<AudioSource> audioSources = new List<AudioSource>();

	public Image soundImage;
	public Image musicImage;
	public Sprite[] soundSprite;
	public Sprite[] musicSprite;
    public AudioSource feverTime;

    public bool isMusic = true;
    public bool isSound = true;
	void Awake ()
	{
		// A second instance logs an error and leaves the first in place without creating sources.
		if (soundMan != null) {
			Debug.LogError ("More than one SoundManager found in the scene");
			return;
		}

		soundMan = this;
		sfxAudio = gameObject.AddComponent<AudioSource> ();
		musicAudio = gameObject.AddComponent<AudioSource> ();
		sfxAudio.playOnAwake = false;
		musicAudio.playOnAwake = false;
		musicAudio.loop = true;
	}

    public static void PlaySfx(int num) {

		if (soundMan == null) {
			Debug.LogWarning ("Attempt to play a sound with no SoundManager in the scene");
			return;
		}
		soundMan.PlaySound (num, soundMan.sounds, soundMan.sfxAudio);
	}

	public static void PlaySfx(string sfxName) {
		if (soundMan == null) {
			Debug.LogWarning ("Attempt to play a sound with no SoundManager in the scene");
			return;
		}
		soundMan.PlaySound (sfxName, soundMan.sounds, soundMan.sfxAudio);
	}

	public static void PlaySfx(AudioClip clip) {
		soundMan.PlaySound (clip, soundMan.sfxAudio);
	}

    public static void PlayMusic(string trackName) {
		if (soundMan == null) {
			Debug.LogWarning ("Attempt to play a sound with no SoundManager in the scene");
			return;
		}
		// Rewinds and restores full volume, which a fade may have lowered.
		soundMan.musicAudio.time = 0;
		soundMan.musicAudio.volume = 1f;
		soundMan.PlaySound (trackName, soundMan.music, soundMan.musicAudio);
	}

    public void PauseMusic()
    {
        if (isMusic)
        {
            isMusic = false;
            soundMan.musicAudio.Pause();

            // Sprite 0 shows the on state and sprite 1 the off state, for both buttons.
            musicImage.sprite = musicSprite[1];
        }
        else
        {
            isMusic = true;
            soundMan.musicAudio.Play();

            musicImage.sprite = musicSprite[0];
        }
    }
    public void PauseSound()
    {
        if (isSound)
        {
            isSound = false;
            // Effects are muted through volume, so clips still play silently; sources registered
            // in audioSources are muted along with them.
            soundMan.sfxAudio.volume = 0f;
            soundImage.sprite = soundSprite[1];

            for (int i = 0; i < audioSources.Count; i++)
                audioSources[i].volume = 0;
        }
        else
        {
            isSound = true;
            soundMan.sfxAudio.volume = 1f;
            soundImage.sprite = soundSprite[0];

            for (int i = 0; i < audioSources.Count; i++)
                audioSources[i].volume = 1;
        }
    }

	public static void UnpauseMusic()
	{
		soundMan.musicAudio.volume = 1;
		soundMan.musicAudio.Play();
	}

	void PlaySound(int num, AudioClip[] pool, AudioSource audioOut) {

        // Index 1 plays the feverTime source rather than an entry of the pool.
        if (num == 1) {
            feverTime.Play();
        }
        else {
            PlaySound(pool[num], audioOut);
        }
	}

	void PlaySound(string soundName, AudioClip[] pool, AudioSource audioOut) {
		// Plays the first clip whose name matches exactly.
		foreach (AudioClip clip in pool) {
			if (string.Equals(clip.name, soundName)) {
				PlaySound (clip, audioOut);
				return;
			}
		}
			
		Debug.LogWarning ("No sound clip found with name " + soundName);
	}
	void PlaySound(AudioClip clip, AudioSource audioOut) {
		audioOut.clip = clip;
		audioOut.Play ();
	}

	IEnumerator FadeMusicOut(float time)
	{
		float startVol = musicAudio.volume;
		// Real time keeps the fade independent of time scale; volume falls linearly, e.g. over 2 s
		// from 1 it is 0.75 after 0.5 s, and the music then pauses.
		float startTime = Time.realtimeSinceStartup;
		do {
			float t = (Time.realtimeSinceStartup - startTime) / time;
			if (t < 1) {
				musicAudio.volume = (1-t)*startVol;
				yield return 0;
			}
			else {
				break;
			}
		} while (true);
		musicAudio.Pause();
	}
}
