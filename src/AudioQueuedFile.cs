/*
 * Records one pending file together with the fade, pitch and force options it was queued with, and
 * later replays it through AudioObject.PlayAudio with those same options.
 */
using RENVEVIA;

public class AudioQueuedFile : RENVEVIAClass
{
	private AudioFile audioFile = null;
	private bool fadeIn;
	private float pitchInfluence;
	private bool forcePlayAudio;

	public AudioQueuedFile(AudioFile audioFile, bool fadeIn = false, float pitchInfluence = 0f, bool forcePlayAudio = false)
	{
		this.audioFile = audioFile;
		this.fadeIn = fadeIn;
		this.pitchInfluence = pitchInfluence;
		this.forcePlayAudio = forcePlayAudio;
	}

	public AudioFile AudioFile { get { return audioFile; } }
	public bool FadeIn { get { return fadeIn; } }
	public float PitchInfluence { get { return pitchInfluence; } }
	public bool ForcePlayAudio { get { return forcePlayAudio; } }

	public void PlayAudio(AudioObject audioObject)
	{
		audioObject.PlayAudio(audioFile, fadeIn, pitchInfluence, forcePlayAudio);
	}

	/// <summary>
	/// AudioObject calls this when it flushes its queue, which drops the file reference.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		audioFile = null;
	}
}
