using System;

/// <summary>
/// Theme event drop down list
/// </summary>
[Serializable]
public class ThemeEventDropDownList : RENVEVIASelectionDropDownList<ThemeEvent>
{
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ThemeEventDropDownList"/> class.
    /// </summary>
    public ThemeEventDropDownList()
        : base(true)
    {
    }
    #endregion
}
