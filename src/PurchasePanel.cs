/*
 * Shows a shop panel that sells gold or diamond packs for real money. The outer panel builds one
 * nested GG row for each index of the matching options table and registers the row's buy button in
 * RelatedButtons. A click is mapped back to its row through the button's FloatValue, and the row's
 * amount and USD price go to the in-app purchase request. While the offer end time lies in the
 * future, rows show offer texts and bonuses and the panel adds a countdown timer and an offer
 * label; F() later reverts this. Layout always runs through C(XP): the base panel first, then the
 * headers, the rows through GG.C(ZP), the buy-button states and finally the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;

using A;
using UnityEngine;

public class PurchasePanel : BG
{
  /// <summary>
  /// One purchase row: a buy button, icons, badges, and labels for the amount, the bonus and the
  /// price. The price parser's symbol-to-currency-name cache is static, so every row shares it.
  /// </summary>
  public sealed class GG
  {
    protected static List<string> symbols;
    private static readonly Dictionary<string, string> currencyNames;

    private readonly Game game;

    private readonly SharedPanelsElements sharedElements;

    private readonly UB buyButtonEntity;

    private readonly TB packIcon;
    private readonly TB offerBadge;
    private readonly TB currencyIcon;
    private readonly TB discountBadge;
    private readonly WB amountLabel;
    private readonly WB bonusLabel;
    private readonly WB priceLabel;

    private static bool currencyNamesLoaded;
    private ZD btnBuy;
    private ECurrency ingameCurrency;

    private int ingameCurrencyAmount;
    private XP priceUsd;
    private bool trippleOffer;

    public GG(PurchasePanel panel, ESide side, DC parent, CommonElements common, SharedPanelsElements shared, ECurrency currency, int index, string amountText, string bonusText, int amount, string price, XP usdPrice, XP hkdPrice, bool tripleOffer, int depth)
    {

      // Seeds the shared cache with one pair before loading. The key is the same prefix that the
      // panel puts on fallback prices built from the USD value.
      if (currencyNames.Count == 0) { currencyNames.Add(UQ.C(12574), UQ.C(12930)); }
      // The loaded flag is static, so the asset is read into the shared dictionary once rather
      // than once per row. LoadCurrencyNames sets the flag after filling the dictionary.
      if (!currencyNamesLoaded)
      {
        LoadCurrencyNames();
      }
      game = panel.ahp;

      // These must be set before the visuals below, because the offer badge reads TrippleOffer
      // when it is built.
      IngameCurrencyAmount = amount;

      PriceUSD = usdPrice;
      IngameCurrency = currency;

      TrippleOffer = tripleOffer;
      sharedElements = shared;
      // buy button
      buyButtonEntity = new UB(parent, common.m_texBtnEmpty, common.FontMain);
      buyButtonEntity.set_L(game.SharedState.Texts.C(UQ.C(10750)));
      buyButtonEntity.set_L(XP.D(VQ.cte(19176)));
      buyButtonEntity.set_E(depth + VQ.C(19180));
      buyButtonEntity.set_C(XP.D(VQ.cte(19184)));
      // Only a starting position. GG.C(ZP) places the entity again relative to the row position
      // whenever the panel is laid out.
      buyButtonEntity.set_D(panel.GetOptionPosition(index));

      // pack icon
      packIcon = parent.LabelPool.C();
      packIcon.set_L(sharedElements.m_texPurchasePanelPics[VQ.C(19188)]);
      packIcon.N();
      packIcon.set_E(depth + VQ.C(19192));
      packIcon.set_C(XP.D(VQ.cte(19196)));

      // ingame currency offer
      offerBadge = parent.LabelPool.C();
      offerBadge.set_L(sharedElements.m_texPurchasePanelPics[VQ.C(19200)]);
      offerBadge.N();
      offerBadge.set_E(depth + VQ.C(19204));
      offerBadge.set_G(XP.D(VQ.cte(19208)));
      offerBadge.set_C(XP.D(TrippleOffer ? VQ.cte(19212) : VQ.cte(19216)));
      // ingame currency icon
      currencyIcon = parent.LabelPool.C();
      currencyIcon.set_L(common.m_texCurrency[currency == ECurrency.Gold ? VQ.C(19220) : VQ.C(19224)]);
      currencyIcon.N();
      currencyIcon.set_E(depth + VQ.C(19228));
      currencyIcon.set_G(XP.D(VQ.cte(19232)));
      currencyIcon.set_C(XP.D(VQ.cte(19236)));

      //discount texture for ingame currency offers
      discountBadge = parent.LabelPool.C();
      discountBadge.set_L(sharedElements.m_texPurchasePanelPics[VQ.C(19240)]);
      discountBadge.N();
      discountBadge.set_E(depth + VQ.C(19244));
      // The value here is chosen by whether amountText contains a given character. C(ECurrency,
      // ...) later chooses it from the offer flag and the row index instead.
      discountBadge.set_C(XP.D(amountText.IndexOf((char)VQ.C(19248)) >= VQ.C(19252) ? VQ.cte(19260) : VQ.cte(19256)));
      discountBadge.set_J(XP.D(VQ.cte(19264)));
      // ingame currency amount
      amountLabel = parent.Hud.C();
      amountLabel.set_L(common.FontSmall);
      amountLabel.set_E(buyButtonEntity.get_E() + VQ.C(19268));
      amountLabel.set_G(XP.D(VQ.cte(19272)));
      // Only the Order side gets the Order colour. Every other side value falls to the Chaos
      // colour; the same holds for the two labels below.
      amountLabel.set_F((side != ESide.Order)
        ? Global.Consts.UI.FontColour.ChaosRealMoney
        : Global.Consts.UI.FontColour.OrderRealMoney);
      amountLabel.set_C(XP.D(VQ.cte(19280)));

      // bonus amount
      bonusLabel = parent.Hud.C();
      bonusLabel.set_L(common.FontSmall);
      bonusLabel.set_E(buyButtonEntity.get_E() + VQ.C(19284));
      bonusLabel.set_G(XP.D(VQ.cte(19288)));
      bonusLabel.set_F((side != ESide.Order)
        ? Global.Consts.UI.FontColour.ChaosRealMoney
        : Global.Consts.UI.FontColour.OrderRealMoney);
      bonusLabel.set_C(XP.D(VQ.cte(19296)));

      // real money price
      priceLabel = parent.Hud.C();
      priceLabel.set_L(common.FontSmall);
      priceLabel.set_E(buyButtonEntity.get_E() + VQ.C(19300));
      priceLabel.set_G(XP.D(VQ.cte(19304)));
      priceLabel.set_F((side != ESide.Order)
        ? Global.Consts.UI.FontColour.ChaosRealMoney
        : Global.Consts.UI.FontColour.OrderRealMoney);
      priceLabel.set_C(XP.D(VQ.cte(19312)));
      // Must run after priceLabel exists, because the price parser writes that label and then lays
      // it out.
      C(price);

      SetTexts(amountText, bonusText);

      BtnBuy = AE.C(buyButtonEntity);
      // Every stable state except Appearing has its E value combined with a constant. Appearing
      // keeps the entity's own value.
      foreach (ZD.EStableState state in Enum.GetValues(typeof(ZD.EStableState)))
      {
        if (state != ZD.EStableState.Appearing)
        {
          BE stateEntity = BtnBuy.C(state);
          stateEntity.set_E(XP.C(stateEntity.get_E(), XP.D(VQ.cte(19320))));
        }
      }
      // Stores the row index on the button. OnBuyButtonClicked converts it back to find the row in
      // the panel's options list.
      BtnBuy.FloatValue = XP.D(index);
    }

    /// <summary>
    /// Runs once for the type. It fills the static symbol list with 21 entries, creates the empty
    /// name cache and sets the initial loaded flag.
    /// </summary>
    static GG()
    {
      var list = new List<String>();
      list.Add(UQ.C(12937));
      list.Add(UQ.C(12944));
      list.Add(UQ.C(12951));
      list.Add(UQ.C(12958));
      list.Add(UQ.C(12965));
      list.Add(UQ.C(12972));
      list.Add(UQ.C(12979));
      list.Add(UQ.C(12986));
      list.Add(UQ.C(12993));
      list.Add(UQ.C(13000));
      list.Add(UQ.C(13007));
      list.Add(UQ.C(13014));
      list.Add(UQ.C(13021));
      list.Add(UQ.C(13028));
      list.Add(UQ.C(13035));
      list.Add(UQ.C(13042));
      list.Add(UQ.C(12930));
      list.Add(UQ.C(13049));
      list.Add(UQ.C(13056));
      list.Add(UQ.C(13063));
      list.Add(UQ.C(13070));
      symbols = list;
      currencyNames = new Dictionary<string, string>();
      currencyNamesLoaded = VQ.C(19324) != 0;
    }

    public ZD BtnBuy
    {
      get
      {
        return btnBuy;
      }
      private set
      {
        btnBuy = value;
      }
    }
    public ECurrency IngameCurrency
    {
      get
      {
        return ingameCurrency;
      }
      private set
      {
        ingameCurrency = value;
      }
    }
    public int IngameCurrencyAmount
    {
      get
      {
        return ingameCurrencyAmount;
      }
      private set
      {
        ingameCurrencyAmount = value;
      }
    }
    public XP PriceUSD
    {
      get
      {
        return priceUsd;
      }
      private set
      {
        priceUsd = value;
      }
    }
    public bool TrippleOffer
    {
      get
      {
        return trippleOffer;
      }
      set
      {
        trippleOffer = value;
      }
    }
    /// <summary>
    /// Walks the store packs by index from Game.Wrappers. It appends each price and label to
    /// storeText and adds their character codes to a checksum. 'done' is worked out before the pack
    /// is appended, so the pack that ends the loop is still written and counted. An empty label
    /// sets 'done' from a constant; otherwise 'done' depends on the price length. The checksum goes
    /// after all entries, and the file is written only on Android or iPhone builds outside the
    /// editor.
    /// </summary>
    protected void WriteStoreFile()
    {
      Global.Log(UQ.C(12620));
      bool done = VQ.C(18828) != 0;
      string storeText = string.Empty;
      int checksum = VQ.C(18832);
      int packIndex = VQ.C(18836);
      while (!done)
      {

        string packPrice = Game.Wrappers.GetPackPrice(packIndex);
        string packLabel = Game.Wrappers.GetPackLabel(packIndex);
        done = packLabel.Length == 0 ? VQ.C(18844) != 0 : packPrice.Length == VQ.C(18840);

        Global.Log(UQ.C(12681) + packPrice + UQ.C(12700) + packLabel);

        storeText = storeText + UQ.C(12717) + packPrice + UQ.C(12720) + packLabel + UQ.C(12727);

        for (int i = VQ.C(18876); i < packPrice.Length; i += VQ.C(18880))
        {
          checksum += packPrice[i];
        }

        for (int i = VQ.C(18884); i < packLabel.Length; i += VQ.C(18888))
        {
          checksum += packLabel[i];
        }

        UnityEngine.Debug.Log(done);

        packIndex += VQ.C(18892);
      }

      storeText = storeText + checksum + UQ.C(12732);

      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {


        if (!Platform.IsUnityEditor)
        {
          UnityEngine.Debug.Log(UQ.C(12735) + checksum);

          StreamWriter writer = File.CreateText(UQ.C(12758));

          Global.Log(UQ.C(12815));
          Global.Log(storeText);
          Global.Log(UQ.C(12876));
          writer.Write(storeText);
          writer.Close();
        }

      }


    }


    /// <summary>
    /// Reads the text asset as a flat list of key and value fields. If a key appears more than
    /// once, the first one wins, so neither the constructor's seeded pair nor any name already
    /// cached from the store is replaced.
    /// </summary>
    private void LoadCurrencyNames()
    {
      TextAsset asset = Global.Helper.GetTextAsset(UQ.C(12897));
      List<string> fields = Global.Helper.GetUTF8TextFields(asset);
      for (int i = VQ.C(18896); i < fields.Count - VQ.C(18908); i += VQ.C(18904))
      {
        string key = fields[i];
        string value = fields[i + VQ.C(18900)];
        if (!currencyNames.ContainsKey(key))
        {
          currencyNames.Add(key, value);
        }
      }
      currencyNamesLoaded = VQ.C(18912) != 0;
    }
    /// <summary>
    /// Checks each character, except one skipped value, against the font's glyph table. It returns
    /// early once a character lies beyond font.Chars or has a zero ccp entry.
    /// </summary>
    protected bool IsPrintable(string text, TO font)
    {
      for (int i = VQ.C(18916); i < text.Length; i += VQ.C(18928))
      {
        char character = text[i];
        if (character != VQ.C(18920))
        {
          if (character >= font.Chars.Length || font.Chars[character].ccp == 0)
          {
            return VQ.C(18924) != 0;
          }
        }
      }
      return VQ.C(18932) != 0;
    }
    /// <summary>
    /// Both texts go through GetSeparatedNumbers before display. Q() follows each change so the
    /// label's size matches the new text before GG.C(ZP) reads its width.
    /// </summary>
    private void SetTexts(string amountText, string bonusText)
    {
      amountLabel.set_L(Global.Helper.GetSeparatedNumbers(amountText));
      amountLabel.Q();
      bonusLabel.set_L(Global.Helper.GetSeparatedNumbers(bonusText));
      bonusLabel.Q();
    }
    /// <summary>
    /// Splits a store price string into a number part and a currency symbol, then shows the number
    /// with a readable currency name. The leading scan stops at the first digit and the trailing
    /// scan stops at the last digit. Non-digits inside the number, such as a decimal mark,
    /// therefore stay in numberPart. If no currency name is found, the raw price string is shown
    /// unchanged.
    /// </summary>
    public void C(string price)
    {
      string currencyName = string.Empty;
      string numberPart = price;
      if (price.Length > VQ.C(18936))
      {
        int numberStart = VQ.C(18940);
        int numberEnd = price.Length;
        for (int i = VQ.C(18944); i < price.Length; i += VQ.C(18952))
        {
          if (!char.IsDigit(price[i]))
          {
            numberStart = i + VQ.C(18948);
          }
          else
          {
            break;
          }
        }
        for (int i = price.Length - VQ.C(18956); i > VQ.C(18964); i -= VQ.C(18960))
        {
          if (!char.IsDigit(price[i]))
          {
            numberEnd = i;
          }
          else
          {
            break;
          }
        }
        // The prefix is whatever came before the first digit. If it ends in either of two given
        // characters, it is taken again one character shorter, so a separator next to the number
        // is dropped from the symbol.
        string prefix = price.Substring(VQ.C(18968), numberStart);
        if (prefix.Length > VQ.C(18972))
        {
          if (prefix[prefix.Length - VQ.C(18976)] == VQ.C(18980) || prefix[prefix.Length - VQ.C(18984)] == VQ.C(18988))
          {
            prefix = price.Substring(VQ.C(18992), numberStart - VQ.C(18996));
          }
        }
        // This mirrors the prefix rule: a suffix that starts with either of the given characters
        // loses its first character.
        string suffix = price.Substring(numberEnd);
        if (suffix.Length > VQ.C(19000))
        {
          if (suffix[VQ.C(19004)] == VQ.C(19008) || suffix[VQ.C(19012)] == VQ.C(19016))
          {
            suffix = price.Substring(numberEnd + VQ.C(19020));
          }
        }
        string symbol = prefix + suffix;
        // The cache is checked by value first, so a symbol that is already a full currency name is
        // used as it is. After that the symbol is looked up as a key.
        if (currencyNames.ContainsValue(symbol))
        {
          currencyName = symbol;
        }
        else if (currencyNames.ContainsKey(symbol))
        {
          currencyName = currencyNames[symbol];
        }
        else
        {
          // Only a non-empty name from Game.Wrappers is cached. A symbol that fails to resolve is
          // asked for again on the next call.
          currencyName = Game.Wrappers.GetCurrencyName(symbol);
          if (currencyName.Length > VQ.C(19024))
          {
            currencyNames.Add(symbol, currencyName);
          }
        }
        numberPart = price.Substring(numberStart, numberEnd - numberStart);
      }
      if (currencyName.Length > VQ.C(19028))
      {
        priceLabel.set_L(numberPart + UQ.C(3527) + currencyName);
      }
      else
      {
        priceLabel.set_L(price);
      }
      LayoutPriceText();
    }
    /// <summary>
    /// Called after each price change. GG.C(ZP) reads priceLabel's H to place the label, so the two
    /// H adjustments here change where the price ends up.
    /// </summary>
    private void LayoutPriceText()
    {
      priceLabel.Q();
      XP offset = XP.C(XP.D(VQ.cte(19032)), Stage.FixNoStretch);
      priceLabel.set_H(CQ.D(priceLabel.get_H(), offset));
      WB label = priceLabel;
      label.set_H(XP.C(label.get_H(), XP.D(VQ.cte(19036))));
    }
    /// <summary>
    /// Updates an existing row for a new offer state without rebuilding it. The two badges, both
    /// texts and the currency field change; the icon textures, the price and IngameCurrencyAmount
    /// stay as they were built.
    /// </summary>
    public void C(ECurrency currency, int index, string amountText, string bonusText, bool tripleOffer)
    {
      TrippleOffer = tripleOffer;
      offerBadge.set_C(XP.D(TrippleOffer ? VQ.cte(19040) : VQ.cte(19044)));
      // The discount value is picked from one pair when there is no triple offer and index differs
      // from a given value; otherwise from the other pair.
      discountBadge.set_C(XP.D(TrippleOffer == false && index != VQ.C(19048) ? VQ.cte(19056) : VQ.cte(19052)));
      SetTexts(amountText, bonusText);
      IngameCurrency = currency;
    }
    /// <summary>
    /// Each item is placed relative to one placed before it. The pack icon follows the row
    /// position; the currency icon follows the pack icon; the amount follows the currency icon; the
    /// bonus and offer badge follow the amount; the price follows the pack icon; the discount badge
    /// follows the bonus. Reordering these calls would place items against stale positions. Widths
    /// are H scaled by G, and the pack icon's offset depends on side and locale.
    /// </summary>
    public void C(ZP position)
    {
      XP packIconWidth = XP.C(packIcon.get_H(), packIcon.get_G());
      XP amountWidth = XP.C(amountLabel.get_H(), amountLabel.get_G());
      XP amountHeight = XP.C(amountLabel.get_I(), amountLabel.get_G());
      XP bonusWidth = XP.C(bonusLabel.get_H(), bonusLabel.get_G());
      XP bonusHeight = XP.C(bonusLabel.get_I(), bonusLabel.get_G());
      XP currencyIconWidth = XP.C(currencyIcon.get_H(), currencyIcon.get_G());
      XP priceWidth = XP.C(priceLabel.get_H(), priceLabel.get_G());
      XP packIconOffset = XP.D((game.SharedState.Side == ESide.Order ? VQ.C(19064) : VQ.C(19068)) + (Global.Helper.GetCurrentGameLocale() == EGameLocale.English ? VQ.C(19072) : VQ.C(19076)));
      BtnBuy.Entity.set_D(ZP.L(position, new ZP(XP.D(VQ.C(19080)), XP.C(XP.D(VQ.C(19084)), Stage.FixNoStretch))));
      packIcon.set_D(ZP.K(position, new ZP(XP.E(XP.C(packIconOffset, Stage.FixNoStretch), XP.D(packIconWidth, XP.D(VQ.C(19088)))), XP.D(VQ.C(19092)))));
      currencyIcon.set_D(ZP.L(packIcon.get_D(), new ZP(XP.E(XP.F(XP.C(XP.D(VQ.C(19096)), Stage.FixNoStretch), XP.D(packIconWidth, XP.D(VQ.C(19100)))), XP.D(currencyIconWidth, XP.D(VQ.C(19104)))), XP.D(VQ.C(19108)))));
      amountLabel.set_D(ZP.L(currencyIcon.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(19112)), Stage.FixNoStretch), XP.D(amountWidth, XP.D(VQ.C(19116)))), XP.C(XP.D(VQ.C(19120)), Stage.FixNoStretch))));
      bonusLabel.set_D(ZP.L(amountLabel.get_D(), new ZP(XP.E(XP.E(XP.C(XP.D(VQ.C(19124)), Stage.FixNoStretch), XP.D(amountWidth, XP.D(VQ.C(19128)))), XP.D(bonusWidth, XP.D(VQ.C(19132)))), XP.D(VQ.C(19136)))));
      offerBadge.set_D(ZP.L(amountLabel.get_D(), new ZP(XP.D(VQ.C(19140)), XP.C(XP.D(VQ.C(19144)), Stage.FixNoStretch))));
      // The offer badge is stretched to the amount label's scaled size, so it follows the length
      // of the amount text.
      offerBadge.set_H(amountWidth);
      offerBadge.set_I(amountHeight);
      priceLabel.set_D(ZP.L(packIcon.get_D(), new ZP(XP.F(XP.C(XP.D(VQ.C(19148)), Stage.FixNoStretch), XP.D(priceWidth, XP.D(VQ.C(19152)))), XP.C(XP.D(VQ.C(19156)), Stage.FixNoStretch))));
      discountBadge.set_D(ZP.L(bonusLabel.get_D(), new ZP(XP.F(XP.D(bonusWidth, XP.D(VQ.C(19160))), XP.C(XP.D(VQ.C(19164)), Stage.FixNoStretch)), XP.F(XP.D(XP.D(bonusHeight), XP.D(VQ.C(19168))), XP.C(XP.D(VQ.C(19172)), Stage.FixNoStretch)))));
    }



  }

  private readonly ECurrency currency;
  private bool specialOffer;


  /// <summary>
  /// Fixed at construction. specialOffer compares against it once, and the timer counts down to it
  /// on every layout.
  /// </summary>
  private readonly DateTime offerEnd;
  private readonly TO mainFont;
  private readonly TB headerPicture;
  private readonly TB currencyPicture;
  private readonly WB offerLabel;
  private readonly List<GG> options;

  private readonly ME menu;

  /// <summary>
  /// These three offer items are created only when the offer is running at construction; otherwise
  /// they stay null. Code that touches them checks specialOffer first.
  /// </summary>
  private readonly TB timerBox;
  private readonly WB timerLabel;
  private readonly YB timer;
  private readonly OM overlay;
  public PurchasePanel(Stage stage, ME menuElement, CommonElements common, SharedPanelsElements shared, ECurrency panelCurrency, DateTime offerEndTime, int depth) : 
    base(stage, common, XP.C(XP.D(VQ.C(18692)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(18696)), Stage.FixNoStretch), UQ.C(3527), common.m_texBtnX, depth)
  {

    set_F((panelCurrency == ECurrency.Gold) ? stage.Game.SharedState.Texts.C(UQ.C(12536)) : stage.Game.SharedState.Texts.C(UQ.C(12551)));

    Fragile = VQ.C(18700) != 0;
    this.offerEnd = offerEndTime;
    specialOffer = offerEnd > DateTime.Now;
    currency = panelCurrency;
    this.menu = menuElement;
    mainFont = common.FontMain;
    // Every RelatedButtons click goes to OnBuyButtonClicked, which keeps only clicks from a row's
    // own buy button.
    RelatedButtons.add_C(new EventHandler(OnBuyButtonClicked));
    options = new List<GG>();
    // Store prices from an earlier session, one per option index. An index that has no saved entry
    // falls back to a price built from the USD value.
    string[] lastPrices = base.SharedState.LastPrices.Split(new string[] { UQ.C(6653) }, StringSplitOptions.None);
    bool tripled = VQ.C(18716) != 0;


    if (currency == ECurrency.Gold)
    {
      for (int i = VQ.C(18720); i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i += VQ.C(18736))
      {
        int amount = Global.Consts.Campaign.PurchasePanel.GoldOptions[i];
        XP usdPrice = Global.Consts.Campaign.PurchasePanel.PricesUSD[i];
        XP hkdPrice = Global.Consts.Campaign.PurchasePanel.PricesHKD[i];
        // Without the offer, the configured display text is used. With the offer, the plain number
        // is used and the bonus is derived from it. When tripled, the amount is multiplied first
        // and the text comes from the special table or the multiplied number.
        string amountText = (!specialOffer)
          ? Global.Consts.Campaign.PurchasePanel.GoldTexts[i]
          : amount.ToString();
        if (tripled)
        {
          amount = amount * VQ.C(18724);
          amountText = (!specialOffer)
            ? Global.Consts.Campaign.PurchasePanel.GoldSpecialTexts[i]
            : amount.ToString();
        }
        string bonusText = (!specialOffer)
          ? string.Empty
          : (amount * VQ.C(18728)).ToString();

        string priceText = lastPrices.Length <= i
          ? UQ.C(12574) + usdPrice.C(UQ.C(12577))
          : lastPrices[i];
        // specialOffer is passed as the row's triple-offer flag. The amount passed is the one
        // after any tripling, and RequestPurchase multiplies it again when an offer is active.
        GG option = new GG(this, base.SharedState.Side, base.World, common, shared, ECurrency.Gold, i, amountText, bonusText, amount, priceText, usdPrice, hkdPrice, specialOffer, depth);
        options.Add(option);
        RelatedButtons.C(option.BtnBuy);
      }
    }
    else
    {
      for (int i = VQ.C(18740); i < Global.Consts.Campaign.PurchasePanel.DiamondOptions.Length; i += VQ.C(18756))
      {
        int amount = Global.Consts.Campaign.PurchasePanel.DiamondOptions[i];
        XP usdPrice = Global.Consts.Campaign.PurchasePanel.PricesUSD[i];
        XP hkdPrice = Global.Consts.Campaign.PurchasePanel.PricesHKD[i];
        string amountText = (!specialOffer)
          ? Global.Consts.Campaign.PurchasePanel.DiamondTexts[i]
          : amount.ToString();
        if (tripled)
        {
          amount = amount * VQ.C(18744);
          amountText = (!specialOffer)
            ? Global.Consts.Campaign.PurchasePanel.DiamondSpecialTexts[i]
            : amount.ToString();
        }

        string bonusText = (!specialOffer)
          ? string.Empty
          : (amount * VQ.C(18748)).ToString();

        string priceText = lastPrices.Length <= i
          ? UQ.C(12574) + usdPrice.C(UQ.C(12577))
          : lastPrices[i];
        GG option = new GG(this, base.SharedState.Side, base.World, common, shared, ECurrency.Diamond, i, amountText, bonusText, amount, priceText, usdPrice, hkdPrice, specialOffer, depth);
        options.Add(option);
        RelatedButtons.C(option.BtnBuy);
      }
    }
    if (specialOffer)
    {
      timerBox = base.World.LabelPool.C();
      timerBox.set_L(shared.m_texSpecialOfferTimerBox);
      timerBox.M();
      timerBox.set_H(XP.C(timerBox.get_H(), XP.D(VQ.cte(18760))));
      timerBox.set_I(XP.C(timerBox.get_I(), XP.D(VQ.cte(18764))));
      timerBox.set_E(depth + VQ.C(18768));
      timerLabel = base.World.Hud.C();
      timerLabel.set_L(mainFont);
      timerLabel.set_F(stage.Game.SharedState.Side != ESide.Order
        ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour
        : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
      timerLabel.set_L(string.Empty);
      timerLabel.Q();
      timerLabel.set_E(depth + VQ.C(18776));
      timerLabel.set_G(XP.D(VQ.cte(18780)));
      // The timer writes into timerLabel. C(XP) feeds it the time left on each layout.
      timer = new YB(timerLabel, YB.XB.ie);
      offerLabel = base.World.Hud.C();
      offerLabel.set_L(common.FontSmall);
      offerLabel.set_F(Global.Consts.UI.FontColour.LimitedTimeOffer);
      offerLabel.set_L(stage.Game.SharedState.Texts.C(UQ.C(12586)) + UQ.C(12611));
      offerLabel.Q();
      offerLabel.set_E(depth + VQ.C(18784));
      offerLabel.set_G(XP.D(VQ.cte(18788)));
    }
    headerPicture = base.World.LabelPool.C();
    headerPicture.set_L(shared.m_texPurchasePanelPics[VQ.C(18792)]);
    headerPicture.N();
    headerPicture.set_E(depth + VQ.C(18796));
    currencyPicture = base.World.LabelPool.C();
    currencyPicture.set_L(shared.m_texPurchasePanelPics[VQ.C(18800)]);
    currencyPicture.N();
    currencyPicture.set_E(depth + VQ.C(18804));
    // The panel's shown and hidden positions are set for the current offer state before the first
    // layout. F() sets them again once the offer ends.
    VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(18808)), XP.C(XP.D(VQ.C(18812)), Stage.FixY));
    HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(18816)), XP.C(XP.D(VQ.C(18820)), Stage.FixY));
    C(XP.D(VQ.cte(18824)));
  }
  /// <summary>
  /// Rows stack linearly by index: y = base + step × index, with a different base and step while
  /// the offer runs. Index 2, for example, lands at base + 2 × step. x depends only on locale. Both
  /// are scaled without stretch and taken relative to the panel's F position.
  /// </summary>
  private ZP GetOptionPosition(int index)
  {
    XP x = XP.D(Global.Helper.GetCurrentGameLocale() == EGameLocale.English ? VQ.cte(18504) : VQ.cte(18508));
    XP y = XP.D(!specialOffer ? VQ.C(18520) + VQ.C(18524) * index : VQ.C(18512) + VQ.C(18516) * index);
    ZP position = ZP.L(base.get_F(), new ZP(XP.C(x, Stage.FixNoStretch), XP.C(y, Stage.FixNoStretch)));
    return position;
  }
  /// <summary>
  /// Ties the linked menu element to this panel's visibility. Nothing happens when no menu was
  /// given.
  /// </summary>
  protected override void E()
  {
    if (menu != null)
    {
      menu.set_D(Visible == (VQ.C(18528) != 0));
    }
  }
  /// <summary>
  /// Ends a running offer. It resets every option to its plain text with no bonus, changes the
  /// timer items, clears the offer flag and lays out the panel again. The early return keeps the
  /// null timer fields from being touched when no offer was running.
  /// </summary>
  /// <summary>
  /// GuiController's name for F(): the triple offer has lapsed.
  /// </summary>
  public void UpdateOMLPanel()
  {
    F();
  }

  public void F()
  {
    if (!specialOffer)
    {
      return;
    }
    if (currency == ECurrency.Gold)
    {
      for (int i = VQ.C(18532); i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i += VQ.C(18540))
      {
        string amountText = Global.Consts.Campaign.PurchasePanel.GoldTexts[i];
        // options[i] must line up with table index i. The constructor adds rows in table order,
        // and nothing here reorders them.
        options[i].C(currency, i, amountText, string.Empty, VQ.C(18536) != 0);
      }
    }
    else
    {
      for (int i = VQ.C(18544); i < Global.Consts.Campaign.PurchasePanel.DiamondOptions.Length; i += VQ.C(18552))
      {
        string amountText = Global.Consts.Campaign.PurchasePanel.DiamondTexts[i];
        options[i].C(currency, i, amountText, string.Empty, VQ.C(18548) != 0);
      }
    }
    if (specialOffer)
    {
      timerBox.set_C(XP.D(VQ.C(18556)));
      timerLabel.set_C(XP.D(VQ.C(18560)));
      offerLabel.set_C(XP.D(VQ.C(18564)));
    }
    // The flag is cleared after the timer items change, so the layout below skips the timer block.
    specialOffer = VQ.C(18568) != 0;
    VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(18572)), XP.C(XP.D(VQ.C(18576)), Stage.FixY));
    HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(18580)), XP.C(XP.D(VQ.C(18584)), Stage.FixY));
    C(XP.D(VQ.cte(18588)));
  }
  private void OnBuyButtonClicked(object sender, EventArgs e)
  {
    UG.ButtonEventArgs args = (UG.ButtonEventArgs)e;
    ZD button = args.Button;
    // The button's FloatValue was set to its row index in the GG constructor. The equality check
    // below ignores clicks from any button that is not that row's buy button.
    int index = XP.C(button.FloatValue);
    if (button == options[index].BtnBuy)
    {
      int amount = options[index].IngameCurrencyAmount;
      RequestPurchase(currency, specialOffer, index, options[index].PriceUSD, amount);
    }
  }
  private void RequestPurchase(ECurrency purchaseCurrency, bool offer, int index, XP price, int amount)
  {
    // The total is the plain amount without an offer and a multiple of it with one. Both numbers
    // go to the purchase call, which runs only when LO.C(ahp) allows it.
    int total = !offer ? amount : amount * VQ.C(18592);
    if (LO.C(ahp))
    {
      ahp.InAppPurchases.G(purchaseCurrency, offer, index, price, amount, total);
    }
  }
  /// <summary>
  /// Per-frame step of the option rows' buy buttons, run after the rows are laid out. GG.C(ZP)
  /// moves only each buy button's entity, while the button list applies the buttons' state
  /// positions every frame; so, as the other panels do with their buttons (C, then D), the states
  /// take the laid-out position and are applied.
  /// </summary>
  public void F(XP elapsed)
  {
    for (int i = 0; i < options.Count; i++)
    {
      // The state positions take the entity position that GG.C(ZP) has just set, and then D()
      // applies them.
      options[i].BtnBuy.C(options[i].BtnBuy.Entity.get_D());
      options[i].BtnBuy.D();
    }
  }
  public override void C(XP offset)
  {
    // Runs first so SpritePanelBackground and the panel's F position are current; every placement
    // below reads them.
    base.C(offset);
    // Each header's x comes from the background's position and the picture's own width. y comes
    // from a row position, so the header tracks the row layout.
    headerPicture.set_D(new ZP(XP.F(XP.E(SpritePanelBackground.get_D().cmr, XP.D(headerPicture.get_H(), XP.D(VQ.C(18596)))), XP.C(XP.D(VQ.C(18600)), Stage.FixNoStretch)), GetOptionPosition(VQ.C(18604)).cms));
    currencyPicture.set_D(new ZP(XP.F(XP.E(SpritePanelBackground.get_D().cmr, XP.D(currencyPicture.get_H(), XP.D(VQ.C(18608)))), XP.C(XP.D(VQ.C(18612)), Stage.FixNoStretch)), GetOptionPosition(VQ.C(18616)).cms));
    for (int i = VQ.C(18620); i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i += VQ.C(18624))
    {
      ZP position = GetOptionPosition(i);
      options[i].C(position);
    }
    // Must come after the rows are placed; otherwise the button states would copy positions from
    // the previous layout.
    F(offset);
    if (specialOffer)
    {
      timerBox.set_D(ZP.L(base.get_F(), new ZP(XP.D(VQ.C(18628)), XP.E(XP.D(XP.D(SpritePanelBackground.get_I()), XP.D(VQ.C(18632))), XP.C(XP.D(VQ.C(18636)), Stage.FixY)))));
      timerLabel.set_D(ZP.L(timerBox.get_D(), new ZP(XP.D(VQ.C(18640)), XP.C(XP.D(VQ.C(18644)), Stage.FixY))));
      offerLabel.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(VQ.C(18648)), XP.C(XP.D(VQ.C(18652)), Stage.FixNoStretch))));
      offerLabel.set_C(XP.D(VQ.cte(18656)));
      // The remaining time is computed again on every layout call, so the countdown stays current
      // for as long as this is called.
      TimeSpan remaining = offerEnd - DateTime.Now;
      timer.C(remaining, offset);
      timerLabel.Q();
    }
  }
}
