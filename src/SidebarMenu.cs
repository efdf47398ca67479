/*
 * Builds and runs the sidebar menu: a button and tab panel for each tab enabled in the build
 * profile, the currency labels, and the slide animation of the open tab. Initialize instantiates
 * prefabs into two dictionaries keyed by the SidebarTabs flag. SetSidebarTab marks a button active
 * and slides its tab in when nothing was open; CloseTab clears the selection, sets the
 * interior-view button states and slides the tab out. ActiveSidebarTab derives from
 * selectedSidebarButton, which both paths change. Close button and several button modes depend on
 * the game being in the interior view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SidebarMenu : Menu
{
	/// <summary>
	/// Bit flags so a set of tabs fits in one value, e.g. InventoryTab | StoreTab = 6.
	/// </summary>
	[Flags]
	public enum SidebarTabs
	{
		LevelSelectTab = 1 << 0,
		InventoryTab = 1 << 1,
		StoreTab = 1 << 2,
		SettingsTab = 1 << 3,
		WorldMapTab = 1 << 4,
		SocialTab = 1 << 5
	}

	private GameObject baseTab;
	private GameObject closeButton;
	private GameObject sidebarContent;

	private SidebarButton selectedSidebarButton;

	private int sidebarWidth;
	/// <summary>
	/// Read from the close button's shadow sprite; InventoryTab uses it to shift its content and
	/// narrow its colour panel.
	/// </summary>
	private int closeButtonWidth;

	public int CloseButtonWidth
	{
		get
		{
			return closeButtonWidth;
		}
	}
	private GameObject playerInfo;

	private UITable sidebarButtonTable;
	[HideInInspector]
	[Tooltip("Available sidebar buttons")]
	[SerializeField]
	private SidebarButtonDataDropDownList sidebarButtonData = new SidebarButtonDataDropDownList();

	[HideInInspector]
	[SerializeField]
	private float animateTime = 1f;

	/// <summary>
	/// Only tabs enabled in the build profile get a button, and only those without an alternative
	/// action also get a panel here, so the two dictionaries can hold different keys.
	/// </summary>
	private Dictionary<SidebarTabs, SidebarButton> sidebarButtons = new Dictionary<SidebarTabs, SidebarButton>();

	private Dictionary<SidebarTabs, SidebarTab> sidebarTabs = new Dictionary<SidebarTabs, SidebarTab>();

	private Dictionary<PlayerCurrency.CurrencyTypes, UILabel> currencyLabels = new Dictionary<PlayerCurrency.CurrencyTypes, UILabel>();

	public SidebarTab ActiveSidebarTab
	{
		get
		{
			return (selectedSidebarButton.Exists() ? selectedSidebarButton.SidebarTab : null);
		}
	}

	public override bool ActiveForTutorial
	{
		get
		{
			return ActiveSidebarTab.Exists();
		}
	}

	public override void Initialize()
	{
		base.Initialize();

		sidebarContent = transform.FindChild("Sidebar/SidebarContent").gameObject;

		sidebarWidth = transform.FindChild("Sidebar/SidebarContent/SidebarBackground/ShadowSprite").GetComponent<UISprite>().width;

		// Tab panels sit just right of the sidebar.
		transform.FindChild("Sidebar/SidebarTabs").localPosition = new Vector3(sidebarWidth, 0f, 0f);

		baseTab = transform.FindChild("Sidebar/SidebarTabs/BaseTab").gameObject;
		closeButton = transform.FindChild("Sidebar/SidebarTabs/BaseTab/CloseButton").gameObject;

		// The tiling background grows by whole 128-pixel tiles for the extra height: 200 extra
		// pixels gives ceil(1.5625) * 128 = 256, while a shorter screen shrinks it.
		baseTab.transform.FindChild("BaseTabBackground/BackgroundTilingSprite").GetComponent<UISprite>().height += Mathf.CeilToInt((UIManager.Instance.UIRoot.manualHeight - UIManager.Instance.UIRoot.originalHeight) / 128f) * 128;

		SidebarButton sidebarButtonPrefab = Resources.Load<SidebarButton>("Prefabs/Objects/SidebarButton");

		sidebarButtonTable = transform.FindChild("Sidebar/SidebarContent/SidebarButtons/Table").GetComponent<UITable>();

		for(int i = 0;i < sidebarButtonData.List.Count;i++)
		{
			if(!BuildProfile.Instance.CastawayHomeSettings.SidebarTabs.HasFlag(sidebarButtonData.List[i].SidebarTabType))
			{
				continue;
			}

			SidebarTab tab = null;
			SidebarTabs sidebarTabType = sidebarButtonData.List[i].SidebarTabType;

			// A button with an alternative action gets no panel and is initialized with a null
			// tab.
			if(!sidebarButtonData.List[i].HasAlternativeAction)
			{
				SidebarTab sidebarTabPrefab = Resources.Load<SidebarTab>(string.Format("Prefabs/Objects/Menus/Tabs/{0}", sidebarTabType));
				// Panels are created under SidebarTabs and receive the sidebar width.
				tab = InstantiateUIObject<SidebarTab>(sidebarTabPrefab, transform.FindChild("Sidebar/SidebarTabs"), string.Format("{0}_{1}", (i + 1).FormatId(3), sidebarTabType.ToString()), delegate(SidebarTab sidebarTab)
				{
					sidebarTab.Initialize(sidebarWidth);
				});

				sidebarTabs.Add(sidebarTabType, tab);
			}

			SidebarButton sidebarButton = InstantiateUIObject<SidebarButton>(sidebarButtonPrefab, sidebarButtonTable.transform, string.Format("{0}_{1}Button", (i + 1).FormatId(3), sidebarTabType.ToString()), delegate(SidebarButton button)
			{
				button.Initialize(sidebarButtonData.List[i], tab);
			});

			sidebarButtons.Add(sidebarTabType, sidebarButton);
		}

		// Backgrounds stretch to the full UI height.
		transform.FindChild("Sidebar/SidebarContent/SidebarBackground/BackgroundSprite").GetComponent<UISprite>().height = UIManager.Instance.UIRoot.manualHeight;
		transform.FindChild("Sidebar/SidebarContent/SidebarBackground/ShadowSprite").GetComponent<UISprite>().height = UIManager.Instance.UIRoot.manualHeight;

		transform.FindChild("Sidebar/SidebarTabs/BaseTab/CloseButton/CloseButtonBackground/BackgroundSprite").GetComponent<UISprite>().height = UIManager.Instance.UIRoot.manualHeight;
		transform.FindChild("Sidebar/SidebarTabs/BaseTab/CloseButton/CloseButtonBackground/ShadowSprite").GetComponent<UISprite>().height = UIManager.Instance.UIRoot.manualHeight;

		closeButtonWidth = transform.FindChild("Sidebar/SidebarTabs/BaseTab/CloseButton/CloseButtonBackground/ShadowSprite").GetComponent<UISprite>().width;

		BoxCollider closeBoxCollider = transform.FindChild("Sidebar/SidebarTabs/BaseTab/CloseButton").GetComponent<BoxCollider>();
		// The collider covers the full height, with its centre at minus half the height because it
		// extends down from the button's origin.
		closeBoxCollider.size = new Vector3(closeBoxCollider.size.x, UIManager.Instance.UIRoot.manualHeight, closeBoxCollider.size.z);
		closeBoxCollider.center = new Vector3(closeBoxCollider.center.x, UIManager.Instance.UIRoot.manualHeight * -0.5f, closeBoxCollider.center.z);

		playerInfo = transform.FindChild("Sidebar/SidebarContent/SidebarPlayerInfo").gameObject;

		foreach(PlayerCurrency.CurrencyTypes currencyType in Enum.GetValues(typeof(PlayerCurrency.CurrencyTypes)))
		{
			// The label path repeats the currency type name, e.g. for a type X:
			// .../PlayerCurrency/PlayerX/XLabel.
			currencyLabels.Add(currencyType, transform.FindChild(string.Format("Sidebar/SidebarContent/SidebarPlayerInfo/PlayerCurrency/Player{0}/{0}Label", currencyType)).GetComponent<UILabel>());
		}

		// Labels are filled once here; UpdateCurrencies must run again when balances change.
		UpdateCurrencies();
	}

	public override void Enable()
	{
		base.Enable();

		// With no open tab, enabling opens the build profile's start tab without the slide.
		if(ActiveSidebarTab.IsNullOrEmpty())
		{
			SetSidebarTab(BuildProfile.Instance.CastawayHomeSettings.StartTab, false);
		}
	}

	public void UpdateCurrencies()
	{
		foreach(PlayerCurrency.CurrencyTypes currencyType in Enum.GetValues(typeof(PlayerCurrency.CurrencyTypes)))
		{
			if(currencyLabels.ContainsKey(currencyType))
			{
				PlayerManager.Instance.Currencies.UpdateLabel(currencyType, currencyLabels[currencyType]);
			}
		}
	}

	public void UpdateSidebarTabs(SidebarTabs availableSidebarTabs)
	{
		foreach(KeyValuePair<SidebarTabs, SidebarButton> sidebarButton in sidebarButtons){
			// Buttons whose flag is set in the mask are shown and the rest hidden, e.g. a mask of
			// 3 keeps only LevelSelectTab and InventoryTab.
			if(availableSidebarTabs.HasFlag(sidebarButton.Key))
			{
				sidebarButton.Value.Enable();
			}
			else
			{
				sidebarButton.Value.Disable();
			}
		}

		// Makes the UITable lay out the visible buttons again.
		sidebarButtonTable.repositionNow = true;
	}

	public void SetExclamationMark(SidebarTabs sidebarTab, bool forceUpdate = false)
	{
		// Skips tabs without a button and, unless forced, the tab that is currently open.
		if(!sidebarButtons.ContainsKey(sidebarTab) || (!forceUpdate && ActiveSidebarTab.Exists() && sidebarTabs.ContainsKey(sidebarTab) && ActiveSidebarTab.Equals(sidebarTabs[sidebarTab])))
		{
			return;
		}

		sidebarButtons[sidebarTab].ExclamationMarkActive = true;
	}

	public void UpdateExclamationMark(SidebarTabs sidebarTab, bool isActive)
	{
		if(isActive)
		{
			SetExclamationMark(sidebarTab);
		}
		else
		{
			ResetExclamationMark(sidebarTab);
		}
	}

	public void ResetExclamationMark(SidebarTabs sidebarTab)
	{
		if(!sidebarButtons.ContainsKey(sidebarTab))
		{
			return;
		}
		sidebarButtons[sidebarTab].ExclamationMarkActive = false;
	}

	public void SetPlayerInfoLayer(int layer = 9)
	{
		RENVEVIATools.SetLayer(playerInfo, layer);
	}
	
	public void SetSidebarContent(bool isActive)
	{
		RENVEVIATools.UpdateObject(sidebarContent, isActive);
	}

	public void SetSidebarTab(SidebarTabs sidebarTabType, bool handleAnimation = true)
	{
		bool hasSelection = selectedSidebarButton.Exists();

		// Selecting the open tab again doesn't reopen it; for the inventory it resets to the
		// categories view.
		if(hasSelection && selectedSidebarButton.Equals(sidebarButtons[sidebarTabType]))
		{
			if(sidebarTabType.Equals(SidebarTabs.InventoryTab))
			{
				ActiveSidebarTab.Reset();
			}
			
			return;
		}

		foreach(SidebarButton sidebarButton in sidebarButtons.Values)
		{
			// All buttons go inactive before the new one is set active.
			sidebarButton.UpdateState(SidebarButton.ButtonModes.Inactive);
		}

		if(GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			// In the interior view, pressing the world map while a tab is open closes that tab
			// instead; opening another tab from nothing puts the world map button in its
			// alternative mode.
			if(hasSelection && sidebarTabType.Equals(SidebarTabs.WorldMapTab))
			{
				CloseTab();
				return;
			}
			else if(!hasSelection && !sidebarTabType.Equals(SidebarTabs.WorldMapTab))
			{
				sidebarButtons[SidebarTabs.WorldMapTab].UpdateState(SidebarButton.ButtonModes.Alternative);
			}
		}

		switch(sidebarTabType)
		{
			case SidebarTabs.StoreTab:
				// Reports a store opening as from "Menu" when another tab was open and from
				// "Level" otherwise.
				AnalyticsManager.Instance.SubmitDesignEvent(string.Format("sidebar:openStore:from{0}", hasSelection ? "Menu" : "Level"));
				break;
		}

		selectedSidebarButton = sidebarButtons[sidebarTabType];
		selectedSidebarButton.UpdateState(SidebarButton.ButtonModes.Active);

		// The base object shows only if the new tab uses it; the close button only in the interior
		// view.
		baseTab.SetActive(sidebarTabs[sidebarTabType].UseBaseObject);
		closeButton.SetActive(GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView));

		sidebarButtonTable.repositionNow = true;

		// Slides in only when nothing was open before, so switching between tabs skips the
		// animation.
		if(!hasSelection && handleAnimation)
		{
			StartCoroutine(AnimateTab(-1803f, 0f, ActiveSidebarTab));
		}
	}

	/// <summary>
	/// Slides the base object and the tab from xO to xT over animateTime seconds, one step per
	/// frame, with SidebarButton.IsAnimating set while it runs; a tab without a base object skips
	/// the motion. When activeState is false the tab ends hidden, and both objects go back to x = 0
	/// for the next opening.
	/// </summary>
	private IEnumerator AnimateTab(float xO, float xT, SidebarTab activeTab, bool activeState = true)
	{
		if(activeTab.UseBaseObject)
		{
			SidebarButton.IsAnimating = true;

			float rate = 1f / animateTime;
			float elapsedTime = 0f;
			float delta;
			float px;

			px = xO;
			baseTab.transform.localPosition = new Vector3(xO, 0f, 0f);
			activeTab.transform.localPosition = new Vector3(xO, 0f, 0f);

			while(elapsedTime < animateTime)
			{
				delta = elapsedTime * rate;
				// Smoothstep easing t = d * d * (3 - 2d): at d = 0.5, t = 0.5, so a slide from
				// -1803 to 0 is at -901.5 halfway.
				px = Mathf.Lerp(xO, xT, Mathf.Lerp(0f, 1f, delta * delta * (3f - 2f * delta)));
				baseTab.transform.localPosition = new Vector3(px, 0f, 0f);
				activeTab.transform.localPosition = new Vector3(px, 0f, 0f);

				delta = Time.deltaTime;
				elapsedTime += delta;
				yield return null;
			}
		}

		if(!activeState)
		{
			baseTab.SetActive(false);
			activeTab.Disable();

			baseTab.transform.localPosition = new Vector3(0f, 0f, 0f);
			activeTab.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			// Snaps to the target, since the loop stops on the last frame before animateTime.
			baseTab.transform.localPosition = new Vector3(xT, 0f, 0f);
			activeTab.transform.localPosition = new Vector3(xT, 0f, 0f);
		}

		SidebarButton.IsAnimating = false;
	}

	public void RefreshActiveSidebarTab()
	{
		if(ActiveSidebarTab.Exists())
		{
			ActiveSidebarTab.Refresh();
		}
	}

	public void UpdateCloseButton(bool isActive)
	{
		closeButton.SetActive(isActive);
	}

	public T GetSidebarTab<T>() where T : SidebarTab
	{
		// The tab's class name must match a SidebarTabs member, such as InventoryTab, or
		// Enum.Parse throws; the result is null when that tab has no panel.
		SidebarTabs sidebarTabType = (SidebarTabs)Enum.Parse(typeof(SidebarTabs), typeof(T).ToString());

		return (sidebarTabs.ContainsKey(sidebarTabType) ? sidebarTabs[sidebarTabType] as T : null);
	}

	public void HandleAction<T>(Action<T> action) where T : SidebarTab
	{
		T sidebarTab = GetSidebarTab<T>();

		// The action runs only when that tab's panel exists.
		if(sidebarTab.Exists())
		{
			action(sidebarTab);
		}
	}

	public void CloseTab(Interior currentInteriorLevel = null)
	{
		// Nothing is open, so there is nothing to close.
		if(ActiveSidebarTab.IsNullOrEmpty())
		{
			return;
		}

		if(GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			// In the interior view the world map button leaves its alternative mode.
			sidebarButtons[SidebarTabs.WorldMapTab].UpdateState(SidebarButton.ButtonModes.Inactive);
		}

		// Kept because the selection is cleared before the slide-out needs the tab.
		SidebarTab activeTab = ActiveSidebarTab;

		selectedSidebarButton.UpdateState(SidebarButton.ButtonModes.Inactive, null, false);
		activeTab.Close();
		selectedSidebarButton = null;

		sidebarButtonTable.repositionNow = true;

		// Falls back to the world map's active interior when none is passed.
		if(currentInteriorLevel.IsNullOrEmpty())
		{
			currentInteriorLevel = WorldMapManager.Instance.ActiveInterior;
		}
		if(currentInteriorLevel.Exists())
		{
			SetInteriorView(currentInteriorLevel, activeTab);
		}

		// Slides out to -1803, then hides the tab and resets its position.
		StartCoroutine(AnimateTab(0f, -1803f, activeTab, false));
	}

	private void SetInteriorView(Interior currentInteriorLevel, SidebarTab activeTab)
	{
		SidebarButton inventoryButton = sidebarButtons[SidebarTabs.InventoryTab];

		// The plus flag is true unless the inventory was the tab just closed; the level select
		// button likewise gets the quest objective ratio.
		bool plusButton = !activeTab.Equals(sidebarTabs[SidebarTabs.InventoryTab]);

		inventoryButton.UpdateState(SidebarButton.ButtonModes.Plus, null, plusButton);

		if(sidebarButtons.ContainsKey(SidebarTabs.LevelSelectTab))
		{
			sidebarButtons[SidebarTabs.LevelSelectTab].UpdateState(SidebarButton.ButtonModes.Progress, currentInteriorLevel.CurrentInteriorQuest.ObjectiveRatio, !activeTab.Equals(sidebarTabs[SidebarTabs.LevelSelectTab]));
		}
	}

	public void UpdateProgressRatio()
	{
		if(sidebarButtons.ContainsKey(SidebarTabs.LevelSelectTab))
		{
			// Refreshes level select progress from the active interior's current quest.
			sidebarButtons[SidebarTabs.LevelSelectTab].UpdateState(SidebarButton.ButtonModes.Progress, WorldMapManager.Instance.ActiveInterior.CurrentInteriorQuest.ObjectiveRatio);
		}
	}
}
