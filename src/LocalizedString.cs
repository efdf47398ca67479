/*
 * Holds a localization id with its text and a case format that is applied when the text is read
 * through LocalizedFormattedText.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizedString : RENVEVIAClass {

	[SerializeField] private StringFormats stringFormat = StringFormats.Default;
	[SerializeField] private string id = string.Empty;
	[SerializeField] private string localizedText = string.Empty;

	public string Id { get { return id; } set { id = value; } }
	public string LocalizedText { get { return localizedText; } set { localizedText = value; } }
	public StringFormats StringFormat { get { return stringFormat; } set { stringFormat = value; } }
	public string LocalizedFormattedText {
		get {
			// Null or empty text is returned as is, so no format is applied to it.
			if (string.IsNullOrEmpty(localizedText)) {
				return localizedText;
			} else {
				switch (stringFormat) {
					case StringFormats.ToLower:
						return localizedText.ToLower();
					case StringFormats.ToUpper:
						// For example, the text Start with ToUpper gives START.
						return localizedText.ToUpper();
					case StringFormats.StartWithCapital:
						return localizedText.Capitalize();
					default:
						return localizedText;
				}
			}
		}
	}
	public override string Label { get { return id; } }

	public enum StringFormats {
		Default,
		ToLower,
		ToUpper,
		StartWithCapital
	}
}
