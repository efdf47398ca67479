/*
 * Builds one section of the settings panel. It first sets the title according to TitleMode, then
 * instantiates a SettingsButton prefab under the table for each button record. A section whose
 * title is ignored and that holds a single button removes its UITable and records a
 * TableCorrection. Callers read that value back through the accessors together with ButtonsTable.
 */
using UnityEngine;

public class SettingsContent : UIObject
{
    #region Serialize Fields

    [Tooltip("UILabel used for the content text")]
    [SerializeField]
    private UILabel contentTextLabel;

    [Tooltip("UITable used for the buttons")]
    [SerializeField]
    private UITable buttonsTable;

    #endregion

    #region Private Fields

    /// <summary>
    /// Set only when the table is removed, and stays 0 otherwise.
    /// </summary>
    private float tableCorrection;

    #endregion

    #region Accessors

    public UITable ButtonsTable
    {
        get
        {
            return buttonsTable;
        }
    }

    public float TableCorrection
    {
        get
        {
            return tableCorrection;
        }
    }

    #endregion

    #region Public Methods

    public void Initialize(SettingsContentData contentData, float tablePadding)
    {
        switch (contentData.TitleMode)
        {
            case SettingsContentData.TitleModes.Show:
                contentTextLabel.text = contentData.ContentText;
                contentTextLabel.GetComponent<LocalizedObject>().UpdateLabel(contentData.LocalizedId);
                break;

            // Hide keeps the label active but makes it invisible, whereas Ignore deactivates its
            // object.
            case SettingsContentData.TitleModes.Hide:
                contentTextLabel.alpha = 0f;
                break;

            case SettingsContentData.TitleModes.Ignore:
                contentTextLabel.gameObject.SetActive(false);
                break;

        }

        SettingsButton buttonResource = Resources.Load<SettingsButton>("Prefabs/Objects/Menus/Tabs/SettingsTab/SettingsButton");

        foreach (SettingsButtonData buttonData in contentData.SettingsButtons.List)
        {
            // The object name replaces spaces with underscores, so "Sound Effects" becomes
            // Sound_Effects_Button.
            InstantiateUIObject(buttonResource, buttonsTable.transform, string.Format("{0}_Button", buttonData.ButtonText.Replace(' ', '_')), delegate (SettingsButton b)
             {
                 b.Initialize(buttonData);
             }, false);
        }

        if (contentData.TitleMode.Equals(SettingsContentData.TitleModes.Ignore) && contentData.SettingsButtons.List.Count.IsSingular())
        {
            // A tablePadding of 10 and a table padding.y of 4 give 10 * 2 - 4 * 2 = 12.
            tableCorrection = tablePadding * 2f - buttonsTable.padding.y * 2f;

            // ButtonsTable returns null after this point, so callers have to allow for a missing
            // table.
            DestroyImmediate(buttonsTable);

            buttonsTable = null;
        }
    }

    #endregion
}
