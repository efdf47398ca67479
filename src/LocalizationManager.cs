/*
 * Loads the localization tree for the current language and answers text lookups by folder path,
 * file and key. Initialize counts enabled languages, builds the folder lookups, then loads the
 * files; UpdateLanguage reloads them and refreshes each registered localized object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : RENVEVIAManagerInstance<LocalizationManager> {
	
	[SerializeField] private LocalizationFolder localizationFolder = new LocalizationFolder("Localization");
	[SerializeField] private LocalizationLanguageDropDownList localizationLanguages = new LocalizationLanguageDropDownList();
	[SerializeField] private bool importAfterExport = true;
	private LocalizationManager.Languages language;
	private int activeLanguages = 1;
	private List<LocalizedObject> activeLocalizedObjects = new List<LocalizedObject>();

	public LocalizationFolder LocalizationFolder { get { return localizationFolder; } }
	public LocalizationLanguageDropDownList LocalizationLanguages { get { return localizationLanguages; } }
	public bool ImportAfterExport { get { return importAfterExport; } set { importAfterExport = value; } }
	public LocalizationManager.Languages Language { get { return language; } set { language = value; } }
	public int ActiveLanguages { get { return activeLanguages; } }
	public List<LocalizedObject> ActiveLocalizedObjects { get { return activeLocalizedObjects; } }
	/// <summary>
	/// Indexes the language list by the enum's value, so the list must stay in the same order as
	/// Languages.
	/// </summary>
	public string LanguageName { get { return localizationLanguages.List[(int)language].DisplayName; } }
	public bool LanguageSelectEnabled { get { return activeLanguages > 1; } }

	public override void Initialize() {
		base.Initialize();
		// Language selection is offered only when more than one language is enabled.
		activeLanguages = localizationLanguages.List.FindAll(l => l.IsEnabled).Count;
		localizationFolder.Initialize();
		UpdateLocalizationObjects(language);
	}

	public LocalizationFile AddLocalizationFile(List<string> folders, string fileName) {
		return localizationFolder.AddLocalizationFile(folders, fileName);
	}

	public void UpdateLocalizationObjects(LocalizationManager.Languages language) {
		// The root folder's own name is not part of the path, so for German a file Menu in
		// subfolder UI loads from Data/Localization/German/UI/Menu.
		localizationFolder.UpdateLocalizationObjects(string.Format("Data/Localization/{0}", language));
	}

	public void UpdateLanguage(LocalizationManager.Languages language) {
		this.language = language;
		UpdateLocalizationObjects(language);
		// Labels refresh only after the files are reloaded, so they read the new language's text.
		activeLocalizedObjects.HandleAction(o => o.RefreshLabel());
	}

	public LocalizationFile FindLocalizationFile(string folderPath, string fileName) {
		List<string> folders = new List<string>(folderPath.Split('/'));
		return localizationFolder.FindLocalizationFile(folders, fileName, false);
	}

	public string FindLocalizedObject(string folderPath, string fileName, string objectName, string defaultText = null) {
		LocalizationFile file = FindLocalizationFile(folderPath, fileName);
		// A missing file or a null or empty entry makes the call return defaultText, which is null
		// when none is given.
		string localizedText = file.Exists() ? file.LocalizedObjects.Get(objectName) : string.Empty;
		return string.IsNullOrEmpty(localizedText) ? defaultText : localizedText;
	}

	// Modify this enum to add new languages to the game
	public enum Languages {
		English, American, German, Dutch, Spanish, French, Italian, Portuguese, Chinese, Russian, Greek, Turkish
	}
}
