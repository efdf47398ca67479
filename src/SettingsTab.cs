/*
 * Builds the settings sidebar tab from two column tables. For each column the build profile
 * supplies a flag set of content types, and one SettingsContent is instantiated for each set flag
 * that has matching data in settingsContent. On Enable, each content's buttons table and both
 * columns are repositioned. Each column's entries are then shifted vertically by a running sum of
 * their corrections, and the column's table component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsTab : SidebarTab
{

    [SerializeField]
    private SettingsContentDataDropDownList settingsContent = new SettingsContentDataDropDownList();

	private UITable leftColumn;
	private UITable rightColumn;    
	private List<SettingsContent> settingsContentObjects = new List<SettingsContent>();
	
    public override void Initialize(int sidebarWidth)
    {
        base.Initialize(sidebarWidth);

        leftColumn = transform.FindChild("LeftColumn").GetComponent<UITable>();
        rightColumn = transform.FindChild("RightColumn").GetComponent<UITable>();

        var settingsContentResource = Resources.Load<SettingsContent>("Prefabs/Objects/Menus/Tabs/SettingsTab/SettingsContent");

        HandleColumnContent(settingsContentResource, BuildProfile.Instance.CastawayHomeSettings.LeftColumnSettings, leftColumn);
        HandleColumnContent(settingsContentResource, BuildProfile.Instance.CastawayHomeSettings.RightColumnSettings, rightColumn);
    }

    public void HandleColumnContent(SettingsContent settingsContentResource, SettingsContentData.ContentTypes contentTypes, UITable targetTable)
    {
        // Enum.GetValues yields members in ascending value order, so contents are created in that
        // order.
        foreach (SettingsContentData.ContentTypes contentType in System.Enum.GetValues(typeof(SettingsContentData.ContentTypes)))
        {
            if (contentTypes.HasFlag(contentType))
                CreateContent(settingsContentResource, contentType, targetTable);
        }
    }

    public void CreateContent(SettingsContent settingsContentResource, SettingsContentData.ContentTypes contentType, UITable targetTable)
    {
        // Takes the first data entry for the type. When IsNullOrEmpty holds for the result, the
        // type is skipped and nothing is created.
        var settingsContentData = settingsContent.List.Find(d => d.ContentType.Equals(contentType));

        if (settingsContentData.IsNullOrEmpty())
            return;

        var settingObject = InstantiateUIObject<SettingsContent>(settingsContentResource,
            targetTable.transform,
            string.Format("{0}_Content", contentType),
            b =>
            {
                // Passes the table's vertical padding to each content's Initialize.
                b.Initialize(settingsContentData, targetTable.padding.y);

            }, false);

        settingsContentObjects.Add(settingObject);
    }

    public override void Enable()
    {
        base.Enable();

        // Skipped unless both columns exist, which Initialize sets up.
        if (leftColumn.Exists() && rightColumn.Exists())
        {
            foreach (SettingsContent contentObject in settingsContentObjects)
            {
                if (contentObject.ButtonsTable.Exists())
                    contentObject.ButtonsTable.Reposition();
            }
            
            SortTable(leftColumn);
            SortTable(rightColumn);
        }
    }

    private void SortTable(UITable column)
    {
        column.Reposition();
        float tableCorrection = 0.0f;

        // Offsets accumulate, and only entries parented to this column count. With corrections 10
        // and 5, the first entry moves 10 and the second moves 15.
        foreach (SettingsContent contentObject in settingsContentObjects.FindAll(s => s.transform.parent.Equals(column.transform)))
        {
            tableCorrection += contentObject.TableCorrection;
            contentObject.transform.localPosition += new Vector3(0, tableCorrection, 0);
        }

        // The table component is switched off once the positions are final. Each later Enable
        // still calls Reposition on it explicitly before shifting again.
        column.enabled = false;
    }
        
}
