/*
 * Base for in-app purchase handling. It turns a bought pack (currency, premium flag, index) into a
 * store product id by an offset into the store's pack list. It then packs progress and amounts
 * into a hex-encoded order string and hands both to the store's purchase call. Subclasses supply
 * the store through the virtual members; the defaults report no products and send nothing.
 * StandardUIManager is a single shared instance whose overrides disable buying and sending.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;

namespace A {
  public abstract class UIManager {
    public event EventHandler OnPurchaseChange;
    public event EventHandler OnStateGap;
    protected Game game;
    protected bool isIOSVersion;

    /// <summary>
    /// Chains to C(), so a store that overrides only C decides both this and CanSendCurrency.
    /// </summary>
    public virtual bool CanBuyCurrency() { return C(); }

    protected virtual bool CanSendCurrency() { return C(); }

    protected virtual void SendPurchase(string productID, string orderString) { F(productID, orderString); }

    protected virtual string[] CurrencyPacks() { return E(); }

    protected string iosErrorText = string.Empty;
    protected readonly Dictionary<string, string> productsCaptions = new Dictionary<string, string>();

    protected UIManager(Game game) {
      this.game = game;
    }

    private static readonly Log log = Log.Instance;

    // The store classes (GooglePlayIAP, NQ) and their callers use the names below (the class is
    // UP to them and InAppPurchases to Game). The store classes override C, E and F, while
    // StandardUIManager overrides the readable members above.

    /// <summary>
    /// Whether the store can buy: its products are known. A store that does not say can buy once
    /// J() has found a connection.
    /// </summary>
    public virtual bool C() {
      return cma;
    }

    /// <summary>The store's product ids, in pack order.</summary>
    protected virtual string[] E() {
      return new string[0];
    }

    /// <summary>Starts the store purchase of a product; the order string travels as its payload.</summary>
    protected virtual void F(string productId, string orderString) {
    }

    protected Game clz {
      get { return game; }
      set { game = value; }
    }

    /// <summary>Set by J(): whether a network connection is available for the store.</summary>
    protected bool cma;

    /// <summary>The store's status text, shown when currency cannot be sent.</summary>
    protected string cmb {
      get { return iosErrorText; }
      set { iosErrorText = value; }
    }

    /// <summary>Prices (captions) by product id, as the store reports them.</summary>
    protected Dictionary<string, string> cmc {
      get { return productsCaptions; }
    }

    /// <summary>
    /// Refreshes cma from LO.C(game); until this runs cma is false, so C() and the default
    /// CanBuyCurrency return false.
    /// </summary>
    protected void J() {
      cma = LO.C(game);
    }

    protected void G() {
      Purchased();
    }

    protected void I() {
      CompletedPurchase();
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected FQ get_G() {
      return Wrappers;
    }

    public void G(ECurrency currency, bool isPremiumPack, int packIndex, XP realMoney, int oldCurrencyValue, int currencyValue) {
      SendCoinValues(currency, isPremiumPack, packIndex, realMoney, oldCurrencyValue, currencyValue);
    }

    public void G(XP realMoney, int currencyValue) {
      SendCoinBonus(realMoney, currencyValue);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_G(EventHandler value) {
      OnPurchaseChange += value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_H(EventHandler value) {
      OnStateGap += value;
    }

    protected FQ Wrappers {
      get { return Game.Wrappers; }
    }

    /// <summary>
    /// Marks the shared state as having a purchase before notifying OnPurchaseChange subscribers.
    /// </summary>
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

    public void SendCoinValues(ECurrency currency, bool isPremiumPack, int packIndex, XP realMoney, int oldCurrencyValue, int currencyValue) {
      string productID = GetItemName(currency, isPremiumPack, packIndex);
      SendPostMoveActions(productID, currency, realMoney, oldCurrencyValue, currencyValue);
    }

    public void SendCoinBonus(XP realMoney, int currencyValue) {
      string freePurchaseName = GetFreePurchaseName();
      // Passes currencyValue as both the old and the new value, so the order's difference field is
      // 0, and always books Hard currency.
      SendPostMoveActions(freePurchaseName, ECurrency.Hard, realMoney, currencyValue, currencyValue);
    }

    private void SendPostMoveActions(string productID, ECurrency currency, XP realMoney, int oldCurrencyValue, int currencyValue) {
      // When sending is not allowed nothing reaches the store; the status text is logged and added
      // to the wrappers' log instead, and it stays empty unless GetIAPProperties set it.
      if (CanSendCurrency()) {
        log.Message("PurchaseComplete " + productID);
        // An empty product id, from a pack out of range or an empty pack list, stops here after
        // logging.
        if (productID.Length == 0)
          return;
        int sidesWon = game.SharedState.WonOrderMaps + game.SharedState.WonChaosMaps;
        int diffCurrency = currencyValue - oldCurrencyValue;
        string moneyType = currency == ECurrency.Coins ? "C" : "H";
        // Fields are joined with '|': e.g. 3 wins with 100 old and 150 new coins gives
        // "3|<realMoney>|150|50|C", and any currency other than Coins writes H.
        string orderData = string.Concat(new object[] {
          sidesWon, "|", realMoney, "|", currencyValue, "|", diffCurrency, "|", moneyType
        });
        string orderString = Global.Helper.ConvertStringToHex(orderData);
        SendPurchase(productID, orderString);
        return;
      }
      log.Error(GetIOSErrorText());
      Wrappers.AddLog(GetIOSErrorText());
    }

    private string GetItemName(ECurrency currency, bool premiumPack, int index) {
      string[] values = CurrencyPacks();
      // Premium and regular packs start at different offsets, Hard currency adds a further offset,
      // and the pack index counts from there.
      int productOffset = premiumPack ? Global.Defines.PurchaseDefinesHC : Global.Defines.PurchaseDefinesWC;
      if (currency == ECurrency.Hard)
        productOffset += Global.Defines.PurchaseDefinesHT;
      int productIndex = productOffset + index;
      // Indices past the end of the list yield an empty id rather than throwing.
      if (productIndex >= values.Length)
        return string.Empty;
      return values[productIndex];
    }

    private string GetFreePurchaseName() {
      string[] currencyPacks = CurrencyPacks();
      // The free pack sits at the fixed position PurchaseDefinesFR; a shorter list yields an empty
      // id.
      return currencyPacks.Length <= Global.Defines.PurchaseDefinesFR ? string.Empty : currencyPacks[Global.Defines.PurchaseDefinesFR];
    }

    public string GetLocalization(ECurrency currency, bool isPremiumPack, int index) {
      string key = GetItemName(currency, isPremiumPack, index);
      // Unknown ids, including the empty one, give an empty caption.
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

  public sealed class StandardUIManager : UIManager {
    private static StandardUIManager instance;

    private StandardUIManager(Game game) : base(game) { }

    public static StandardUIManager G(Game game) {
      return GetUIManager(game);
    }

    public static StandardUIManager GetUIManager(Game game) {
      // The first call creates the instance; later calls reuse it and replace its game with the
      // one passed.
      if (instance == null)
        instance = new StandardUIManager(game);
      else {
        instance.game = game;
      }
      return instance;
    }

    /// <summary>
    /// These overrides return false and no packs, so for this class every product id is empty and
    /// SendPostMoveActions never reaches the store.
    /// </summary>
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
