using System;

/// <summary>
/// Application settings of the build profile.
/// </summary>
[Serializable]
public class ApplicationSettings : RENVEVIAClass
{
}
