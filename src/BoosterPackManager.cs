/*
 * Holds the serialized booster pack slots, presets, templates and pack settings and answers
 * lookups over them. Most query properties build a new filtered list on every read.
 * PurchasableBoosterPacks is the exception: it fills a cached list from the slots once and then
 * keeps returning it. Initialize adds the purchased count to every available pack when the build
 * profile marks all packs as purchased.
 */
using System.Collections.Generic;

public class BoosterPackManager : RENVEVIAManagerInstance<BoosterPackManager>
{
    #region Serialized Variables
    [UnityEngine.HideInInspector, UnityEngine.SerializeField] private BoosterPackSlotDropDownList boosterPackSlots = new BoosterPackSlotDropDownList();
    [UnityEngine.HideInInspector, UnityEngine.SerializeField] private BoosterPackPresetDropDownList boosterPackPresets = new BoosterPackPresetDropDownList();
    [UnityEngine.HideInInspector, UnityEngine.SerializeField] private BoosterPackTemplateDropDownList boosterPackTemplates = new BoosterPackTemplateDropDownList();
    [UnityEngine.HideInInspector, UnityEngine.SerializeField] private BoosterPackSettingsDropDownList boosterPacks = new BoosterPackSettingsDropDownList();
    #endregion

    #region Variables
    /// <summary>
    /// Filled on the first read of PurchasableBoosterPacks while empty, then returned as is on
    /// later reads.
    /// </summary>
    private List<BoosterPackSettings> purchasableBoosterPacks = new List<BoosterPackSettings>();
    #endregion

    #region Properties
    public List<BoosterPackSlot> BoosterPackSlots { get { return boosterPackSlots.List; } }
    public BoosterPackPresetDropDownList BoosterPackPresets { get { return boosterPackPresets; } }
    public List<BoosterPackSettings> AvailableBoosterPacks
    {
        get
        {
            var boosterPacks = new List<BoosterPackSettings>();

            // Only packs that are enabled and whose theme is also enabled count as available.
            boosterPacks = this.boosterPacks.List.FindAll(delegate (BoosterPackSettings b) { return b.IsEnabled && b.IsThemeEnabled; });

            return boosterPacks;
        }
    }
    public List<BoosterPackSettings> PurchasableBoosterPacks
    {
        get
        {
            if (purchasableBoosterPacks.IsNullOrEmpty())
            {
                // Each slot picks its pack while the partly built list is passed in, so a slot can
                // see the packs chosen by earlier slots.
                boosterPackSlots.List.HandleAction(delegate (BoosterPackSlot s) { purchasableBoosterPacks.Add(s.GetBoosterPack(purchasableBoosterPacks)); });
            }

            return purchasableBoosterPacks;
        }
    }
    public List<BoosterPackSettings> UnopenedBoosterPacks
    {
        get
        {
            var boosterPacks = new List<BoosterPackSettings>();

            // A pack counts as unopened when it is enabled and its CurrentAmount is positive.
            boosterPacks = this.boosterPacks.List.FindAll(delegate (BoosterPackSettings b) { return b.IsEnabled && b.CurrentAmount.IsPositive(); });

            return boosterPacks;
        }
    }
    public int UnopenedBoosterPackAmount
    {
        get
        {
            // Sums the CurrentAmount of every unopened pack; packs holding 2 and 3 give 5.
            var boosterPacksAmount = 0;

            UnopenedBoosterPacks.HandleAction
            (
                delegate (BoosterPackSettings p)
                {
                    boosterPacksAmount += p.CurrentAmount;
                }
            );

            return boosterPacksAmount;
        }
    }
    public int MaxNumberOfCardsInTemplate
    {
        get
        {
            var maxNumberOfCardsInTemplate = 0;

            boosterPackTemplates.List.HandleAction(delegate (BoosterPackTemplate t) { maxNumberOfCardsInTemplate = t.NumberOfCards.Min(maxNumberOfCardsInTemplate); });

            return maxNumberOfCardsInTemplate;
        }
    }
    #endregion

    public BoosterPackPreset GetBoosterPackPreset(string id)
    {
        // List.Find returns null when no preset has this id.
        return boosterPackPresets.List.Find(delegate (BoosterPackPreset p) { return p.Id.Equals(id); });
    }

    public BoosterPackTemplate GetBoosterPackTemplate(int numberOfCards)
    {
        // When no template has exactly this card count, the last template in the list is used
        // instead.
        return boosterPackTemplates.List.Find(delegate (BoosterPackTemplate t) { return t.NumberOfCards.Equals(numberOfCards); }) ?? boosterPackTemplates.List.Last();
    }

    public BoosterPackSettings GetBoosterPack(string id)
    {
        return boosterPacks.List.Find(delegate (BoosterPackSettings p) { return p.Id.Equals(id); });
    }

    public BoosterPackSettings GetBoosterPack(ThemeEvent.Themes theme)
    {
        // Matches only packs filtered by specific settings and typed as a specific theme; the
        // first such pack for the theme wins.
        return boosterPacks.List.Find(delegate (BoosterPackSettings p) { return p.BoosterPackFilterType.Equals(BoosterPackSettings.BoosterPackFilterTypes.SpecificSettings) && p.BoosterPackType.Equals(BoosterPackSettings.BoosterPackTypes.SpecificTheme) && p.Theme.Equals(theme); });
    }

    #region Main Methods
    public override void Initialize()
    {
        base.Initialize();

        // Only packs returned by AvailableBoosterPacks (enabled, theme enabled) get the configured
        // number added.
        if (BuildProfile.Instance.CastawayHomeSettings.AllBoosterPacksPurchased)
        {
            AvailableBoosterPacks.HandleAction(delegate (BoosterPackSettings b) { b.AddObject(BuildProfile.Instance.CastawayHomeSettings.NumberOfBoosterPacksPurchased); });
        }
    }
    #endregion
}
