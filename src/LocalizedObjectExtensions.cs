/*
 * Concrete serializable drop-down list types: the language list passes true to the base
 * constructor, the localized-string list passes false.
 */
using System;
using UnityEngine;
#region System.Serializable class extensions

[Serializable]
public class LocalizationLanguageDropDownList : RENVEVIASelectionDropDownList<LocalizationLanguage>
{
    public LocalizationLanguageDropDownList() : base(true)
    {
    }
}

[Serializable]
public class LocalizedStringDropDownList : RENVEVIASelectionDropDownList<LocalizedString>
{
    public LocalizedStringDropDownList() : base(false)
    {
    }
}

#endregion
