/*
 * Fills the UILabel on the same object with text from a localization file, which the
 * LocalizationManager finds from a folder path and a file name. In play mode, enabling the
 * component adds it to the manager's ActiveLocalizedObjects list. When the language has changed or
 * no id dictionary exists yet, it copies file texts into the configured strings, rebuilds the id
 * dictionary and redraws the label. A lookup checks that dictionary first, then the file itself,
 * and applies a case format. The last id and format arguments are kept so that RefreshLabel and
 * the parameterless UpdateLabel can redraw the same text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LocalizedObject : RENVEVIAMonoBehaviour
{
    public enum LocalizationTypes
    {
        Single,
        Multiple,
        All
    }

    [SerializeField]
    private LocalizationTypes localizationType;

    [SerializeField]
    private LocalizedString.StringFormats localizedStringFormat;

    /// <summary>
    /// Format arguments from the last UpdateLabel call that resolved a non-empty id.
    /// </summary>
    private object[] currentObjects;

    #region LocalizationFile Related Fields and Properties
    [SerializeField]
    private string folderPath = string.Empty;

    [SerializeField]
    private string fileName = string.Empty;

    [SerializeField]
    private LocalizedStringDropDownList localizedStrings = new LocalizedStringDropDownList();
    
    /// <summary>
    /// Stays null until UpdateLocalizedIds runs. UpdateLocalization treats an existing dictionary
    /// plus an unchanged language as already up to date.
    /// </summary>
    Dictionary<string, LocalizedString> localizedIds = null;

    /// <summary>
    /// Language that was last applied. UpdateLocalization compares it with
    /// LocalizationManager.Instance.Language.
    /// </summary>
    private LocalizationManager.Languages currentLocalization;

    private LocalizationFile localizationFile = null;
    /// <summary>
    /// Resolves the file through the manager when the cached one is null or empty. OnDisable clears
    /// the cache, so the first access after re-enabling resolves it again.
    /// </summary>
    public LocalizationFile LocalizationFile
    {
        get
        {
            if (localizationFile.IsNullOrEmpty())
                UpdateLocalizationFile();
            return localizationFile;
        }
    }

    /// <summary>
    /// Id of the last label drawn. On first enable it is empty, so UpdateLabel falls back to the
    /// first configured string's id.
    /// </summary>
    private string currentId = string.Empty;
    #endregion

    #region Main Methods
    /// <summary>
    /// Runs only in play mode with a manager present. The label is redrawn only when
    /// UpdateLocalization reports that it refreshed the strings.
    /// </summary>
    void OnEnable()
    {
        if (Application.isPlaying && LocalizationManager.HasInstance)
        {
            LocalizationManager.Instance.ActiveLocalizedObjects.SafelyAdd(this);

            if (UpdateLocalization())
            {
                UpdateLocalizedIds();
                UpdateLabel();
            }
        }
    }

    /// <summary>
    /// Dropping the cached file makes a later enable or access pick up whichever file the manager
    /// returns at that time.
    /// </summary>
    void OnDisable()
    {
        if (Application.isPlaying && LocalizationManager.HasInstance)
        {
            localizationFile = null;
            LocalizationManager.Instance.ActiveLocalizedObjects.SafelyRemove(this);
        }
    }

    #endregion

    #region Localization File related methods

    public void UpdateLocalizationFile()
    {
        localizationFile = LocalizationManager.Instance.FindLocalizationFile(folderPath,fileName);
    }

    /// <summary>
    /// Replaces the stored file name before resolving. The configured strings are refilled only
    /// when the new file was found; the id dictionary is not rebuilt here.
    /// </summary>
    public void UpdateLocalizationFile(string fileName)
    {
        this.fileName = fileName;

        UpdateLocalizationFile();
        if (localizationFile.Exists())
            UpdateLocalizedStrings();
    }

    #endregion

    /// <summary>
    /// Returns true only when the strings were refreshed. currentLocalization is recorded before
    /// the file check, so a missing file still marks the new language as seen, and the next call
    /// returns false without retrying.
    /// </summary>
    public bool UpdateLocalization()
    {
        //Update if localization data is updated
        if (localizedIds.Exists() && currentLocalization.Equals(LocalizationManager.Instance.Language))
            return false;

        currentLocalization = LocalizationManager.Instance.Language;

        //Check if the language file is null
        if (LocalizationFile.IsNullOrEmpty())
            return false;
        
        UpdateLocalizedStrings();

        return true;
    }

    /// <summary>
    /// For each configured entry, sets LocalizedText to the file's LocalizedObjects value looked up
    /// by that entry's Id.
    /// </summary>
    private void UpdateLocalizedStrings()
    {
        for (int i = 0; i < localizedStrings.Count; i++)
        {
            localizedStrings.List[i].LocalizedText = this.LocalizationFile.LocalizedObjects.Get(localizedStrings.List[i].Id, null);
        }
    }

    /// <summary>
    /// Rebuilds the dictionary only after a refresh, then always redraws the remembered id and
    /// arguments.
    /// </summary>
    public void RefreshLabel()
    {
        if (UpdateLocalization())
            UpdateLocalizedIds();

        UpdateLabel(currentId, currentObjects);
    }

    /// <summary>
    /// Builds a key from the id and a suffix: for example, id COIN becomes COIN_SINGULAR when
    /// amount.IsSingular() is true and COIN_PLURAL otherwise. No format arguments are passed.
    /// </summary>
    public UILabel PluralizeLabel(string id, int amount)
    {
        return UpdateLabel(string.Format("{0}_{1}", id, amount.IsSingular() ? "SINGULAR" : "PLURAL"));
    }

    public UILabel UpdateLabel()
    {
        return UpdateLabel(currentId, currentObjects);
    }

    /// <summary>
    /// Update the label of the UITextMesh component
    /// </summary>
    /// <param name="id">ID of the localized string</param>
    public UILabel UpdateLabel(string id, params object[] objects)
    {
        //Make sure that the object has a label component
        UILabel label = GetComponent<UILabel>();

        // Without a UILabel, nothing is stored and the missing label is returned.
        if (label.Exists())
        {
            //If id is null or empty, assume that the localization type is multiple and sections is > 0
            if (string.IsNullOrEmpty(id) && localizedStrings.List.IsFilled())
                id = localizedStrings.List.First().Id;

            // If no id is given and no strings are configured, the label text and the remembered
            // id and arguments stay as they were.
            if (string.IsNullOrEmpty(id))
                return label;

            // The id and arguments are remembered only once a usable id is known, so RefreshLabel
            // redraws exactly this text.
            currentId = id;
            currentObjects = objects;

            string localizedString = GetString(id);
            // An empty lookup clears the text. With arguments the text is passed through
            // string.Format, so a text of "{0} coins" with argument 5 becomes "5 coins".
            label.text = string.IsNullOrEmpty(localizedString) ? string.Empty : objects.IsFilled() ? string.Format(localizedString, objects) : localizedString;
        }

        return label;
    }

    /// <summary>
    /// Assigns the LocalizedStrings to a dictionary for faster lookups when getting the string for the label
    /// </summary>
    public void UpdateLocalizedIds()
    {
        // The dictionary is created once and then reused, with entries keyed by each configured
        // string's Id.
        if (localizedStrings.IsNullOrEmpty())
            return;

        if (localizedIds.IsNullOrEmpty())
            localizedIds = new Dictionary<string, LocalizedString>();

        foreach (LocalizedString localizedString in localizedStrings.List)
        {
            localizedIds.Set(localizedString.Id, localizedString);
        }
    }
    
    /// <summary>
    /// Dictionary hits return the entry's own LocalizedFormattedText. Ids that are not configured
    /// are read straight from the file and formatted by this component's localizedStringFormat, or
    /// give an empty string when there is no file.
    /// </summary>
    public string GetString(string id)
    {
        //If the id was found in the localized id dictionary, use the localized id for lookup
        if (localizedIds.IsFilled() && localizedIds.ContainsKey(id))
            return localizedIds[id].LocalizedFormattedText;
        else
            return LocalizationFile.Exists()
                    ? GetFormattedString(LocalizationFile.LocalizedObjects.Get(id, null))
                    : string.Empty;
    }

    /// <summary>
    /// Null or empty input is returned unchanged. ToLower and ToUpper without arguments follow the
    /// current culture's casing rules.
    /// </summary>
    public string GetFormattedString(string localizedString)
    {
        if (string.IsNullOrEmpty(localizedString))
            return localizedString;
            
        switch (localizedStringFormat)
        {
            case LocalizedString.StringFormats.ToLower:
                return localizedString.ToLower();
            case LocalizedString.StringFormats.ToUpper:
                return localizedString.ToUpper();
            case LocalizedString.StringFormats.StartWithCapital:
                return localizedString.Capitalize();
            default:
                return localizedString;
        }
    }
}
