/*
 * Loads valid AudioSettingsFile entries into an id-keyed dictionary and builds a fixed pool of
 * maximumAudioFiles AudioObject children plus one separate queue object. PlayAudio hands a file to
 * the first Free pooled object, and PlayAudioQueued feeds the queue object up to maximumAudioQueue
 * files. Ids in IgnoredAudioFiles, which AudioException scopes fill, are dropped before any
 * lookup. UpdateManager ticks each pooled object every frame so it can start its next queued file
 * or free itself, and the stop, mute and query methods scan the pool by id or type.
 */
using System.Collections.Generic;
using System.Linq;
using RENVEVIA;
using UnityEngine;

public class AudioManager : RENVEVIAManagerInstance<AudioManager>
{
	[SerializeField]
	private int maximumAudioFiles = 10;
	[SerializeField]
	private int maximumConcurrentSoundEffects = 2;
	[SerializeField]
	private int maximumAudioQueue = 3;
	private Dictionary<string, AudioFile> audioFiles = new Dictionary<string, AudioFile>();
	[SerializeField]
	private AudioSettingsFileDropDownList audioFilesList = new AudioSettingsFileDropDownList();
	private List<AudioObject> audioObjects = new List<AudioObject>();
	private HashSet<string> ignoredAudioFiles = new HashSet<string>();
	private AudioObject queuedAudioObject = null;

	public AudioSettingsFileDropDownList AudioFilesList { get { return audioFilesList; } }
	public Dictionary<string, AudioFile> AudioFiles { get { return audioFiles; } }
	public HashSet<string> IgnoredAudioFiles { get { return ignoredAudioFiles; } }
	/// <summary>
	/// Only objects that are playing Sound-type files are counted, so music never uses up
	/// sound-effect slots.
	/// </summary>
	public int NumberOfActiveSoundEffects { get { return audioObjects.FindAll(a => (a.IsPlaying && a.AudioFile.AudioType.Equals(AudioFile.AudioTypes.Sound))).Count; } }
	public bool CanPlaySoundEffect { get { return (NumberOfActiveSoundEffects < maximumConcurrentSoundEffects); } }

	public override void Initialize()
	{
		base.Initialize();

		LoadAudioFiles();
		CreateAudioObjects();
	}

	private void LoadAudioFiles()
	{
		foreach (AudioSettingsFile audioSettingsFile in audioFilesList.List)
		{
			if (!audioSettingsFile.IsValid)
				continue;

			// The first valid entry with an id wins; later entries with the same id are only
			// warned about.
			if (!audioFiles.ContainsKey(audioSettingsFile.Id))
			{
				AudioFile audioFile = audioSettingsFile.CreateAudioFile();
				if (!audioFile.AudioClip.IsNullOrEmpty())
					audioFiles.Add(audioSettingsFile.Id, audioFile);
			}
			else
				RENVEVIATools.LogWarning("Multiple audio files with id=[{0}], identifiers must be unique.", false, audioSettingsFile.Id);
		}
	}

	private void CreateAudioObjects()
	{
		// The pool is filled once, so with the default of 10 the objects are named AudioObject#0
		// to AudioObject#9.
		while (audioObjects.Count < maximumAudioFiles)
			audioObjects.Add(CreateAudioObject("AudioObject", audioObjects.Count));

		// The queue object is kept outside the pool, so PlayAudio's free-object search never picks
		// it; it is named AudioQueuedObject#0.
		queuedAudioObject = CreateAudioObject("AudioQueuedObject");
	}

	private AudioObject CreateAudioObject(string name, int index = 0)
	{
		AudioObject audioObject = new GameObject(string.Format("{0}#{1}", name, index)).AddComponent<AudioObject>();
		audioObject.Initialize();
		audioObject.transform.parent = transform;

		return audioObject;
	}

