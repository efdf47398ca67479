/*
 * Hosts a tabbed view of an interior with objectives, ratings and rewards tabs, one tab and one
 * tab button per enum value. Each tab and button is loaded from a prefab whose path is built from
 * the enum name, and every tab shares one preview camera. UpdateInterior must be called to pick
 * the interior and show a starting tab. UpdateTabButton swaps the active button and tab, and
 * Refresh forwards to the active tab. In interior view, the interior view UI is hidden while the
 * popup is open and shown again on Disable, and Close clears every tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class InteriorLevelPopup : Popup
{
	public enum InteriorLevelPopupTypes
	{
		ObjectivesTab,
		RatingsTab,
		RewardsTab
	}

	/// <summary>
	/// Defaults to ObjectivesTab, the first enum value, until UpdateInterior chooses a tab.
	/// </summary>
	InteriorLevelPopupTypes currentActiveTab;
	UIGrid tabGrid;

	Dictionary<InteriorLevelPopupTypes, InteriorLevelPopupTabButton> buttons = new Dictionary<InteriorLevelPopupTypes, InteriorLevelPopupTabButton>();
	Dictionary<InteriorLevelPopupTypes, InteriorLevelTab> tabs = new Dictionary<InteriorLevelPopupTypes, InteriorLevelTab>();
	Transform contentHolder;

	Interior interior;

	public override void Initialize()
	{
		base.Initialize();

		tabGrid = transform.FindChild("PopupHeader/Tabs/Grid").GetComponent<UIGrid>();
		contentHolder = transform.FindChild("PopupContent");

		// A single preview camera is placed under the world map manager's preview transform and
		// handed to every tab.
		Camera previewCamera = UnityEngine.Object.Instantiate<Camera>(UnityEngine.Resources.Load<Camera>("Prefabs/Cameras/InteriorPreviewCamera"));
		previewCamera.name = "InteriorPreviewCamera";
		previewCamera.transform.parent = RENVEVIAManagerInstance<WorldMapManager>.Instance.InteriorPreviewTransform;
		previewCamera.transform.ResetLocal();

		foreach(InteriorLevelPopupTypes value in Enum.GetValues(typeof(InteriorLevelPopupTypes)))
		{
			// The local copy gives each button's initialize delegate its own tab type.
			InteriorLevelPopupTypes type = value;

			// Tabs are created disabled; only UpdateTabButton enables one.
			CreateInteriorLevelPopupElement<InteriorLevelTab>(type, "Tabs", string.Empty, contentHolder, tabs, delegate (InteriorLevelTab t) {
				t.Initialize(previewCamera);
			}, true);

			CreateInteriorLevelPopupElement<InteriorLevelPopupTabButton>(type, "TabButtons", "Button", tabGrid.transform, buttons, delegate (InteriorLevelPopupTabButton t) {
				t.Initialize(type);
			});
		}

		tabGrid.repositionNow = true;
	}

	public override void Enable()
	{
		base.Enable();

		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			RENVEVIAManagerInstance<UIManager>.Instance.Get<InteriorView>().Hide();
		}

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(gameObject.layer);
		});
	}

	public override void Disable()
	{
		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			RENVEVIAManagerInstance<UIManager>.Instance.Get<InteriorView>().Show();
		}

		// Guards against disabling before any tab has been created.
		if(tabs.ContainsKey(currentActiveTab))
		{
			tabs[currentActiveTab].Disable();
		}

		base.Disable();

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(9);
		});
	}

	void CreateInteriorLevelPopupElement<T>(InteriorLevelPopupTypes interiorLevelPopupType, string pathType, string objectType, Transform parentTransform, Dictionary<InteriorLevelPopupTypes, T> objectDictionary, Action<T> initializeAction, bool disableObject = false) where T : UIObject
	{
		// For example, pathType "Tabs", RatingsTab and an empty objectType load
		// "Prefabs/Objects/Popups/InteriorLevelPopupTabs/InteriorLevelPopupRatingsTab", and the
		// buttons add "Button" to the name.
		T prefab = UnityEngine.Resources.Load<T>(string.Format("Prefabs/Objects/Popups/InteriorLevelPopup{0}/InteriorLevelPopup{1}{2}", pathType, interiorLevelPopupType, objectType));
		T element = this.InstantiateUIObject<T>(
			prefab,
			parentTransform,
			prefab.name,
			initializeAction,
			false
		);
		// Dictionary.Add throws on a repeated key, so each tab type can be created only once.
		objectDictionary.Add(interiorLevelPopupType, element);

		if(disableObject)
		{
			element.Disable();
		}
	}

	public void UpdateTabButton(InteriorLevelPopupTabButton interiorLevelTabButton, InteriorLevelPopupTypes interiorLevelPopupType, bool forceUpdate = false)
	{
		// Clicking the already active tab does nothing unless forced. UpdateInterior forces it so
		// the starting tab is refreshed even when it is already current.
		if(!forceUpdate && interiorLevelPopupType.Equals(currentActiveTab))
		{
			return;
		}

		buttons[currentActiveTab].UpdateState(false, interior);
		tabs[currentActiveTab].Disable();

		currentActiveTab = interiorLevelPopupType;

		buttons[currentActiveTab].UpdateState(true, interior);
		tabs[currentActiveTab].Enable();
		tabs[currentActiveTab].UpdateInterior(interior);
	}

	public void UpdateInterior(Interior interior, InteriorLevelPopupTypes startTab = InteriorLevelPopupTypes.ObjectivesTab)
	{
		this.interior = interior;

		// The rewards button is shown only when no tutorial is active or when the tutorial's
		// current objective allows it.
		buttons[InteriorLevelPopupTypes.RewardsTab].gameObject.SetActive(RENVEVIAManagerInstance<TutorialManager>.Instance.ActiveTutorial.IsNullOrEmpty() || RENVEVIAManagerInstance<TutorialManager>.Instance.ActiveTutorial.CurrentObjective.RewardsTabActive);
		tabGrid.repositionNow = true;

		UpdateTabButton(buttons[startTab], startTab, true);

		foreach(KeyValuePair<InteriorLevelPopupTypes, InteriorLevelPopupTabButton> button in buttons)
		{
			button.Value.UpdateGraphics(interior);
		}
	}

	public void VisitLevel()
	{
		Interior interior = this.interior;

		// Closes the popup through the UI manager before the sidebar tab is closed and the quest
		// is started.
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorLevelPopup>(delegate (InteriorLevelPopup p) {
			p.Close();
		});

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu s) {
			s.CloseTab(interior);
		});

		RENVEVIAManagerInstance<WorldMapManager>.Instance.SetInterior(interior);
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest.StartQuest();
	}

	public override void Refresh()
	{
		tabs[currentActiveTab].Refresh();
	}

	public override void Close()
	{
		// Does nothing when the popup may not be closed, so the tabs are not cleared either.
		if(!canBeClosed)
		{
			return;
		}

		foreach(KeyValuePair<InteriorLevelPopupTypes, InteriorLevelTab> tab in tabs)
		{
			tab.Value.Clear();
		}

		base.Close();
	}
}
