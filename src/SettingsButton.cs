/*
 * Configures one settings-menu button from a SettingsButtonData record and holds the handlers its
 * events call by name. Initialize sets the text and the layout visuals, then wires one event: a
 * UIToggle change for checkbox layouts, OpenURL for URL actions, or the data's named method
 * otherwise. The Set methods copy the current option flags from PlayerManager into the toggle's
 * start state. The Handle methods flip an option through PlayerManager, mute or unmute the
 * matching audio type, and then resync the toggle.
 */
using System;
using UnityEngine;

public class SettingsButton : Button
{
    #region Serialize Fields

    [Tooltip("UILabel used for the button text")]
    [SerializeField]
    private UILabel buttonTextLabel;

    [Tooltip("UISprite used for the button icon")]
    [SerializeField]
    private UISprite iconSprite;

    [Tooltip("UISprite used for the checkbox background")]
    [SerializeField]
    private UISprite checkBoxBackground;

    [Tooltip("UISprite used for the checkbox icon")]
    [SerializeField]
    private UISprite checkBoxIcon;

    #endregion

    #region Private Fields

    /// <summary>
    /// Kept from Initialize so that OpenURL can read its Url.
    /// </summary>
    [NonSerialized]
    private SettingsButtonData buttonData;

    /// <summary>
    /// Created only for checkbox layouts. SetMusic and SetSFX dereference it, so those methods only
    /// suit checkbox buttons.
    /// </summary>
    [NonSerialized]
    private UIToggle uiToggle;

    #endregion

    #region Public Methods

    public void Initialize(SettingsButtonData buttonData)
    {
        this.buttonData = buttonData;

        buttonTextLabel.text = buttonData.ButtonText;
        buttonTextLabel.GetComponent<LocalizedObject>().UpdateLabel(buttonData.LocalizedId);

        // Layouts other than Icon and CheckBox leave both optional visuals untouched.
        switch (buttonData.LayoutType)
        {
            case SettingsButtonData.LayoutTypes.Icon:
                iconSprite.transform.gameObject.SetActive(true);
                iconSprite.spriteName = buttonData.IconId;
                break;

            case SettingsButtonData.LayoutTypes.CheckBox:
                checkBoxBackground.transform.parent.gameObject.SetActive(true);

                break;
        }

        // The checkbox layout takes precedence and its ButtonAction is never checked, so a
        // checkbox button never opens a URL.
        if (buttonData.LayoutType.Equals(SettingsButtonData.LayoutTypes.CheckBox))
        {
            uiToggle = gameObject.AddComponent<UIToggle>();
            // EventDelegate looks up MethodName on this component by name, so the data must name a
            // method of this class, such as HandleMusic.
            uiToggle.onChange.Add(new EventDelegate(this, buttonData.MethodName));

            uiToggle.activeSprite = checkBoxIcon;
            uiToggle.instantTween = true;
        }
        else if (buttonData.ButtonAction.Equals(SettingsButtonData.ButtonActions.URL))
        {
            gameObject.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this, "OpenURL"));
        }
        else
        {
            gameObject.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this, buttonData.MethodName));
        }

        UpdateType(buttonData.ButtonType);

        if (!string.IsNullOrEmpty(buttonData.InitializeMethodName))
        {
            // Invoke with zero delay defers the named method, such as SetMusic, to a later frame
            // instead of calling it right away.
            Invoke(buttonData.InitializeMethodName, 0f);
        }
    }

    protected override void UpdateGraphics()
    {
        base.UpdateGraphics();

        // The checkbox background takes the shadow colour chosen by the base graphics update.
        checkBoxBackground.color = backgroundShadow.color;
    }

    public void SetMusic()
    {
        uiToggle.startsActive = RENVEVIAManagerInstance<PlayerManager>.Instance.CurrentOptions.HasFlag(GameSettings.Options.Music);
    }

    public void HandleMusic()
    {
        // ToggleOption receives two callbacks, the first unmuting and the second muting, and
        // decides which one runs.
        RENVEVIAManagerInstance<PlayerManager>.Instance.ToggleOption(GameSettings.Options.Music, delegate
        {
            RENVEVIAManagerInstance<AudioManager>.Instance.Unmute(AudioFile.AudioTypes.Music);
        }, delegate
        {
            RENVEVIAManagerInstance<AudioManager>.Instance.Mute(AudioFile.AudioTypes.Music);
        });

        // Resyncs the toggle's start state with the option flag after it has changed.
        SetMusic();
    }

    public void SetSFX()
    {
        uiToggle.startsActive = RENVEVIAManagerInstance<PlayerManager>.Instance.CurrentOptions.HasFlag(GameSettings.Options.Sound);
    }

    public void HandleSFX()
    {
        RENVEVIAManagerInstance<PlayerManager>.Instance.ToggleOption(GameSettings.Options.Sound, delegate
        {
            RENVEVIAManagerInstance<AudioManager>.Instance.Unmute(AudioFile.AudioTypes.Sound);
        }, delegate
        {
            RENVEVIAManagerInstance<AudioManager>.Instance.Mute(AudioFile.AudioTypes.Sound);
        });

        SetSFX();
    }

    public void HandleLanguage()
    {
        LocalizationManager localizationManager = RENVEVIAManagerInstance<LocalizationManager>.Instance;
        // Only enabled languages take part in the cycle.
        System.Collections.Generic.List<LocalizationLanguage> languages = localizationManager.LocalizationLanguages.List.FindAll(l => l.IsEnabled);
        // Steps to the next enabled language and wraps around: with three enabled languages and
        // the current one at index 2, (2 + 1) % 3 gives 0. If the current language is not among
        // the enabled ones, FindIndex returns -1 and the cycle lands on index 0.
        localizationManager.UpdateLanguage(languages[(languages.FindIndex(l => l.Language.Equals(localizationManager.Language)) + 1) % languages.Count].Language);
        buttonTextLabel.text = localizationManager.LanguageName;
    }

    public void RestorePurchases()
    {
        RENVEVIATools.Log("RestorePurchases", true);
    }

    public void OpenURL()
    {
        Application.OpenURL(buttonData.Url);
    }

    #endregion
}
