/*
 * Keeps player-level save state: version strings, toggled game options, the ad count, and the
 * saved data of currencies, rarities, power-ups, unlocked items and unopened booster packs.
 * Initialize registers the save, load and new-game methods with GameData under the player data
 * type.
 */
using System.Collections;
using UnityEngine;

public class PlayerManager : RENVEVIAManagerInstance<PlayerManager>
{
    private GameData gameData = new GameData();
    private string initialVersion, latestVersion;

    private GameSettings.Options currentOptions;
    public PlayerCurrencyDropDownList Currencies { get { return BuildProfile.Instance.CastawayHomeSettings.Currencies; } }
    public GameSettings.Options CurrentOptions { get { return currentOptions; } }

    public override void Initialize()
    {
        base.Initialize();
        currentOptions = BuildProfile.Instance.GameSettings.ActiveOptions;
        gameData.RegisterActions(GameData.GameDataTypes.PlayerData, SaveGameData, LoadGameData, NewGameData);
    }
    public void SaveGameData(Hashtable data)
    {
        data.Set("initial_version", initialVersion);
        data.Set("latest_version", latestVersion);
        data.Set("current_options", (int)currentOptions);
        data.Set("ads_watched", AdPurchaseProgress.AdsWatched);
        data.Set("Currencies", Currencies.CurrencyData);
        data.Set("RaritySettings", RENVEVIAManagerInstance<ItemManager>.Instance.RaritySettings.RarityData);
        data.Set("PowerUps", RENVEVIAManagerInstance<PowerUpManager>.Instance.PowerUps.PowerUpData);
        // Items and booster packs are written only when their collections pass IsFilled.
        data.SetIf("ItemObjects", ItemObjectSettings.UnlockedItems, ItemObjectSettings.UnlockedItems.IsFilled());
        data.SetIf("BoosterPacks", BoosterPackSettings.UnopenedBoosterPacks, BoosterPackSettings.UnopenedBoosterPacks.IsFilled());
    }
    public void LoadGameData(Hashtable data)
    {
        initialVersion = data.Get("initial_version");
        // latestVersion comes from the running build rather than the table, while initialVersion
        // keeps the saved value.
        latestVersion = BuildProfile.Instance.BuildSettings.VersionNumber;
        // ToInt is given the build's active options and 0 as fallbacks.
        currentOptions = (GameSettings.Options)data.Get("current_options").ToInt((int)BuildProfile.Instance.GameSettings.ActiveOptions);
        AdPurchaseProgress.AdsWatched = data.Get("ads_watched").ToInt(0);
        Currencies.HandleGameData(data.GetHashtable("Currencies"));
        RENVEVIAManagerInstance<ItemManager>.Instance.RaritySettings.HandleGameData(data.GetHashtable("RaritySettings"));
        RENVEVIAManagerInstance<PowerUpManager>.Instance.PowerUps.HandleGameData(data.GetHashtable("PowerUps"));
        ItemObjectSettings.HandleGameData(data.GetHashtable("ItemObjects"));
        BoosterPackSettings.HandleGameData(data.GetHashtable("BoosterPacks"));
    }
    public void NewGameData()
    {
        // A new game stamps both versions with the current build and starts every currency type
        // from its start amount.
        initialVersion = latestVersion = BuildProfile.Instance.BuildSettings.VersionNumber;
        foreach(PlayerCurrency.CurrencyTypes type in System.Enum.GetValues(typeof(PlayerCurrency.CurrencyTypes)))
        {
            Currencies.HandleCurrencyAction(type, c => { c.HandleNewGame(); });
        }
    }
    public void ToggleOption(GameSettings.Options option, System.Action activate, System.Action deactivate)
    {
        if(currentOptions.HasFlag(option))
        {
            // Options are bit flags: a set flag is cleared and deactivate runs, otherwise it is
            // set and activate runs; flags 0b101 toggled with 0b100 give 0b001.
            currentOptions &= ~option;
            deactivate.Invoke();
        }
        else
        {
            currentOptions |= option;
            activate.Invoke();
        }
        // Each toggle ends with a player-data save.
        GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
    }
}
