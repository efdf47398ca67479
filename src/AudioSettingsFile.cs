/*
 * An inspector-serialized audio entry that AudioManager validates and turns into an AudioFile.
 * IsValid logs and rejects entries that have no id or no clip.
 */
using System;
using System.Collections.Generic;
using RENVEVIA;
using UnityEngine;

[Serializable]
public class AudioSettingsFile : RENVEVIAClass
{
	[HideInInspector, SerializeField]
	private AudioClip audioClip = null;
	[HideInInspector, SerializeField]
	private AudioFile.AudioTypes audioType;
	[HideInInspector, SerializeField]
	private bool isLooping;
	[HideInInspector, SerializeField]
	private string id = string.Empty;
	[HideInInspector, SerializeField]
	private float volume = 1f;
	[SerializeField, HideInInspector]
	private float pitch = 1f;

	public string Id { get { return id; } }
	public bool IsValid
	{
		get
		{
			if (string.IsNullOrEmpty(id))
			{
				// The index is looked up through AudioManager.Instance, so validation needs that
				// instance, and an entry outside its list is reported as -1.
				RENVEVIATools.LogError("No identifier for object with index=[{0}]", false, AudioManager.Instance.AudioFilesList.List.IndexOf(this));
				return false;
			}

			if (audioClip.IsNullOrEmpty())
			{
				RENVEVIATools.LogError("No audioClip for object with id=[{0}],index=[{1}]", false, id, AudioManager.Instance.AudioFilesList.List.IndexOf(this));
				return false;
			}

			return (!string.IsNullOrEmpty(id) && audioClip.Exists());
		}
	}

	public AudioFile CreateAudioFile()
	{
		// The clip is passed directly, so this uses the clip constructor and nothing is loaded
		// from Resources.
		return new AudioFile(id, volume, audioType, pitch, isLooping, audioClip);
	}
}