	public void PlayAudio(string id, bool fadeIn = false, float pitchInfluence = 0f, bool forcePlayAudio = false)
	{
		if (ignoredAudioFiles.Contains(id))
			return;

		AudioObject audioObject = FindFreeAudioObject();

		if (audioObject.Exists())
		{
			// An unknown id is logged after a free object has been found, and that object stays
			// Free.
			if (audioFiles.ContainsKey(id))
				audioObject.PlayAudio(audioFiles[id], fadeIn, pitchInfluence, forcePlayAudio);
			else
				RENVEVIATools.LogError("No AudioFile found with id=[{0}]", false, id);
		}
		else
			RENVEVIATools.LogError("No free AudioObject found to play [{0}]", false, id);
	}

	public void PlayAudioQueued(bool fadeIn = false, float pitchInfluence = 0f, bool forcePlayAudio = false, params string[] ids)
	{
		// A full queue drops the whole request.
		if (queuedAudioObject.CurrentAudioQueueCount.Equals(maximumAudioQueue))
			return;

		List<AudioFile> audioFiles = new List<AudioFile>();
		// With the default maximum of 3 and one file already queued, 2 slots remain; known ids
		// fill them in order and later ids are ignored, while unknown ids are logged without using
		// a slot.
		int numberOfQueueSlotsAvailable = maximumAudioQueue - queuedAudioObject.CurrentAudioQueueCount;

		foreach (string id in ids)
		{
			if (ignoredAudioFiles.Contains(id))
				continue;

			if (this.audioFiles.ContainsKey(id))
				audioFiles.Add(this.audioFiles[id]);
			else
				RENVEVIATools.LogError("No AudioFile found with id=[{0}]", false, id);

			if (audioFiles.Count == numberOfQueueSlotsAvailable)
				break;
		}

		if (audioFiles.IsFilled())
			queuedAudioObject.PlayAudioQueue(fadeIn, pitchInfluence, forcePlayAudio, audioFiles.ToArray());
	}

	public AudioObject GetAudioObject(string id)
	{
		// The lookup returns the first object whose current file has this id, playing or not, and
		// null when nothing matches.
		return ((audioObjects.IsFilled()) ? audioObjects.Find(a => (a.AudioFile.Exists() && a.AudioFile.Id.Equals(id))) : default(AudioObject));
	}

	public override void UpdateManager()
	{
		base.UpdateManager();

		foreach (AudioObject audioObject in audioObjects)
			audioObject.UpdateObject();
	}

	public void Stop(string id, bool fadeOut = false)
	{
		// Every playing object with this id is stopped, not just the first.
		audioObjects.HandleAction(a => (a.IsPlaying && a.AudioFile.Id.Equals(id)), a =>
			{
				a.StopAudio(fadeOut);
			});
	}

	public void Mute()
	{
		// Only objects playing at this moment are silenced; files started afterwards play at their
		// normal volume.
		audioObjects.HandleAction(a => a.IsPlaying, a =>
			{
				a.Mute();
			});
	}

	public void Mute(AudioFile.AudioTypes audioType)
	{
		audioObjects.HandleAction(a => (a.IsPlaying && a.AudioFile.AudioType.Equals(audioType)), a =>
		{
			a.Mute();
		});
	}

	public void Unmute()
	{
		audioObjects.HandleAction(a => a.IsPlaying, a =>
			{
				// Restored volume comes from AudioFile.Volume, which stays zero for a channel the
				// player's options turn off.
				a.Unmute();
			});
	}

	public void Unmute(AudioFile.AudioTypes audioType)
	{
		audioObjects.HandleAction(a => (a.IsPlaying && a.AudioFile.AudioType.Equals(audioType)), a =>
		{
			a.Unmute();
		});
	}

	public bool IsPlaying(string id)
	{
		return audioObjects.Find(a => (a.IsPlaying && a.AudioFile.Id.Equals(id))).Exists();
	}

	private AudioObject FindFreeAudioObject(System.Predicate<AudioObject> pattern = null)
	{
		// By default the first object in the Free state is chosen; Find returns null when all are
		// occupied, which PlayAudio logs.
		return audioObjects.Find((pattern.IsNullOrEmpty()) ? (o => o.OccupationState.Equals(RENVEVIAOccupiableObject.OccupationStates.Free)) : pattern);
	}
}
