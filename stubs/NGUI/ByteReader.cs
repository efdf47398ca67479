// Stand-in for NGUI's ByteReader, written from the game's callers: reads NGUI's "KEY = value" text files.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the lines of a text asset.
/// </summary>
public class ByteReader
{
	#region Fields
	private readonly string text;
	#endregion

	#region Methods
	/// <summary>
	/// Creates a reader of the text asset's text.
	/// </summary>
	public ByteReader(TextAsset asset)
	{
		this.text = asset.text ?? string.Empty;
	}

	/// <summary>
	/// Reads "KEY = value" lines into a dictionary: keys and values are trimmed, a "\n" in a value is a line
	/// break, lines starting with "//" and lines without a key are skipped, a later key replaces an earlier one.
	/// </summary>
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (string line in this.text.Split('\n'))
		{
			if (line.StartsWith("//", StringComparison.Ordinal))
			{
				continue;
			}
			int separator = line.IndexOf('=');
			if (separator < 0)
			{
				continue;
			}
			string key = line.Substring(0, separator).Trim();
			string value = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
			if (key.Length > 0)
			{
				dictionary[key] = value;
			}
		}
		return dictionary;
	}
	#endregion
}
