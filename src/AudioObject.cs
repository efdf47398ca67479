/*
 * Wraps one pooled AudioSource with a Free or Occupied state and a first-in, first-out list of
 * follow-up files. PlayAudio applies a file's settings, marks the object occupied and starts
 * playback, either at once or through a fade-in coroutine. UpdateObject, ticked by the owner each
 * frame, watches for playback going from playing to stopped; it then starts the next queued file
 * or clears the object back to Free. StopAudio either fades to zero first or stops and clears at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENVEVIA;
using UnityEngine;

public class AudioObject : RENVEVIAOccupiableObject
{
	public enum AudioFadeTypes { None, FadeIn, FadeOut }

	private AudioFile audioFile = null;
	private AudioSource audioSource = null;
	private List<AudioQueuedFile> audioQueuedFiles = new List<AudioQueuedFile>();
	/// <summary>
	/// This latches true once playback is seen, so the end of a clip is detected only after the
	/// source has really started.
	/// </summary>
	private bool wasPlaying;

	public AudioFile AudioFile { get { return audioFile; } }
	public int CurrentAudioQueueCount { get { return audioQueuedFiles.Count; } }
	public bool IsPlaying { get { return audioSource.isPlaying; } }
	public override bool IsAvailable { get { return (base.IsAvailable && !IsPlaying); } }

	public override void Initialize()
	{
		base.Initialize();
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayAudio(AudioFile audioFile, bool fadeIn = false, float pitchInfluence = 0f, bool forcePlayAudio = false, params AudioFile[] queuedFiles)
	{
		// File and source settings are applied before the availability check, so a rejected sound
		// still leaves them set, but the occupation state is unchanged.
		this.audioFile = audioFile;
		audioFile.SetAudioSourceSettings(audioSource, pitchInfluence);

		if (!forcePlayAudio && !audioFile.IsAvailable)
			return;

		occupationState = OccupationStates.Occupied;

		foreach (AudioFile queuedFile in queuedFiles)
			audioQueuedFiles.Add(new AudioQueuedFile(queuedFile, fadeIn, pitchInfluence, forcePlayAudio));

		if (fadeIn)
			StartCoroutine(HandleFade(AudioFadeTypes.FadeIn));
		else
			audioSource.Play();
	}

	public void PlayAudioQueue(bool fadeIn = false, float pitchInfluence = 0f, bool forcePlayAudio = false, params AudioFile[] audioFiles)
	{
		// When idle, the first file plays at once and is removed from the array; the rest join the
		// queue behind anything already waiting.
		if (!IsPlaying)
		{
			PlayAudio(audioFiles.First(), fadeIn, pitchInfluence, forcePlayAudio);
			audioFiles = audioFiles.RemoveAt(0);
		}

		if (audioFiles.IsNullOrEmpty())
			return;

		foreach (AudioFile audioFile in audioFiles)
			audioQueuedFiles.Add(new AudioQueuedFile(audioFile, fadeIn, pitchInfluence, forcePlayAudio));
	}

	public override void UpdateObject()
	{
		base.UpdateObject();

		if (occupationState.Equals(OccupationStates.Occupied))
		{
			if (!wasPlaying)
				wasPlaying = IsPlaying;

			if (wasPlaying && !IsPlaying)
			{
				if (audioQueuedFiles.IsFilled())
				{
					// The next file goes through PlayAudio, which keeps the object Occupied; it is
					// removed from the list only after it starts.
					audioQueuedFiles.First().PlayAudio(this);
					audioQueuedFiles.RemoveAt(0);
				}
				else if (audioFile.Exists())
					StopAudio(false);

				wasPlaying = false;
			}
		}
	}

	public void UpdateAudioSource(System.Action<AudioSource> action)
	{
		action(audioSource);
	}

	private IEnumerator HandleFade(AudioFadeTypes fadeType)
	{
		if (fadeType.Equals(AudioFadeTypes.None) || audioFile.IsNullOrEmpty() || !audioFile.IsEnabled)
			yield break;

		// For a fade-in with file volume 0.8 and a FadeTime of 2, the step is 0.4, and currentFade
		// grows by 0.4 × deltaTime each pass until Lerp's t reaches 1 at volume 0.8.
		float startVolume = fadeType.Equals(AudioFadeTypes.FadeIn) ? 0f : audioSource.volume;
		float endVolume = fadeType.Equals(AudioFadeTypes.FadeOut) ? 0f : audioFile.Volume;
		float fadeStepSize = (fadeType.Equals(AudioFadeTypes.FadeIn) ? endVolume : startVolume) / BuildProfile.Instance.AudioSettings.FadeTime;
		float currentFade = 0f;

		if (fadeType.Equals(AudioFadeTypes.FadeIn) && !audioSource.isPlaying)
		{
			// Volume is zeroed after Play because SetAudioSourceSettings had already set the full
			// volume.
			audioSource.Play();
			audioSource.volume = 0f;
		}

		while (fadeType.Equals(AudioFadeTypes.FadeIn) ? (audioSource.volume < endVolume) : (audioSource.volume > endVolume))
		{
			float lerpStepSize = fadeStepSize * Time.deltaTime;
			currentFade += lerpStepSize;
			audioSource.volume = Mathf.Lerp(startVolume, endVolume, currentFade);

			yield return new WaitForSeconds(lerpStepSize);
		}

		audioSource.volume = endVolume;

		// A finished fade-out frees the object through StopAudio(false).
		if (fadeType.Equals(AudioFadeTypes.FadeOut) && endVolume.IsNeutral())
			StopAudio(false);
	}

	public void StopAudio(bool fadeOut)
	{
		if (fadeOut)
			StartCoroutine(HandleFade(AudioFadeTypes.FadeOut));
		else
		{
			audioSource.Stop();
			ClearObject();
		}
	}

	public void Mute()
	{
		audioSource.volume = 0f;
	}

	public void Unmute()
	{
		audioSource.volume = audioFile.Volume;
	}

	public override void ClearObject()
	{
		base.ClearObject();

		audioFile = null;
		audioSource.clip = null;

		// Each queued entry drops its file reference before the list is emptied.
		audioQueuedFiles.Clear((q) =>
		{
			q.Clear();
		});

		occupationState = OccupationStates.Free;
	}
}
