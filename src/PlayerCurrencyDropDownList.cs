using System;
using System.Linq;
using System.Collections;

/// <summary>
/// CurrencyData maps each currency type, as an int, to that currency's Data table.
/// </summary>
[Serializable]
public class PlayerCurrencyDropDownList : RENVEVIASelectionDropDownList<PlayerCurrency>
{
    private Hashtable currencyData;

    // Lookup properties
    public Hashtable CurrencyData
    {
        get
        {
            if(currencyData.IsNullOrEmpty())
            {
                currencyData = new Hashtable();
                foreach(PlayerCurrency.CurrencyTypes currencyType in Enum.GetValues(typeof(PlayerCurrency.CurrencyTypes)))
                {
                    // Every enum value needs a matching currency in the list, or .Data is read on
                    // null. Storing the live Data tables lets later amount changes show through
                    // without a rebuild.
                    currencyData.Set((int)currencyType, list.Find(c => c.CurrencyType.Equals(currencyType)).Data);
                }
            }
            return currencyData;
        }
    }

    public PlayerCurrencyDropDownList() : base(true) {}
    
    // Public methods
    public void HandleGameData(Hashtable currencies)
    {
        if(currencies.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[PlayerCurrencies] HandleGameData: GameData not found");
            return;
        }
        foreach(DictionaryEntry entry in currencies)
        {
            // Keys are written as ints but are parsed from their text form. Unparsable keys fall
            // back to 0, the first type.
            PlayerCurrency.CurrencyTypes currencyType = (PlayerCurrency.CurrencyTypes)entry.Key.ToString().ToInt(0);
            PlayerCurrency currency = list.Find(c => c.CurrencyType.Equals(currencyType));
            // A missing currency is logged and skipped, so the rest still load.
            if(currency.IsNullOrEmpty())
            {
                RENVEVIATools.LogError("[PlayerCurrencies] HandleGameData: Currency with type={0} not found", false, currencyType);
                continue;
            }
            currency.HandleGameData(entry.Value.ToHashtable());
        }
    }
    public void SetCurrency(PlayerCurrency.CurrencyTypes currencyType, double value) { HandleCurrencyAction(currencyType, c => c.SetCurrency(value)); }
    public void AddCurrency(PlayerCurrency.CurrencyTypes currencyType, double value, string itemType, string itemId, string audioFileId = null) { HandleCurrencyAction(currencyType, c => c.AddCurrency(value, itemType, itemId, audioFileId)); }
    public bool IsTransactionHandlable(PlayerCurrency.CurrencyTypes currencyType, double amount, bool handleMessage = true)
    {
        PlayerCurrency currency = GetCurrencyObject(currencyType);
        // A missing currency counts as unaffordable and shows no message.
        return currency.Exists() ? currency.IsTransactionHandlable(amount, handleMessage) : false;
    }
    public bool HandleTransaction(PlayerCurrency.CurrencyTypes currencyType, double amount, string itemType, string itemId, string audioFileId = "PURCHASE")
    {
        PlayerCurrency currency = GetCurrencyObject(currencyType);
        return currency.Exists() ? currency.HandleTransaction(amount, itemType, itemId, audioFileId) : false;
    }
    /// <summary>
    /// The action runs on every list entry with this type.
    /// </summary>
    public void HandleCurrencyAction(PlayerCurrency.CurrencyTypes currencyType, System.Action<PlayerCurrency> currencyAction) { list.HandleAction(c => c.CurrencyType.Equals(currencyType), currencyAction); }
    public PlayerCurrency GetCurrencyObject(PlayerCurrency.CurrencyTypes currencyType) { return list.Find(c => c.CurrencyType.Equals(currencyType)); }
    public void UpdateLabel(PlayerCurrency.CurrencyTypes currencyType, UILabel amountLabel)
    {
        PlayerCurrency currency = GetCurrencyObject(currencyType);
        // Gems use FormatAmount, other types show the raw double, and a missing currency shows
        // "0".
        amountLabel.text = currency.Exists() ? currencyType.Equals(PlayerCurrency.CurrencyTypes.Gems) ? currency.CurrentAmount.FormatAmount() : currency.CurrentAmount.ToString() : "0";
    }
}
