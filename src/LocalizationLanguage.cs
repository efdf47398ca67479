/*
 * Describes one selectable language: its enum value, whether it is enabled, and a display name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LocalizationLanguage : RENVEVIAClass {

	[SerializeField] private LocalizationManager.Languages language;
	[SerializeField] private bool isEnabled = false;
	[SerializeField] private string displayName = string.Empty;

	public LocalizationLanguage(LocalizationManager.Languages language) {
		this.language = language;
		// The display name starts as the upper-cased enum name, for example GERMAN for German.
		this.displayName = language.ToString().ToUpper();
	}

	public LocalizationManager.Languages Language { get { return language; } }
	public bool IsEnabled { get { return isEnabled; } }
	public string DisplayName { get { return displayName; } }
	public override string Label { get { return language.ToString(); } }
}
