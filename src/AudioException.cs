/*
 * A using-scope that silences audio ids: construction adds to AudioManager's ignored set only the
 * ids not already there, and Dispose removes just those, so nested scopes never un-ignore ids an
 * outer scope owns.
 */
using System;
using System.Collections.Generic;

public class AudioException : IDisposable
{
	private HashSet<string> ignoredAudioFiles = new HashSet<string>();

	public AudioException(params string[] audioFiles)
	{
		ignoredAudioFiles.UnionWith(audioFiles);
		ignoredAudioFiles.ExceptWith(AudioManager.Instance.IgnoredAudioFiles);
		AudioManager.Instance.IgnoredAudioFiles.UnionWith(ignoredAudioFiles);
	}

	public void Dispose()
	{
		AudioManager.Instance.IgnoredAudioFiles.ExceptWith(ignoredAudioFiles);
	}
}
