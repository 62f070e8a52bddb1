/*
 * A persistent singleton owns the button, car-swap and music sources and scales each one by its
 * inspector volume times the option volume, re-applying whenever the options change. Duplicates
 * from later scene loads destroy themselves. Music can fade out over 0.3 s, and Mute/Unmute pause
 * the global listener and restore its volume.
 */
using UnityEngine;
using System.Collections;

public class AudioControl : MonoBehaviour
{
	public static AudioControl instance;
	public AudioSource buttonSound;
	public AudioSource magicSound;
	public AudioSource music;
	float savedMusicVolume;
	float savedSoundVolume;

	/// <summary>
	/// The inspector volumes are captured once in Awake; later volumes are products of these, so
	/// the option values scale them instead of overwriting them.
	/// </summary>
	private float musicBaseVolume;
	private float buttonBaseVolume;
	private float magicBaseVolume;
	
	void Awake()
	{
		if (!instance)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			buttonBaseVolume = buttonSound.volume;
			magicBaseVolume = magicSound.volume;
			musicBaseVolume = music.volume;
			Options.SoundVolumeChanged += RefreshVolume;
			Options.MusicVolumeChanged += RefreshVolume;
			RefreshVolume();
		}
		else Destroy(gameObject);
	}

	/// <summary>
	/// This also runs for destroyed duplicates; removing a handler that was never added leaves a C#
	/// event unchanged.
	/// </summary>
	void OnDestroy()
	{
		Options.SoundVolumeChanged -= RefreshVolume;
		Options.MusicVolumeChanged -= RefreshVolume;
	}

	void RefreshVolume()
	{
		buttonSound.volume = buttonBaseVolume * Options.SoundVolume;
		magicSound.volume = magicBaseVolume * Options.SoundVolume;
		music.volume = musicBaseVolume * Options.MusicVolume;
	}

	/// <summary>
	/// SoundType values other than Button and CarSwap play nothing.
	/// </summary>
	public void Play(SoundType type)
	{
		switch (type)
		{
		case SoundType.Button:
			buttonSound.Play();
			break;
		case SoundType.CarSwap:
			magicSound.Play();
			break;
		default:
			break;
		}
	}

	public void StartMusic()
	{
		RefreshVolume();
		music.Play();
	}

	public void StopMusic()
	{
		this.StartCoroutine(MusicStopper);
	}

	/// <summary>
	/// Linear fade: with base 0.8 and option 1, after 0.15 s the volume is 0.8*1*0.15/0.3 = 0.4,
	/// and once time reaches zero the source stops.
	/// </summary>
	IEnumerator MusicStopper()
	{
		float time = 0.3f;
		while ((time -= Time.deltaTime) > 0)
		{
			music.volume = musicBaseVolume * Options.MusicVolume * time / 0.3f;
			yield return null;
		}
		music.Stop();
	}
	
	public void Mute()
	{
		// Saves the global listener volume, not the music source volume, which Unmute then
		// restores.
		savedMusicVolume = AudioListener.volume;
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}
	
	public void Unmute()
	{
		AudioListener.pause = false;
		AudioListener.volume = savedMusicVolume;
	}
}
