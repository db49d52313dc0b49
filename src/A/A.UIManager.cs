using System;
using System.Collections.Generic;
using A;
using UnityEngine;

namespace A {
  /// <summary>
  /// Purchase reporting base. Subclasses decide whether currency can be bought or sent, and list
  /// the product ids.
  /// </summary>
  public abstract class UIManager {
    public event EventHandler OnPurchaseChange;
    public event EventHandler OnStateGap;
    protected Game game;
    protected bool isIOSVersion;

    public abstract bool CanBuyCurrency();

    protected abstract bool CanSendCurrency();

    protected abstract void SendPurchase(string productID, string orderString);

    protected abstract string[] CurrencyPacks();

    protected string iosErrorText = string.Empty;
    protected readonly Dictionary<string, string> productsCaptions = new Dictionary<string, string>();

    protected UIManager(Game game) {
      this.game = game;
    }

    private static readonly Log log = Log.Instance;

    protected FQ Wrappers {
      get { return Game.Wrappers; }
    }

    protected void Purchased() {
      game.SharedState.PurchasedAnything = true;
      PurchaseChanged();
    }

    private void PurchaseChanged() {
      OnPurchaseChange.Notify(this);
    }

    protected void CompletedPurchase() {
      OnStateGap.Notify(this);
    }

    /// <summary>
    /// The product id is looked up from the pack tables; if it is out of range it comes back empty
    /// and nothing is sent.
    /// </summary>
    public void SendCoinValues(ECurrency currency, bool isPremiumPack, int packIndex, XP realMoney, int oldCurrencyValue, int currencyValue) {
      string productID = GetItemName(currency, isPremiumPack, packIndex);
      SendPostMoveActions(productID, currency, realMoney, oldCurrencyValue, currencyValue);
    }

    public void SendCoinBonus(XP realMoney, int currencyValue) {
      string freePurchaseName = GetFreePurchaseName();
      // Old and new values are both currencyValue, so the reported difference is always 0.
      SendPostMoveActions(freePurchaseName, ECurrency.Hard, realMoney, currencyValue, currencyValue);
    }

    private void SendPostMoveActions(string productID, ECurrency currency, XP realMoney, int oldCurrencyValue, int currencyValue) {
      if (CanSendCurrency()) {
        log.Message("PurchaseComplete " + productID);
        // An empty id is still logged before the method returns.
        if (productID.Length == 0)
          return;
        int sidesWon = game.SharedState.WonOrderMaps + game.SharedState.WonChaosMaps;
        int diffCurrency = currencyValue - oldCurrencyValue;
        string moneyType = currency == ECurrency.Coins ? "C" : "H";
        // Fields are sent in this fixed order, joined by "|": wins, real money, new value, change,
        // then C for Coins or H for anything else. The whole string is hex-encoded before sending.
        string orderData = string.Concat(new object[] {
          sidesWon, "|", realMoney, "|", currencyValue, "|", diffCurrency, "|", moneyType
        });
        string orderString = Global.Helper.ConvertStringToHex(orderData);
        SendPurchase(productID, orderString);
        return;
      }
      // Logged only when sending is not allowed. The text is empty unless GetIAPProperties found a
      // non-iOS build.
      log.Error(GetIOSErrorText());
      Wrappers.AddLog(GetIOSErrorText());
    }

    private string GetItemName(ECurrency currency, bool premiumPack, int index) {
      string[] values = CurrencyPacks();
      // Index = base (HC for premium, WC otherwise), plus HT for Hard currency, plus packIndex.
      int productOffset = premiumPack ? Global.Defines.PurchaseDefinesHC : Global.Defines.PurchaseDefinesWC;
      if (currency == ECurrency.Hard)
        productOffset += Global.Defines.PurchaseDefinesHT;
      int productIndex = productOffset + index;
      if (productIndex >= values.Length)
        return string.Empty;
      return values[productIndex];
    }

    private string GetFreePurchaseName() {
      string[] currencyPacks = CurrencyPacks();
      // Returns empty when the pack list is too short to hold the free-purchase slot.
      return currencyPacks.Length <= Global.Defines.PurchaseDefinesFR ? string.Empty : currencyPacks[Global.Defines.PurchaseDefinesFR];
    }

    public string GetLocalization(ECurrency currency, bool isPremiumPack, int index) {
      string key = GetItemName(currency, isPremiumPack, index);
      // Returns empty when there is no caption for the key, including an empty key.
      return Shortcuts.GetValueForKey<string, string>(productsCaptions, key, string.Empty);
    }

    public string GetLocalizationForFreePackage() {
      string freePurchaseName = GetFreePurchaseName();
      return Shortcuts.GetValueForKey<string, string>(productsCaptions, freePurchaseName, string.Empty);
    }

    protected void GetIAPProperties() {
      isIOSVersion = P31IAPWrapper.IfIosVersion();
      if (!isIOSVersion)
        iosErrorText = game.SharedState.Texts.GetText("iOS_error");
    }

    private string GetIOSErrorText() {
      return iosErrorText;
    }
  }

  /// <summary>
  /// Single instance, rebound to the latest Game on each call. It has no packs and cannot buy or
  /// send, so every report ends in the error log.
  /// </summary>
  public sealed class StandardUIManager : UIManager {
    private static StandardUIManager instance;

    private StandardUIManager(Game game) : base(game) { }

    public static StandardUIManager GetUIManager(Game game) {
      if (instance == null)
        instance = new StandardUIManager(game);
      else {
        instance.game = game;
      }
      return instance;
    }

    public override bool CanBuyCurrency() {
      return false;
    }

    protected override bool CanSendCurrency() {
      return false;
    }

    protected override void SendPurchase(string productID, string orderString) { }

    protected override string[] CurrencyPacks() {
      return new string[0];
    }
  }
}
