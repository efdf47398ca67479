/*
 * Tracks one currency's balance and its running spent total, mirrors both as strings in a
 * Hashtable for saving, and saves player data whenever the balance changes. A new game starts from
 * startAmount, and a loaded game restores from that table. Setting, adding and spending all
 * refresh the sidebar currency display, and adds and spends are reported to analytics.
 * HandleTransaction checks the balance before spending; when the balance is short, it shows a
 * message with a callback that opens the store's pearls tab.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerCurrency : RENVEVIAClass
{
    // Fields
    public enum CurrencyTypes { Gems, Pearls }
    [HideInInspector, SerializeField]
    private CurrencyTypes currencyType;
    [HideInInspector, SerializeField]
    private double startAmount;
    [HideInInspector, SerializeField]
    private double maxAmount;
    [NonSerialized]
    private double currentAmount;
    [NonSerialized]
    private double previousAmount;
    [NonSerialized]
    private double spendAmount;
    private Hashtable data;

    // Lookup properties
    public CurrencyTypes CurrencyType { get { return currencyType; } }
    public double CurrentAmount
    {
        get
        {
            return currentAmount;
        }
        set
        {
            currentAmount = value;
            // Every balance change is written into Data and saved at once; SpendAmount only
            // updates Data and is saved with the next balance change.
            Data.Set("current_amount", currentAmount.ToString());
            GameData.SaveGameData(GameData.GameDataTypes.PlayerData);
        }
    }
    public double SpendAmount
    {
        get
        {
            return spendAmount;
        }
        set
        {
            spendAmount = value;
            Data.Set("spend_amount", spendAmount.ToString());
        }
    }
    public Hashtable Data
    {
        get
        {
            // Built lazily, and rebuilt with both keys set to empty strings whenever data is null
            // or empty.
            if(data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("current_amount", String.Empty);
                data.Set("spend_amount", String.Empty);
            }
            return data;
        }
    }
    
    // Public methods
    public void HandleGameData(Hashtable currencyData)
    {
        if(currencyData.IsNullOrEmpty())
        {
            // Missing currency data is logged and leaves the current balance and spent total
            // unchanged.
            RENVEVIATools.LogError("[PlayerCurrency] HandleGameData: GameData with currency={0} not found", false, currencyType);
            return;
        }
        SetCurrency(currencyData.Get("current_amount").ToDouble());
        SpendAmount = currencyData.Get("spend_amount").ToDouble();
    }
    public void HandleNewGame()
    {
        SetCurrency(startAmount);
    }
    public void SetCurrency(double value)
    {
        // When maxAmount.IsPositive() holds, the value goes through value.Max(maxAmount);
        // otherwise it is stored as given, and previousAmount then matches the new balance.
        CurrentAmount = maxAmount.IsPositive() ? value.Max(maxAmount) : value;
        previousAmount = currentAmount;
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => { s.UpdateCurrencies(); });
    }
    public void AddCurrency(double value, string itemType, string itemId, string audioFileId = null)
    {
        previousAmount = currentAmount;
        CurrentAmount = maxAmount.IsPositive() ? (currentAmount + value).Max(maxAmount) : currentAmount + value;
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => { s.UpdateCurrencies(); });
        HandleAnalytics(GameAnalyticsSDK.GAResourceFlowType.Source, value, itemType, itemId);
        if(!string.IsNullOrEmpty(audioFileId)) { RENVEVIAManagerInstance<AudioManager>.Instance.PlayAudio(audioFileId); }
    }
    public void SpendCurrency(double value, string itemType, string itemId)
    {
        // SpendAmount is updated before CurrentAmount, so the save triggered by the balance setter
        // already holds the new spent total; no balance check happens here.
        SpendAmount += value;
        previousAmount = currentAmount;
        CurrentAmount -= value;
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => { s.UpdateCurrencies(); });
        HandleAnalytics(GameAnalyticsSDK.GAResourceFlowType.Sink, value, itemType, itemId);
    }
    public bool IsTransactionHandlable(double amount, bool showMessage = true)
    {
        if(currentAmount >= amount) { return true; }
        // The message key is built from the currency name, so Gems gives NOT_ENOUGH_GEMS, and
        // SetPearlsTab is passed along as its callback.
        if(showMessage) { TextMessage.SetMessage(string.Format("NOT_ENOUGH_{0}", currencyType.ToString().ToUpper()), SetPearlsTab); }
        return false;
    }
    private void SetPearlsTab()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(m => { m.SetSidebarTab(SidebarMenu.SidebarTabs.StoreTab); });
        // Runs after the store tab is activated, because it casts the sidebar's active tab to
        // StoreTab.
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(m => { ((StoreTab)m.ActiveSidebarTab).SetPearlsTab(); });
    }
    public bool HandleTransaction(double amount, string itemType, string itemId, string audioFileId = "PURCHASE")
    {
        if(IsTransactionHandlable(amount))
        {
            SpendCurrency(amount, itemType, itemId);
            if(!string.IsNullOrEmpty(audioFileId)) { RENVEVIAManagerInstance<AudioManager>.Instance.PlayAudio(audioFileId); }
            return true;
        }
        return false;
    }
    public void HandleAnalytics(GameAnalyticsSDK.GAResourceFlowType flowType, double amount, string itemType, string itemId)
    {
        // The amount is narrowed from double to float for the analytics call.
        RENVEVIAManagerInstance<AnalyticsManager>.Instance.SubmitResourceEvent(flowType, currencyType.ToString(), (float)amount, itemType, itemId);
    }
}
