/*
 * Badge for a theme event. UpdateAppearance stores the theme, shows its title in the theme's text
 * colour, and loads the theme's preview item in a coroutine that feeds the ItemObjectPreview.
 * SelectTheme later opens the inventory tab for the stored theme.
 */
using UnityEngine;

public class ItemThemeBadge : ItemBadge
{
	[SerializeField, Tooltip("UILabel used for the title")]
	private UILabel titleLabel;

	[Tooltip("ItemObject preview"), SerializeField]
	private ItemObjectPreview itemPreviewObject;

	private ThemeEvent.Themes theme;

	private Coroutine isLoading;

	public override ItemBadge.BadgeStates BadgeState
	{
		get
		{
			return (!base.gameObject.activeSelf) ? ItemBadge.BadgeStates.Inactive : ItemBadge.BadgeStates.Active;
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		this.itemPreviewObject.Initialize();
	}

	public void UpdateAppearance(ThemeEvent.Themes theme)
	{
		this.theme = theme;
		ThemeEvent themeEvent = RENVEVIAManagerInstance<ThemeEventManager>.Instance.GetThemeEvent(theme);
		if (this.titleLabel.Exists())
		{
			this.titleLabel.text = themeEvent.DisplayName;
			this.titleLabel.color = themeEvent.TextColor;
		}
		// Stopping the earlier load keeps an item from a previously shown theme from landing in
		// the preview after this one, and the preview is cleared before the new load starts.
		if (this.isLoading.Exists())
		{
			base.StopCoroutine(this.isLoading);
		}
		this.itemPreviewObject.Reset();
		ResourceData objectData = RENVEVIAManagerInstance<ResourceManager>.Instance.GetObject(EntityObject.ObjectTypes.Item, themeEvent.ItemObjectPreviewId);
		if (objectData.Exists())
		{
			ItemObjectSettings settings = objectData.GetObject<ItemObjectSettings>(null);
			if (settings.Exists())
			{
				this.isLoading = base.StartCoroutine(objectData.GetObjectAsync<ItemObject, ItemObjectSettings>(settings, delegate(ItemObject i)
				{
					this.itemPreviewObject.UpdateAppearance(i);
				}));
			}
		}
	}

	public void SelectTheme()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s)
		{
			s.GetSidebarTab<InventoryTab>().SetObjectsView(this.theme);
		});
	}
}
