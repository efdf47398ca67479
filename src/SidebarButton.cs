/*
 * Drives one sidebar button whose look is a set of child objects, one for each ButtonModes value
 * and named after it. Initialize fills each mode's sprite and label from SidebarButtonData and may
 * redirect the click handler. UpdateState then shows the one mode object that matches, updates the
 * progress text and enables or disables the linked tab. HandleClick and HandleSocial do nothing
 * while the shared IsAnimating flag is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SidebarButton : UIObject
{
	public enum ButtonModes
	{
		Inactive,
		Active,
		Alternative,
		Plus,
		Progress
	}

	/// <summary>
	/// Static, so one flag is shared by every sidebar button and blocks all their clicks at once.
	/// </summary>
	public static bool IsAnimating = false;

	private SidebarMenu.SidebarTabs sidebarTabType;

	private SidebarTab sidebarTab;

	private Dictionary<SidebarButton.ButtonModes, GameObject> buttonObjects = new Dictionary<SidebarButton.ButtonModes, GameObject>();

	private UILabel progressLabel;

	private GameObject exclamationMark;

	private bool exclamationMarkActive;

	public SidebarTab SidebarTab
	{
		get
		{
			return this.sidebarTab;
		}
	}

	public bool ExclamationMarkActive
	{
		set
		{
			this.exclamationMarkActive = value;
			this.exclamationMark.SetActive(value);
		}
	}

	public void Initialize(SidebarButtonData sidebarButtonData, SidebarTab sidebarTab)
	{
		base.Initialize();
		this.sidebarTabType = sidebarButtonData.SidebarTabType;
		this.sidebarTab = sidebarTab;
		this.exclamationMark = base.transform.FindChild("ExclamationMark").gameObject;
		// Every enum value needs a child with the same name, or the gameObject access on a missing
		// child throws.
		foreach (SidebarButton.ButtonModes buttonMode in Enum.GetValues(typeof(SidebarButton.ButtonModes)))
		{
			this.AddButtonMode(buttonMode, sidebarButtonData);
		}
		if (sidebarButtonData.HasAlternativeAction)
		{
			// Only the first onClick entry is renamed, so the alternative action replaces that
			// entry's target method by name.
			base.gameObject.GetComponent<UIEventTrigger>().onClick[0].methodName = sidebarButtonData.AlternativeAction;
		}
	}

	private void AddButtonMode(SidebarButton.ButtonModes buttonMode, SidebarButtonData sidebarButtonData)
	{
		GameObject buttonObject = base.transform.FindChild(buttonMode.ToString()).gameObject;
		// The Plus mode's sprite and label are left as they are.
		if (!buttonMode.Equals(SidebarButton.ButtonModes.Plus))
		{
			UISprite buttonSprite = buttonObject.transform.FindChild("ButtonSprite").GetComponent<UISprite>();
			UILabel buttonLabel = buttonObject.transform.FindChild("ButtonLabel").GetComponent<UILabel>();
			buttonLabel.text = sidebarButtonData.DisplayName;
			switch (buttonMode)
			{
			case SidebarButton.ButtonModes.Inactive:
				buttonSprite.spriteName = sidebarButtonData.InactiveSprite;
				break;
			case SidebarButton.ButtonModes.Active:
				buttonSprite.spriteName = sidebarButtonData.ActiveSprite;
				break;
			case SidebarButton.ButtonModes.Alternative:
				// An empty alternative sprite keeps the sprite already set, while the label text
				// is still replaced.
				if (!string.IsNullOrEmpty(sidebarButtonData.AlternativeSprite))
				{
					buttonSprite.spriteName = sidebarButtonData.AlternativeSprite;
				}
				buttonLabel.text = sidebarButtonData.AlternativeDisplayName;
				break;
			}
			buttonLabel.GetComponent<LocalizedObject>().UpdateLabel(buttonMode.Equals(SidebarButton.ButtonModes.Alternative) ? sidebarButtonData.AlternativeLocalizedId : sidebarButtonData.LocalizedId);
			buttonSprite.MakePixelPerfect();
			buttonObject.transform.FindChild("ButtonLabel").GetComponent<UILabel>();
		}
		if (buttonMode.Equals(SidebarButton.ButtonModes.Progress))
		{
			this.progressLabel = buttonObject.transform.FindChild("ProgressLabel").GetComponent<UILabel>();
		}
		// Dictionary.Add throws on a duplicate key, so Initialize must run only once per button.
		this.buttonObjects.Add(buttonMode, buttonObject);
	}

	public void UpdateState(SidebarButton.ButtonModes buttonMode, string progress = null, bool handleDisable = true, bool clearAlternative = true)
	{
		// With clearAlternative false, a button showing its Alternative mode keeps it, and the
		// progress text and tab are left untouched.
		if (!clearAlternative && this.buttonObjects[SidebarButton.ButtonModes.Alternative].activeSelf)
		{
			return;
		}
		foreach (KeyValuePair<SidebarButton.ButtonModes, GameObject> keyValuePair in this.buttonObjects)
		{
			keyValuePair.Value.SetActive(keyValuePair.Key.Equals(buttonMode));
		}
		this.UpdateProgress(progress);
		if (this.sidebarTab.Exists())
		{
			if (buttonMode.Equals(SidebarButton.ButtonModes.Active))
			{
				this.sidebarTab.Enable();
				this.ExclamationMarkActive = false;
			}
			else if (handleDisable)
			{
				this.sidebarTab.Disable();
			}
			// For the store tab, any mode other than Active recomputes the mark from unopened
			// booster packs, while Active always clears it.
			if (!buttonMode.Equals(SidebarButton.ButtonModes.Active) && this.sidebarTabType.Equals(SidebarMenu.SidebarTabs.StoreTab))
			{
				this.ExclamationMarkActive = RENVEVIAManagerInstance<BoosterPackManager>.Instance.UnopenedBoosterPacks.IsFilled();
			}
		}
	}

	public void UpdateProgress(string progress)
	{
		if (this.progressLabel.Exists())
		{
			this.progressLabel.text = progress;
		}
	}

	public void HandleClick()
	{
		if (SidebarButton.IsAnimating)
		{
			return;
		}
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu m)
		{
			m.SetSidebarTab(this.sidebarTabType, true);
		});
	}

	public void HandleSocial()
	{
		if (SidebarButton.IsAnimating)
		{
			return;
		}
		RENVEVIAManagerInstance<UnitySocialManager>.Instance.OpenUnitySocial();
	}
}
