/*
 * Holds one clip's playback settings and copies them onto an AudioSource. Its volume reads as zero
 * whenever the player's options turn off the music or sound channel this file belongs to. Sound
 * files count as available only while AudioManager is under its limit of concurrent sound effects.
 */
using System;
using RENVEVIA;
using UnityEngine;

public class AudioFile : RENVEVIAClass
{
	public enum AudioTypes { Music, Sound }

	private string id = null;
	private AudioClip audioClip = null;
	private AudioTypes audioType;
	[SerializeField]
	private bool isLooping;
	private float volume = 1f;
	[SerializeField]
	private float pitch = 1f;

	public AudioFile(string id, float volume, AudioTypes audioType, float pitch, bool isLooping, string audioClipFilePath)
	{
		InitializeAudioFile(id, volume, audioType, pitch, isLooping, Resources.Load<AudioClip>(audioClipFilePath));

		// A failed load only logs; the object is still built, with a null clip.
		if (audioClip.IsNullOrEmpty())
			RENVEVIATools.LogError("Could not load sound at path: {0}", false, audioClipFilePath);
	}

	public AudioFile(string id, float volume, AudioTypes audioType, float pitch, bool isLooping, AudioClip audioClip)
	{
		InitializeAudioFile(id, volume, audioType, pitch, isLooping, audioClip);
	}

	public string Id { get { return id; } }
	public AudioClip AudioClip { get { return audioClip; } }
	public float Volume { get { return IsEnabled ? volume : 0f; } }
	public AudioTypes AudioType { get { return audioType; } }
	public float Pitch { get { return pitch; } }
	public bool IsLooping { get { return isLooping; } }
	public bool IsEnabled
	{
		get
		{
			// Music needs the Music option and Sound needs the Sound option, so turning off one
			// channel leaves the other audible.
			return ((audioType.Equals(AudioFile.AudioTypes.Music) && PlayerManager.Instance.CurrentOptions.HasFlag(GameSettings.Options.Music)) ||
				(audioType.Equals(AudioFile.AudioTypes.Sound) && PlayerManager.Instance.CurrentOptions.HasFlag(GameSettings.Options.Sound)));
		}
	}
	/// <summary>
	/// Music is never limited here; only sound effects compete for AudioManager's concurrency
	/// limit.
	/// </summary>
	public bool IsAvailable { get { return audioType.Equals(AudioTypes.Music) || AudioManager.Instance.CanPlaySoundEffect; } }

	private void InitializeAudioFile(string id, float volume, AudioTypes audioType, float pitch, bool isLooping, AudioClip audioClip)
	{
		this.id = id;
		this.volume = volume;
		this.audioType = audioType;
		this.pitch = pitch;
		this.isLooping = isLooping;
		this.audioClip = audioClip;
	}

	public void SetAudioSourceSettings(AudioSource audioSource)
	{
		SetAudioSourceSettings(audioSource, 0f);
	}

	public void SetAudioSourceSettings(AudioSource audioSource, float pitchInfluence)
	{
		// Setting a component's name renames its GameObject, so a pooled object shows the id of
		// the file it last played.
		audioSource.name = id;
		audioSource.volume = Volume;
		// A positive influence scales the pitch, e.g. pitch 1.2 with influence 0.5 gives 0.6;
		// zero, the default, keeps the file's own pitch.
		audioSource.pitch = pitchInfluence.IsPositive() ? pitch * pitchInfluence : pitch;
		audioSource.loop = isLooping;
		audioSource.clip = audioClip;
	}
}
