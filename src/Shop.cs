/*
 * Runs a shop panel that shows one marketplace item at a time: its picture, a row per stat with
 * level frames, the price of buying the item or of raising the selected stat, and any timed shop
 * offer. Each frame C(elapsed) runs input or follows a parent panel, updates the offer banner,
 * then calls UpdateSelection and UpdateView, which reach Refresh and UpdateLayout to rebuild
 * texts, textures and positions. The gold and diamond click handlers compute mActionCost, spend
 * currency, report the purchase and add it to success lists that PostSuccesses hands to OpenGraph
 * when E runs while hidden.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;

/// <summary>
/// Every display element is taken from the world's pools in CreateElements, and the later methods
/// read those fields without checks, so they depend on the constructor having finished.
/// </summary>
public class Shop : BG
{
    /// <summary>
    /// Timed-offer banner parts: background, currency icon, time text with its driver, and the main
    /// text. Refresh sets their values when the item changes, and UpdateSpecialOffer fills and
    /// places them each frame while an offer exists.
    /// </summary>
    private TB SpecialOfferBackground;
    private TB SpecialOfferTime;
    private WB SpecialOfferTimeText;
    private YB SpecialOfferTimeUpdater;
    private WB SpecialOfferMainText;
    private readonly SharedPanelsElements mSPE;
    private readonly CommonElements mCE;
    /// <summary>
    /// Texture arrays taken from CommonElements and ShopElements. CreateElements and Refresh index
    /// into them, so their lengths must cover every index used there, including the stat type cast
    /// from bdb and the big-icon index built from stat type and level.
    /// </summary>
    private readonly FastTexture[] mCurrencyTextures;
    private readonly FastTexture[] mShopTextures;
    private readonly FastTexture[] mBigUpgradeIconTextures;
    private readonly FastTexture[] mSmallUpgradeIconTextures;
    private readonly FastTexture[] mShopItemPictures;
    private readonly AudioClip mSndUpgrade;
    private readonly AudioClip mSndBuy;
    private CE mGold;
    private CE mDiamonds;
    /// <summary>
    /// Old-price group for gold, with the diamond group below. When an offer changes a price,
    /// Refresh writes the unreduced price into the text, and UpdateLayout places icon, text and
    /// base around the matching currency button, sizing the base from the icon and text values.
    /// </summary>
    private TB mGoldOldPriceBase;
    private TB mGoldOldPriceIcon;
    private WB mGoldOldPriceText;
    private TB mDiamondsOldPriceBase;
    private TB mDiamondsOldPriceIcon;
    private WB mDiamondsOldPriceText;
    private TB mUpgradePic;
    private TB mUpgradeIcon;
    /// <summary>
    /// One icon per stat row; Refresh picks its texture from mSmallUpgradeIconTextures by the row's
    /// stat type in bdb.
    /// </summary>
    private TB[] mUpgradeIconPics;
    /// <summary>
    /// Indexed by [row, level step]. Refresh gives each frame a shop texture that depends on
    /// whether that level is already reached, payable with gold, payable with diamonds, or neither.
    /// </summary>
    private TB[,] mUpgradeIconPicsFrames;
    private TB mSelectionBox;
    private TB mUpgradeBox;
    private R mUpgradeDesc;
    private WB mUpgradeName;
    /// <summary>
    /// Per-row text holding the stat name and its current value; rebuilt in Refresh and placed in
    /// UpdateLayout.
    /// </summary>
    private WB[] mUpgradeLvlText;
    private TB mStarsRequiredIcon;
    private WB mStarsRequiredText;
    private readonly FJ mItemManager;
    /// <summary>
    /// Upgrade table of the shown item: prices, star needs, stat values, names and description
    /// templates. UpdateSelection assigns it only when the item's key changes; until then it is
    /// null, and Refresh, GetDescription and the click handlers read it without a check.
    /// </summary>
    private GJ mUpgradeDataForSelected;
    /// <summary>
    /// Hit areas for the stat rows. GetStatIndexAt tests points against them, and
    /// UpdateStatsSelectorPositions re-centres them on every UpdateSelection at the same positions
    /// the rows are drawn at.
    /// </summary>
    private readonly YP[] mStatsSelectors;
    /// <summary>
    /// When set, a currency click buys the item itself at its base price instead of raising a stat.
    /// UpdatePurchaseState sets it through SetLockedState or SetOwnedState depending on
    /// SelectedItemData.Available, and UpdateSelection passes it to GetItemPicture as the locked
    /// flag.
    /// </summary>
    private bool mNeutralisedAvailable;
    /// <summary>
    /// The stat the currency buttons act on. Refresh sets it to null when SelectedStatNum equals
    /// the constant used for no stat, and the gold handler does nothing while it is null.
    /// </summary>
    private ZK.Stat mSelectedItemStat;
    /// <summary>
    /// Int value of the last item whose data was loaded; UpdateSelection compares it with the
    /// current item to decide whether to reload mUpgradeDataForSelected.
    /// </summary>
    private int mLastMarketItemIndex;
    /// <summary>
    /// Price chosen by the latest currency click; each handler sets it first and then compares it
    /// with the player's balance.
    /// </summary>
    private int mActionCost;
    private ZP[] mHigherResSize;
    private bool mFirstRun;
    private ZP mCustomGuiPos;
    private BG mParentPanel;
    private EMarketplaceItem mSelectedMarketItem;
    private EMarketplaceItem mPreviousMarketItem;
    /// <summary>
    /// Offer for the shown item, or null. Refresh looks it up only when the item changes and keeps
    /// it only while TimeValidUntil is later than DateTime.Now; UpdateSpecialOffer can clear it
    /// too. Every price path passes its base price through it when present.
    /// </summary>
    private OB mShopOffer;
    private readonly AudioClip mSndInvalid;
    /// <summary>
    /// Purchases and level-ups made while the panel is visible. Both lists are created in E only
    /// when Visible is true, so the click handlers need E to have run in that state first, or Add
    /// throws NullReferenceException.
    /// </summary>
    private List<EMarketplaceItem> mMarketSuccess;
    protected List<IH> mLevelSuccess;
    private ZK mSelectedItemData;
    private int mSelectedStatNum;
    /// <summary>
    /// Input handler and navigation built in CreateElements. AttachToParent calls
    /// ShopNavigation.C() and sets it to null; the SelectedMarketItem setter and UpdateLayout skip
    /// navigation work from then on.
    /// </summary>
    private JK mShopInput;
    private YG mShopNavigation;
    /// <summary>
    /// Raised with null EventArgs when a click cannot be paid. The handlers call Invoke directly,
    /// so both events must be assigned before the player can click, or a NullReferenceException
    /// follows.
    /// </summary>
    private EventHandler mOutOfGoldEvent;
    private EventHandler mOutOfDiamondsEvent;

    /// <summary>
    /// Texture and sound fields are copied before CreateElements runs, because that method reads
    /// mShopTextures, mCurrencyTextures, the icon arrays and mCE.
    /// </summary>
    public Shop(Stage stage, CommonElements commonElements, SharedPanelsElements sharedElements, int z, ShopElements shopElements, AudioClip sndInvalid)
        : base(stage, commonElements, XP.C(XP.D(VQ.C(21928)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(21932)), Stage.FixNoStretch), UQ.C(3527), commonElements.m_texBtnX, z)
    {
        mItemManager = stage.Game.SharedState.ItemManager;
        mSPE = sharedElements;
        mCE = commonElements;
        mSndInvalid = sndInvalid;
        mCurrencyTextures = commonElements.m_texCurrency;
        mShopTextures = shopElements.m_texShopTextures;
        mSmallUpgradeIconTextures = shopElements.m_texSmallUpgradeIcons;
        mBigUpgradeIconTextures = shopElements.m_texBigUpgradeIcons;
        mShopItemPictures = shopElements.m_texShopItemPics;
        mSndBuy = sharedElements.m_sndUnlock;
        mSndUpgrade = sharedElements.m_sndUpgrade;
        CreateElements(stage, z + VQ.C(21936));

        // The selectors take their size from mSelectionBox, which CreateElements creates, so this
        // loop must come after it. Every selector starts with the same centre and is moved later
        // by UpdateStatsSelectorPositions.
        mStatsSelectors = new YP[VQ.C(21940)];
        for (int i = VQ.C(21944); i < VQ.C(21960); i += VQ.C(21956))
        {
            mStatsSelectors[i] = new YP(XP.D(VQ.C(21948)), XP.D(VQ.C(21952)), XP.C(mSelectionBox.get_H(), Global.Consts.Shop.StatsSelectorWidthMult), mSelectionBox.get_I());
        }

        // Cached once at construction from GetVisiblePanelPos.
        VisiblePanelPos = GetVisiblePanelPos();
    }

    public ZK SelectedItemData
    {
        get => mSelectedItemData;
        private set => mSelectedItemData = value;
    }
    public int SelectedStatNum
    {
        get => mSelectedStatNum;
        set => mSelectedStatNum = value;
    }
    public JK ShopInput
    {
        get => mShopInput;
        private set => mShopInput = value;
    }
    public YG ShopNavigation
    {
        get => mShopNavigation;
        private set => mShopNavigation = value;
    }
    public EventHandler OutOfGoldEvent
    {
        get => mOutOfGoldEvent;
        set => mOutOfGoldEvent = value;
    }
    public EventHandler OutOfDiamondsEvent
    {
        get => mOutOfDiamondsEvent;
        set => mOutOfDiamondsEvent = value;
    }

    /// <summary>
    /// Order matters: SelectedItemData is looked up first because UpdateSelection reads it. While
    /// navigation still exists, the item's index from ShopInput goes to the navigation and into the
    /// side's saved index, Order or Chaos, chosen by comparing Side with a constant.
    /// </summary>
    public EMarketplaceItem SelectedMarketItem
    {
        get => mSelectedMarketItem;
        set
        {
            mSelectedMarketItem = value;
            // The 'as ZK' cast gives null for data that is not ZK, and UpdateSelection then
            // dereferences SelectedItemData, so the item manager must hold ZK data for every item
            // that can be selected.
            SelectedItemData = SharedState.ItemManager.C(mSelectedMarketItem) as ZK;

            if (ShopNavigation != null)
            {
                int index = ShopInput.C(mSelectedMarketItem);
                ShopNavigation.set_C(index);

                if ((int)SharedState.Side == VQ.C(19620))
                {
                    SharedState.OrderUpgradesItemIndex = index;
                }
                else
                {
                    SharedState.ChaosUpgradesItemIndex = index;
                }
            }

            UpdateSelection();
        }
    }

    public void PlayInvalidSound()
    {
        mLevel.SoundPlayer.PlayOneShot(mSndInvalid);
    }

    /// <summary>
    /// Builds every display element with its texture and depth; depths are z plus constants, so
    /// their stacking order is fixed here. Most positions are not set here but in UpdateLayout and
    /// UpdateSpecialOffer, which run every frame.
    /// </summary>
    protected void CreateElements(Stage stage, int z)
    {
        DC world = stage.Game.World;

        mSelectionBox = world.LabelPool.C();
        mSelectionBox.set_L(mShopTextures[VQ.C(19624)]);
        mSelectionBox.N();
        // The box's get_H is combined with StatsSelectorWidthMult, the same factor the constructor
        // gives the selectors, so the drawn box and the hit areas match.
        mSelectionBox.set_H(XP.C(mSelectionBox.get_H(), Global.Consts.Shop.StatsSelectorWidthMult));
        mSelectionBox.set_E(z);
        mSelectionBox.set_C(XP.D(VQ.cte(19628)));

        mUpgradeBox = world.LabelPool.C();
        mUpgradeBox.set_L(mShopTextures[VQ.C(19632)]);
        mUpgradeBox.N();
        mUpgradeBox.set_E(z + VQ.C(19636));
        mUpgradeBox.set_C(XP.D(VQ.cte(19640)));

        //lvl info
        mUpgradeIconPicsFrames = new TB[VQ.C(19644), VQ.C(19648)];
        // The row arrays share one row count, and frames add a second dimension for level steps;
        // the loops below and in Refresh and UpdateLayout must stay within both bounds.
        mUpgradeIconPics = new TB[VQ.C(19652)];
        mUpgradeLvlText = new WB[VQ.C(19656)];
        for (int i = VQ.C(19660); i < VQ.C(19704); i += VQ.C(19700))
        {
            mUpgradeIconPics[i] = world.LabelPool.C();
            mUpgradeIconPics[i].set_L(mSmallUpgradeIconTextures[VQ.C(19664)]);
            mUpgradeIconPics[i].N();
            mUpgradeIconPics[i].set_E(z + VQ.C(19668));

            // Each row text starts empty and is filled by Refresh.
            mUpgradeLvlText[i] = world.Hud.C();
            mUpgradeLvlText[i].set_L(mCE.FontSmall);
            mUpgradeLvlText[i].set_E(z + VQ.C(19672));
            mUpgradeLvlText[i].set_G(XP.D(VQ.cte(19676)));
            mUpgradeLvlText[i].set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            mUpgradeLvlText[i].set_L(string.Empty);
            mUpgradeLvlText[i].Q();

            for (int j = VQ.C(19680); j < VQ.C(19696); j += VQ.C(19692))
            {
                mUpgradeIconPicsFrames[i, j] = world.LabelPool.C();
                mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(19684)]);
                mUpgradeIconPicsFrames[i, j].N();
                mUpgradeIconPicsFrames[i, j].set_E(z + VQ.C(19688));
            }
        }

        mUpgradeName = world.Hud.C();
        mUpgradeName.set_L(mCE.FontSmall);
        mUpgradeName.set_E(z + VQ.C(19708));
        mUpgradeName.set_G(XP.D(VQ.cte(19712)));
        mUpgradeName.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
        mUpgradeName.set_L(string.Empty);

        // Initial description anchor from the panel's get_H and a constant; UpdateLayout replaces
        // it through set_I on every call.
        ZP upgradeDescPos = new ZP(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.cte(19716))), XP.C(XP.D(VQ.C(19720)), Stage.FixNoStretch));
        mUpgradeDesc = new R(world, mCE.FontSmall, Global.Consts.UI.Helper.Scale.OrderDescFinal, z, (EHorizontalAlignment)VQ.C(19724));
        mUpgradeDesc.set_J(XP.D(VQ.cte(19728)));
        mUpgradeDesc.I(ZP.D(Vector2.zero), upgradeDescPos, UQ.C(12213));
        mUpgradeDesc.H(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
        mUpgradeDesc.K(XP.D(VQ.cte(19732)));

        mUpgradeIcon = world.LabelPool.C();
        mUpgradeIcon.set_L(mBigUpgradeIconTextures[VQ.C(19736)]);
        mUpgradeIcon.N();
        mUpgradeIcon.set_E(z + VQ.C(19740));
        mUpgradeIcon.set_G(XP.D(VQ.cte(19744)));

        mUpgradePic = world.LabelPool.C();
        mUpgradePic.set_L(mShopItemPictures[VQ.C(19748)]);
        mUpgradePic.N();
        mUpgradePic.set_E(z);

        // Position table, one entry per index, each built from two constants and then adjusted by
        // the loop below.
        mHigherResSize = new ZP[VQ.C(19752)];
        mHigherResSize[VQ.C(19756)] = new ZP(XP.D(VQ.C(19760)), XP.D(VQ.cte(19764)));
        mHigherResSize[VQ.C(19768)] = new ZP(XP.D(VQ.C(19772)), XP.D(VQ.cte(19776)));
        mHigherResSize[VQ.C(19780)] = new ZP(XP.D(VQ.C(19784)), XP.D(VQ.cte(19788)));
        mHigherResSize[VQ.C(19792)] = new ZP(XP.D(VQ.C(19796)), XP.D(VQ.cte(19800)));
        mHigherResSize[VQ.C(19804)] = new ZP(XP.D(VQ.C(19808)), XP.D(VQ.cte(19812)));
        mHigherResSize[VQ.C(19816)] = new ZP(XP.D(VQ.C(19820)), XP.D(VQ.cte(19824)));
        mHigherResSize[VQ.C(19828)] = new ZP(XP.D(VQ.C(19832)), XP.D(VQ.cte(19836)));
        mHigherResSize[VQ.C(19840)] = new ZP(XP.D(VQ.C(19844)), XP.D(VQ.cte(19848)));
        mHigherResSize[VQ.C(19852)] = new ZP(XP.D(VQ.C(19856)), XP.D(VQ.cte(19860)));
        mHigherResSize[VQ.C(19864)] = new ZP(XP.D(VQ.C(19868)), XP.D(VQ.cte(19872)));
        mHigherResSize[VQ.C(19876)] = new ZP(XP.D(VQ.C(19880)), XP.D(VQ.cte(19884)));
        mHigherResSize[VQ.C(19888)] = new ZP(XP.D(VQ.C(19892)), XP.D(VQ.C(19896)));
        mHigherResSize[VQ.C(19900)] = new ZP(XP.D(VQ.C(19904)), XP.D(VQ.cte(19908)));
        mHigherResSize[VQ.C(19912)] = new ZP(XP.D(VQ.C(19916)), XP.D(VQ.cte(19920)));
        mHigherResSize[VQ.C(19924)] = new ZP(XP.D(VQ.cte(19928)), XP.D(VQ.cte(19932)));
        mHigherResSize[VQ.C(19936)] = new ZP(XP.D(VQ.C(19940)), XP.D(VQ.cte(19944)));
        mHigherResSize[VQ.C(19948)] = new ZP(XP.D(VQ.C(19952)), XP.D(VQ.cte(19956)));
        mHigherResSize[VQ.C(19960)] = new ZP(XP.D(VQ.cte(19964)), XP.D(VQ.cte(19968)));
        mHigherResSize[VQ.C(19972)] = new ZP(XP.D(VQ.C(19976)), XP.D(VQ.cte(19980)));
        mHigherResSize[VQ.C(19984)] = new ZP(XP.D(VQ.C(19988)), XP.D(VQ.cte(19992)));
        mHigherResSize[VQ.C(19996)] = new ZP(XP.D(VQ.C(20000)), XP.D(VQ.C(20004)));
        mHigherResSize[VQ.C(20008)] = new ZP(XP.D(VQ.C(20012)), XP.D(VQ.C(20016)));
        mHigherResSize[VQ.C(20020)] = new ZP(XP.D(VQ.cte(20024)), XP.D(VQ.C(20028)));
        mHigherResSize[VQ.C(20032)] = new ZP(XP.D(VQ.cte(20036)), XP.D(VQ.C(20040)));
        mHigherResSize[VQ.C(20044)] = new ZP(XP.D(VQ.cte(20048)), XP.D(VQ.cte(20052)));
        mHigherResSize[VQ.C(20056)] = new ZP(XP.D(VQ.cte(20060)), XP.D(VQ.C(20064)));
        mHigherResSize[VQ.C(20068)] = new ZP(XP.D(VQ.cte(20072)), XP.D(VQ.cte(20076)));
        mHigherResSize[VQ.C(20080)] = new ZP(XP.D(VQ.cte(20084)), XP.D(VQ.cte(20088)));
        mHigherResSize[VQ.C(20092)] = new ZP(XP.D(VQ.cte(20096)), XP.D(VQ.cte(20100)));
        mHigherResSize[VQ.C(20104)] = new ZP(XP.D(VQ.cte(20108)), XP.D(VQ.C(20112)));
        mHigherResSize[VQ.C(20116)] = new ZP(XP.D(VQ.cte(20120)), XP.D(VQ.cte(20124)));
        mHigherResSize[VQ.C(20128)] = new ZP(XP.D(VQ.cte(20132)), XP.D(VQ.C(20136)));
        mHigherResSize[VQ.C(20140)] = new ZP(XP.D(VQ.cte(20144)), XP.D(VQ.C(20148)));
        mHigherResSize[VQ.C(20152)] = new ZP(XP.D(VQ.C(20156)), XP.D(VQ.cte(20160)));
        mHigherResSize[VQ.C(20164)] = new ZP(XP.D(VQ.C(20168)), XP.D(VQ.cte(20172)));
        mHigherResSize[VQ.C(20176)] = new ZP(XP.D(VQ.C(20180)), XP.D(VQ.cte(20184)));
        mHigherResSize[VQ.C(20188)] = new ZP(XP.D(VQ.C(20192)), XP.D(VQ.cte(20196)));
        mHigherResSize[VQ.C(20200)] = new ZP(XP.D(VQ.C(20204)), XP.D(VQ.cte(20208)));
        mHigherResSize[VQ.C(20212)] = new ZP(XP.D(VQ.C(20216)), XP.D(VQ.cte(20220)));
        mHigherResSize[VQ.C(20224)] = new ZP(XP.D(VQ.C(20228)), XP.D(VQ.C(20232)));
        mHigherResSize[VQ.C(20236)] = new ZP(XP.D(VQ.C(20240)), XP.D(VQ.C(20244)));
        mHigherResSize[VQ.C(20248)] = new ZP(XP.D(VQ.C(20252)), XP.D(VQ.C(20256)));
        mHigherResSize[VQ.C(20260)] = new ZP(XP.D(VQ.C(20264)), XP.D(VQ.cte(20268)));
        mHigherResSize[VQ.C(20272)] = new ZP(XP.D(VQ.C(20276)), XP.D(VQ.cte(20280)));
        mHigherResSize[VQ.C(20284)] = new ZP(XP.D(VQ.C(20288)), XP.D(VQ.C(20292)));
        mHigherResSize[VQ.C(20296)] = new ZP(XP.D(VQ.C(20300)), XP.D(VQ.cte(20304)));
        mHigherResSize[VQ.C(20308)] = new ZP(XP.D(VQ.C(20312)), XP.D(VQ.cte(20316)));
        mHigherResSize[VQ.C(20320)] = new ZP(XP.D(VQ.C(20324)), XP.D(VQ.cte(20328)));
        mHigherResSize[VQ.C(20332)] = new ZP(XP.D(VQ.C(20336)), XP.D(VQ.C(20340)));
        mHigherResSize[VQ.C(20344)] = new ZP(XP.D(VQ.C(20348)), XP.D(VQ.C(20352)));
        mHigherResSize[VQ.C(20356)] = new ZP(XP.D(VQ.cte(20360)), XP.D(VQ.C(20364)));
        mHigherResSize[VQ.C(20368)] = new ZP(XP.D(VQ.C(20372)), XP.D(VQ.C(20376)));
        mHigherResSize[VQ.C(20380)] = new ZP(XP.D(VQ.C(20384)), XP.D(VQ.cte(20388)));
        mHigherResSize[VQ.C(20392)] = new ZP(XP.D(VQ.C(20396)), XP.D(VQ.cte(20400)));
        mHigherResSize[VQ.C(20404)] = new ZP(XP.D(VQ.C(20408)), XP.D(VQ.cte(20412)));
        mHigherResSize[VQ.C(20416)] = new ZP(XP.D(VQ.cte(20420)), XP.D(VQ.C(20424)));
        mHigherResSize[VQ.C(20428)] = new ZP(XP.D(VQ.C(20432)), XP.D(VQ.C(20436)));
        mHigherResSize[VQ.C(20440)] = new ZP(XP.D(VQ.cte(20444)), XP.D(VQ.cte(20448)));
        mHigherResSize[VQ.C(20452)] = new ZP(XP.D(VQ.C(20456)), XP.D(VQ.cte(20460)));
        mHigherResSize[VQ.C(20464)] = new ZP(XP.D(VQ.cte(20468)), XP.D(VQ.C(20472)));

        // Each entry's x is passed with Stage.FixNoStretch, and its y is first combined with
        // Global.Consts.Shop.Panel.FinalPosY and then given the same conversion, so the table
        // follows the panel's final vertical position.
        for (int i = VQ.C(20476); i < mHigherResSize.Length; i += VQ.C(20480))
        {
            mHigherResSize[i].cmr = XP.C(mHigherResSize[i].cmr, Stage.FixNoStretch);
            mHigherResSize[i].cms = XP.C(XP.F(mHigherResSize[i].cms, Global.Consts.Shop.Panel.FinalPosY), Stage.FixNoStretch);
        }

        // Gold button: a first texture pair with the OrderGoldCurrency colour, then a second pair
        // with OrderGoldCurrencyDisabled through mGold.C; clicks go to OnGoldClicked. The diamond
        // button gets one texture pair and clicks go to OnDiamondsClicked.
        mGold = new CE(world, RelatedButtons, mShopTextures[VQ.C(20484)], mCurrencyTextures[VQ.C(20488)], mCE.FontMain, Global.Consts.UI.FontColour.OrderGoldCurrency, XP.D(VQ.cte(20492)), z);
        mGold.C(mShopTextures[VQ.C(20496)], mCurrencyTextures[VQ.C(20500)], Global.Consts.UI.FontColour.OrderGoldCurrencyDisabled);
        mGold.ControlInfo.add_C(new EventHandler(OnGoldClicked));

        mDiamonds = new CE(world, RelatedButtons, mShopTextures[VQ.C(20504)], mCurrencyTextures[VQ.C(20508)], mCE.FontMain, Global.Consts.UI.FontColour.OrderDiamondsCurrency, XP.D(VQ.cte(20512)), z);
        mDiamonds.ControlInfo.add_C(new EventHandler(OnDiamondsClicked));

        // The stars requirement text starts with a UQ string; ShowStarsRequired overwrites it with
        // the needed count.
        mStarsRequiredIcon = world.LabelPool.C();
        mStarsRequiredIcon.set_L(mShopTextures[VQ.C(20516)]);
        mStarsRequiredIcon.N();
        mStarsRequiredIcon.set_E(z + VQ.C(20520));

        mStarsRequiredText = world.Hud.C();
        mStarsRequiredText.set_L(mCE.FontSmall);
        mStarsRequiredText.set_E(z + VQ.C(20524));
        mStarsRequiredText.set_G(XP.D(VQ.cte(20528)));
        mStarsRequiredText.set_F(Global.Consts.UI.FontColour.OrderStarsRequired);
        mStarsRequiredText.set_L(UQ.C(13217));
        mStarsRequiredText.Q();

        //backgrounds
        TB orderContainerBackground = world.LabelPool.C();
        // The order and chaos containers are placed from the panel's position and get_H and handed
        // to ahq.C together with SpritePanelBackground.
        orderContainerBackground.set_L(mShopTextures[VQ.C(20532)]);
        orderContainerBackground.N();
        orderContainerBackground.set_E(z + VQ.C(20536));
        orderContainerBackground.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.C(20540))), XP.D(VQ.C(20544)))));
        ahq.C(orderContainerBackground, SpritePanelBackground);

        TB chaosContainerBackground = world.LabelPool.C();
        chaosContainerBackground.set_L(mShopTextures[VQ.C(20548)]);
        chaosContainerBackground.N();
        chaosContainerBackground.set_E(z + VQ.C(20552));
        chaosContainerBackground.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20556))), XP.D(VQ.C(20560)))));
        ahq.C(chaosContainerBackground, SpritePanelBackground);

        // Input gets this shop and a side-specific value from UJ.F(SharedState.Side); navigation
        // gets the whole shop texture array.
        ShopInput = new JK(this, stage.Game, stage.Game.Stylus, UJ.F(SharedState.Side));
        ShopNavigation = new YG(stage.Game.World, mShopTextures, z + VQ.C(20564));

        // Banner parts start with empty text; UpdateSpecialOffer fills and measures them each
        // frame while an offer exists.
        SpecialOfferBackground = World.LabelPool.C();
        SpecialOfferBackground.set_L(mSPE.m_texSpecialOfferTimerBox);
        SpecialOfferBackground.M();
        SpecialOfferBackground.set_I(XP.C(SpecialOfferBackground.get_I(), XP.D(VQ.cte(20568))));
        SpecialOfferBackground.set_H(XP.E(SpecialOfferBackground.get_H(), XP.C(XP.D(VQ.C(20572)), Stage.FixX)));
        SpecialOfferBackground.set_E(z + VQ.C(20576));

        SpecialOfferTime = World.LabelPool.C();
        SpecialOfferTime.set_L(mCE.m_texCurrency[VQ.C(20580)]);
        SpecialOfferTime.M();
        SpecialOfferTime.set_H(XP.E(SpecialOfferTime.get_H(), XP.C(XP.D(VQ.C(20584)), Stage.FixX)));
        SpecialOfferTime.set_E(z + VQ.C(20588));
        SpecialOfferTime.set_G(XP.D(VQ.cte(20592)));

        SpecialOfferMainText = World.Hud.C();
        SpecialOfferMainText.set_L(mCE.FontMain);
        // Title colour is chosen by side: the chaos colour when Side differs from the constant,
        // the order colour otherwise. SpecialOfferTimeText repeats the same test.
        SpecialOfferMainText.set_F((int)stage.Game.SharedState.Side != VQ.C(20596) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
        SpecialOfferMainText.set_L(string.Empty);
        SpecialOfferMainText.P();
        SpecialOfferMainText.set_E(z + VQ.C(20600));
        SpecialOfferMainText.set_G(XP.D(VQ.cte(20604)));

        SpecialOfferTimeText = World.Hud.C();
        SpecialOfferTimeText.set_L(mCE.FontMain);
        SpecialOfferTimeText.set_F((int)stage.Game.SharedState.Side != VQ.C(20608) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
        SpecialOfferTimeText.set_L(string.Empty);
        SpecialOfferTimeText.P();
        SpecialOfferTimeText.set_E(z + VQ.C(20612));
        SpecialOfferTimeText.set_G(XP.D(VQ.cte(20616)));

        // The time driver is bound to SpecialOfferTimeText; UpdateSpecialOffer passes it the
        // remaining TimeSpan and the frame time.
        SpecialOfferTimeUpdater = new YB(SpecialOfferTimeText, YB.XB.ie);

        // Old-price elements for gold and then for diamonds, each as a text, a currency icon and a
        // base from m_texPurchasePanelPics. Refresh fills the texts and UpdateLayout sizes the
        // bases.
        mGoldOldPriceText = World.Hud.C();
        mGoldOldPriceText.set_L(mCE.FontSmall);
        mGoldOldPriceText.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
        mGoldOldPriceText.set_L(string.Empty);
        mGoldOldPriceText.P();
        mGoldOldPriceText.set_E(z + VQ.C(20620));
        mGoldOldPriceText.set_G(XP.D(VQ.cte(20624)));

        mGoldOldPriceIcon = World.LabelPool.C();
        mGoldOldPriceIcon.set_L(mCE.m_texCurrency[VQ.C(20628)]);
        mGoldOldPriceIcon.M();
        mGoldOldPriceIcon.set_E(z + VQ.C(20632));
        mGoldOldPriceIcon.set_G(XP.D(VQ.cte(20636)));

        mGoldOldPriceBase = World.LabelPool.C();
        mGoldOldPriceBase.set_L(mSPE.m_texPurchasePanelPics[VQ.C(20640)]);
        mGoldOldPriceBase.M();
        mGoldOldPriceBase.set_E(z + VQ.C(20644));

        mDiamondsOldPriceText = World.Hud.C();
        mDiamondsOldPriceText.set_L(mCE.FontSmall);
        mDiamondsOldPriceText.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
        mDiamondsOldPriceText.set_L(string.Empty);
        mDiamondsOldPriceText.P();
        mDiamondsOldPriceText.set_E(z + VQ.C(20648));
        mDiamondsOldPriceText.set_G(XP.D(VQ.cte(20652)));

        mDiamondsOldPriceIcon = World.LabelPool.C();
        mDiamondsOldPriceIcon.set_L(mCE.m_texCurrency[VQ.C(20656)]);
        mDiamondsOldPriceIcon.M();
        mDiamondsOldPriceIcon.set_E(z + VQ.C(20660));
        mDiamondsOldPriceIcon.set_G(XP.D(VQ.cte(20664)));

        mDiamondsOldPriceBase = World.LabelPool.C();
        mDiamondsOldPriceBase.set_L(mSPE.m_texPurchasePanelPics[VQ.C(20668)]);
        mDiamondsOldPriceBase.M();
        mDiamondsOldPriceBase.set_E(z + VQ.C(20672));
    }

    /// <summary>
    /// x comes from Stage.ScreenWidth and a constant, y from a constant passed with Stage.FixY.
    /// Nothing depends on panel state, so it can be called at any time.
    /// </summary>
    public ZP GetVisiblePanelPos()
    {
        return new ZP(XP.D(Stage.ScreenWidth / VQ.C(20676)), XP.C(XP.D(VQ.C(20680)), Stage.FixY));
    }

    /// <summary>
    /// Refresh runs on every call. While Visible, new empty success lists replace any earlier ones;
    /// otherwise the collected lists go to PostSuccesses.
    /// </summary>
    protected override void E()
    {
        Refresh();
        if (Visible)
        {
            mMarketSuccess = new List<EMarketplaceItem>();
            mLevelSuccess = new List<IH>();
        }
        else
        {
            PostSuccesses();
        }
    }

    /// <summary>
    /// Among the selectors that accept the position through YP.C, keeps the one whose y offset,
    /// taken through CQ.I, XP.G prefers over the best so far, starting from XP.cmm. If none accepts
    /// the point, the starting index from the constant is returned.
    /// </summary>
    public int GetStatIndexAt(ZP position)
    {
        int bestindex = VQ.C(20696);
        XP bestDiff = XP.cmm;
        for (int i = VQ.C(20700); i < mStatsSelectors.Length; i += VQ.C(20704))
        {
            XP diff = CQ.I(XP.F(mStatsSelectors[i].Center.cms, position.cms));
            if (mStatsSelectors[i].C(position) && XP.G(diff, bestDiff))
            {
                bestindex = i;
                bestDiff = diff;
            }
        }
        return bestindex;
    }

    /// <summary>
    /// Acts only when a stat is selected. One of three cases sets the cost, which is then compared
    /// with the balance. Success buys the item or raises the stat; failure raises OutOfGoldEvent
    /// and disables both buttons.
    /// </summary>
    private void OnGoldClicked(object sender, EventArgs e)
    {
        if (mSelectedItemStat != null)
        {
            if (mNeutralisedAvailable)
            {
                // Buying the item uses the base gold price bdi, replaced by the offer's C result
                // when an offer exists. Example: bdi 500 and an offer returning 400 gives
                // mActionCost 400.
                mActionCost = mUpgradeDataForSelected.bdi;
                mActionCost = mShopOffer == null ? mActionCost : mShopOffer.C(mActionCost);
            }
            else if (mSelectedItemStat.Level < VQ.C(20708))
            {
                // Below the top level, the price comes from the table for the stat's type and
                // current level, with the same offer step.
                mActionCost = mUpgradeDataForSelected.C(mSelectedItemStat.Type, mSelectedItemStat.Level);
                mActionCost = mShopOffer == null ? mActionCost : mShopOffer.C(mActionCost);
            }
            else
            {
                mGold.set_C(VQ.C(20712) != 0);
            }

            // The cost is compared with PlayerGold.dfr(); a balance equal to the cost is enough.
            if (SharedState.PlayerGold.dfr() >= mActionCost)
            {
                if (mNeutralisedAvailable)
                {
                    // Purchase order: mark the item available, switch state with SetOwnedState
                    // (which refreshes), record it, play the sound, spend, then report with the
                    // negated cost.
                    SelectedItemData.Available = VQ.C(20716) != 0;
                    SetOwnedState();
                    mMarketSuccess.Add(mSelectedMarketItem);
                    mLevel.SoundPlayer.PlayOneShot(mSndBuy);
                    SpendGold(mActionCost);
                    mLevel.MainServerCommunications.C(UQ.C(13222), UQ.C(7985), mSelectedMarketItem.ToString(), UQ.C(3719), -mActionCost, UQ.C(7922));
                }
                else if (mSelectedItemStat.Level < VQ.C(20720))
                {
                    // The level is raised before the IH record and the report are made, so the
                    // report string carries the new level.
                    mSelectedItemStat.Level += VQ.C(20724);
                    mLevelSuccess.Add(new IH(mSelectedMarketItem, mSelectedItemStat, mActionCost, VQ.C(20728) != 0, SelectedItemData));
                    mLevel.SoundPlayer.PlayOneShot(mSndUpgrade);
                    SpendGold(mActionCost);
                    mLevel.MainServerCommunications.C(UQ.C(13222), UQ.C(13231), mSelectedMarketItem.ToString(), mSelectedItemStat.Type + UQ.C(13246) + mSelectedItemStat.Level, -mActionCost, UQ.C(7922));
                }

                // Refresh rebuilds prices and frames from the new balance and level.
                Refresh();
            }
            else
            {
                // Refused path: invalid sound, OutOfGoldEvent, then both buttons go through
                // DisableCurrencyButtons.
                mLevel.SoundPlayer.PlayOneShot(mSndInvalid);
                OutOfGoldEvent.Invoke(this, null);
                DisableCurrencyButtons();
            }
        }
        // Runs on every click, whether it was paid, refused or ignored.
        RelatedButtons.C();
    }

    /// <summary>
    /// Mirrors the gold handler with bdj, the D prices and the offer's D result. It reads
    /// mSelectedItemStat.Level without a null check, so either mNeutralisedAvailable or a selected
    /// stat is needed. Success also calls EnableCurrencyButtons and RelatedButtons.C(); a refusal
    /// only plays the sound and raises OutOfDiamondsEvent.
    /// </summary>
    private void OnDiamondsClicked(object sender, EventArgs e)
    {
        if (mNeutralisedAvailable)
        {
            mActionCost = mUpgradeDataForSelected.bdj;
            mActionCost = mShopOffer == null ? mActionCost : mShopOffer.D(mActionCost);
        }
        else if (mSelectedItemStat.Level < VQ.C(20732))
        {
            mActionCost = mUpgradeDataForSelected.D(mSelectedItemStat.Type, mSelectedItemStat.Level);
            mActionCost = mShopOffer == null ? mActionCost : mShopOffer.D(mActionCost);
        }
        else
        {
            mDiamonds.set_C(VQ.C(20736) != 0);
        }

        if (SharedState.PlayerDiamonds.dfr() >= mActionCost)
        {
            if (mNeutralisedAvailable)
            {
                SelectedItemData.Available = VQ.C(20740) != 0;
                SetOwnedState();
                mMarketSuccess.Add(mSelectedMarketItem);
                mLevel.SoundPlayer.PlayOneShot(mSndBuy);
                SpendDiamonds(mActionCost);
                mLevel.MainServerCommunications.C(UQ.C(13222), UQ.C(7985), mSelectedMarketItem.ToString(), UQ.C(3719), -mActionCost, UQ.C(7931));
            }
            else if (mSelectedItemStat.Level < VQ.C(20744))
            {
                mSelectedItemStat.Level += VQ.C(20748);
                mLevelSuccess.Add(new IH(mSelectedMarketItem, mSelectedItemStat, mActionCost, VQ.C(20752) != 0, SelectedItemData));
                mLevel.SoundPlayer.PlayOneShot(mSndUpgrade);
                SpendDiamonds(mActionCost);
                mLevel.MainServerCommunications.C(UQ.C(13222), UQ.C(13231), mSelectedMarketItem.ToString(), mSelectedItemStat.Type + UQ.C(13246) + mSelectedItemStat.Level, -mActionCost, UQ.C(7931));
            }

            Refresh();
            EnableCurrencyButtons();
            RelatedButtons.C();
        }
        else
        {
            mLevel.SoundPlayer.PlayOneShot(mSndInvalid);
            OutOfDiamondsEvent.Invoke(this, null);
        }
    }

    /// <summary>
    /// Row position from the panel's position, its get_I and the row index i. UpdateLayout places
    /// each row's text, icon and frames with it, and UpdateStatsSelectorPositions centres the hit
    /// areas on it, so changing it moves both together.
    /// </summary>
    private ZP GetStatRowPosition(int i)
    {
        XP fOffset = XP.D(SpritePanelBackground.get_I(), XP.D(VQ.cte(20756)));
        XP whatYouWant = XP.F(XP.C(fOffset, XP.D(i + VQ.cte(20760))), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20764))));
        ZP newPos = ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(VQ.C(20768)), whatYouWant));
        return newPos;
    }

    /// <summary>
    /// Two layouts: one for an available item with a stat selected, one for every other case.
    /// Afterwards the stars requirement, item picture, old-price groups, stat rows and navigation
    /// are placed the same way in both.
    /// </summary>
    private void UpdateLayout()
    {
        if (SelectedItemData.Available && SelectedStatNum != VQ.C(20772))
        {
            mUpgradeName.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20776))), XP.C(XP.D(VQ.C(20780)), Stage.FixNoStretch)), XP.F(XP.C(XP.D(VQ.C(20784)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20788)))))));
            mUpgradeIcon.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20792))), XP.C(XP.D(VQ.C(20796)), Stage.FixNoStretch)), XP.F(XP.E(XP.C(XP.D(VQ.C(20800)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20804)))), XP.D(XP.C(mUpgradeIcon.get_I(), mUpgradeIcon.get_G()), XP.D(VQ.C(20808)))))));
            mGold.set_C(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20812))), XP.C(XP.D(VQ.C(20816)), Stage.FixNoStretch)), XP.E(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20820))), XP.C(XP.D(VQ.C(20824)), Stage.FixNoStretch)))));
            mDiamonds.set_C(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.F(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20828))), XP.C(XP.D(VQ.C(20832)), Stage.FixNoStretch)), XP.E(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20836))), XP.C(XP.D(VQ.C(20840)), Stage.FixNoStretch)))));
            mUpgradeDesc.set_I(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20844))), XP.C(XP.D(VQ.C(20848)), Stage.FixNoStretch)), XP.C(XP.D(VQ.C(20852)), Stage.FixNoStretch))));
        }
        else
        {
            // sup is a vertical position built from the panel's position and get_I and from
            // mUpgradePic's position and get_I, so the name follows the picture when no stat is
            // shown.
            XP sup = XP.E(XP.C(XP.D(VQ.C(20856)), Stage.FixY), XP.D(XP.F(XP.E(XP.F(SpritePanelBackground.get_D().cms, XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20860)))), mUpgradePic.get_D().cms), XP.D(mUpgradePic.get_I(), XP.D(VQ.C(20864)))), XP.D(VQ.C(20868))));

            mUpgradeName.set_D(new ZP(XP.E(XP.F(SpritePanelBackground.get_D().cmr, XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20872)))), XP.C(XP.D(VQ.C(20876)), Stage.FixNoStretch)), sup));
            mGold.set_C(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.C(20880))), XP.C(XP.D(VQ.C(20884)), Stage.FixNoStretch)), XP.E(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20888))), XP.C(XP.D(VQ.C(20892)), Stage.FixNoStretch)))));
            mDiamonds.set_C(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.F(XP.D(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.C(20896))), XP.C(XP.D(VQ.C(20900)), Stage.FixNoStretch)), XP.E(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20904))), XP.C(XP.D(VQ.C(20908)), Stage.FixNoStretch)))));
            mUpgradeDesc.set_I(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(20912))), XP.C(XP.D(VQ.C(20916)), Stage.FixNoStretch)), XP.C(XP.D(VQ.C(20920)), Stage.FixNoStretch))));
            mUpgradeBox.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.E(XP.D(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.C(20924))), XP.C(XP.D(VQ.C(20928)), Stage.FixNoStretch)), XP.F(XP.F(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(20932))), XP.D(XP.C(mUpgradeBox.get_I(), mUpgradeBox.get_G()), XP.D(VQ.C(20936)))), XP.C(XP.D(VQ.C(20940)), Stage.FixNoStretch)))));
        }

        // The stars text and icon are placed relative to the gold button's position, with a
        // side-dependent offset for the text; both branches above set mGold's position first.
        mStarsRequiredText.set_D(ZP.L(mGold.get_C(), (int)SharedState.Side != VQ.C(20944) ? new ZP(XP.C(XP.D(VQ.C(20956)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(20960)), Stage.FixNoStretch)) : new ZP(XP.C(XP.D(VQ.C(20948)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(20952)), Stage.FixNoStretch))));
        mStarsRequiredIcon.set_D(ZP.L(mGold.get_C(), new ZP(XP.C(XP.D(VQ.C(20964)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(20968)), Stage.FixNoStretch))));
        mUpgradePic.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.C(20972))), XP.D(VQ.C(20976)))));

        // Each old-price group is laid out from the values named as widths: the icon relative to
        // the currency button, the text relative to the icon, and the base relative to the icon,
        // with its get_H set from icon, text and margin.
        XP goldIconWidth = XP.C(mGoldOldPriceIcon.get_H(), mGoldOldPriceIcon.get_G());
        XP goldTextWidth = XP.C(mGoldOldPriceText.get_H(), mGoldOldPriceText.get_G());

        XP iconMarginBaseX = XP.C(XP.D(VQ.C(20980)), Stage.FixNoStretch);
        XP localPadding1 = XP.D(XP.D(XP.E(iconMarginBaseX, goldTextWidth)), XP.D(VQ.C(20984)));

        mGoldOldPriceIcon.set_D(ZP.L(mGold.get_C(), new ZP(localPadding1, XP.C(XP.D(VQ.C(20988)), Stage.FixNoStretch))));
        mGoldOldPriceText.set_D(ZP.L(mGoldOldPriceIcon.get_D(), new ZP(XP.E(XP.E(XP.D(goldIconWidth, XP.D(VQ.C(20992))), iconMarginBaseX), XP.D(goldTextWidth, XP.D(VQ.C(20996)))), XP.C(XP.D(VQ.C(21000)), Stage.FixNoStretch))));
        mGoldOldPriceBase.set_H(XP.E(XP.E(goldIconWidth, goldTextWidth), iconMarginBaseX));
        mGoldOldPriceBase.set_D(ZP.L(mGoldOldPriceIcon.get_D(), new ZP(XP.E(XP.D(XP.D(goldIconWidth), XP.D(VQ.C(21004))), XP.D(mGoldOldPriceBase.get_H(), XP.D(VQ.C(21008)))), XP.D(VQ.C(21012)))));

        XP diamondIconWidth = XP.C(mDiamondsOldPriceIcon.get_H(), mDiamondsOldPriceIcon.get_G());
        XP diamondTextWidth = XP.C(mDiamondsOldPriceText.get_H(), mDiamondsOldPriceText.get_G());

        XP diaLocalPadding = XP.D(XP.D(XP.E(iconMarginBaseX, diamondTextWidth)), XP.D(VQ.C(21016)));

        mDiamondsOldPriceIcon.set_D(ZP.L(mDiamonds.get_C(), new ZP(diaLocalPadding, XP.C(XP.D(VQ.C(21020)), Stage.FixNoStretch))));
        mDiamondsOldPriceText.set_D(ZP.L(mDiamondsOldPriceIcon.get_D(), new ZP(XP.E(XP.E(XP.D(diamondIconWidth, XP.D(VQ.C(21024))), iconMarginBaseX), XP.D(diamondTextWidth, XP.D(VQ.C(21028)))), XP.C(XP.D(VQ.C(21032)), Stage.FixNoStretch))));
        mDiamondsOldPriceBase.set_H(XP.E(XP.E(diamondIconWidth, diamondTextWidth), iconMarginBaseX));
        mDiamondsOldPriceBase.set_D(ZP.L(mDiamondsOldPriceIcon.get_D(), new ZP(XP.E(XP.D(XP.D(diamondIconWidth), XP.D(VQ.C(21036))), XP.D(mDiamondsOldPriceBase.get_H(), XP.D(VQ.C(21040)))), XP.D(VQ.C(21044)))));

        // Frame spacing uses the first frame's get_H and get_G for every frame, so all frames are
        // expected to share one size.
        XP frameWidth = XP.C(mUpgradeIconPicsFrames[VQ.C(21048), VQ.C(21052)].get_H(), mUpgradeIconPicsFrames[VQ.C(21056), VQ.C(21060)].get_G());
        for (int i = VQ.C(21064); i < VQ.C(21124); i += VQ.C(21120))
        {
            XP iconPosGlobal = XP.C(mUpgradeIconPics[i].get_H(), mUpgradeIconPics[i].get_G());
            XP anotherWidth = XP.C(XP.D(VQ.cte(21068)), Stage.FixNoStretch);
            XP valueToAdd = XP.C(XP.D(VQ.C(21072)), Stage.FixNoStretch);
            XP textWidth = XP.C(mUpgradeLvlText[i].get_H(), mUpgradeLvlText[i].get_G());

            XP mainWidth = XP.E(XP.E(XP.E(iconPosGlobal, valueToAdd), XP.C(frameWidth, XP.D(VQ.C(21076)))), XP.C(anotherWidth, XP.D(VQ.C(21080))));
            // The same row position the hit areas use, so text, icon and frames line up with what
            // GetStatIndexAt tests.
            ZP finalNewPos = GetStatRowPosition(i);
            mUpgradeLvlText[i].set_D(ZP.L(finalNewPos, new ZP(XP.E(XP.E(XP.D(XP.F(textWidth, mainWidth), XP.D(VQ.C(21084))), iconPosGlobal), valueToAdd), XP.C(XP.D(VQ.C(21088)), Stage.FixNoStretch))));
            mUpgradeIconPics[i].set_D(ZP.L(finalNewPos, new ZP(XP.D(XP.F(iconPosGlobal, mainWidth), XP.D(VQ.C(21092))), XP.C(XP.D(VQ.C(21096)), Stage.FixNoStretch))));

            for (int j = VQ.C(21100); j < VQ.C(21116); j += VQ.C(21112))
            {
                // Frame j is offset by a term built from j, frameWidth and anotherWidth, so each
                // level step gets its own slot next to the row icon.
                mUpgradeIconPicsFrames[i, j].set_D(ZP.L(finalNewPos, new ZP(XP.E(XP.E(XP.E(XP.D(XP.F(frameWidth, mainWidth), XP.D(VQ.C(21104))), iconPosGlobal), valueToAdd), XP.C(XP.D(j), XP.E(frameWidth, anotherWidth))), XP.C(XP.D(VQ.C(21108)), Stage.FixNoStretch))));
            }
        }

        if (ShopNavigation != null)
        {
            // Skipped after AttachToParent, which sets ShopNavigation to null.
            ShopNavigation.set_C(new ZP(XP.D(Stage.ScreenWidth / VQ.C(21128)), XP.E(get_F().cms, XP.C(XP.D(VQ.C(21132)), Stage.FixY))));
        }
    }

    /// <summary>
    /// Compares the value with CQ.E(value) and tests the difference through XP.G against a
    /// constant; FormatStatValue uses the result to choose a format.
    /// </summary>
    private bool IsInteger(XP value)
    {
        return XP.G(CQ.I(XP.F(value, XP.D(CQ.E(value)))), XP.D(VQ.cte(21136)));
    }

    /// <summary>
    /// Builds the stat value at a level from a base value, a growth term that uses the level
    /// through CQ.E, and a step term combined with the level. The second UQ format is used only
    /// when value, growth and step all pass IsInteger; if any one fails, the first format stays,
    /// even for a whole result.
    /// </summary>
    private string FormatStatValue(XP baseValue, XP growth, XP step, int level)
    {
        XP grown = CQ.E(growth, XP.D(level));
        XP stepped = XP.C(step, XP.D(level));
        XP value = XP.E(XP.C(baseValue, grown), stepped);

        string text = value.C(UQ.C(12222));
        if (IsInteger(value) && IsInteger(growth) && IsInteger(step))
        {
            text = value.C(UQ.C(13265));
        }

        return text;
    }

    /// <summary>
    /// Reads the three per-stat arrays bdf, bdg and bdh at the row index, so each needs an entry
    /// for every row.
    /// </summary>
    private string GetStatValueText(int i, int level)
    {
        XP baseValue = mUpgradeDataForSelected.bdf[i];
        XP growth = mUpgradeDataForSelected.bdg[i];
        XP step = mUpgradeDataForSelected.bdh[i];

        string text = FormatStatValue(baseValue, growth, step, level);
        return text;
    }

    /// <summary>
    /// With no stat in play (item not available, or the no-stat constant selected) returns the
    /// general description bcx. Otherwise it takes the template at SelectedStatNum from bda, or
    /// from F when the level equals the top-level constant. One placeholder gets the current value
    /// and, when the stat is not maxed, another gets the value at the next level.
    /// </summary>
    private string GetDescription()
    {
        if (!SelectedItemData.Available || SelectedStatNum == VQ.C(21140))
        {
            return mUpgradeDataForSelected.bcx;
        }

        int level = mSelectedItemStat.Level;
        bool maxed = level == VQ.C(21144);
        string description = !maxed ? mUpgradeDataForSelected.bda[SelectedStatNum] : mUpgradeDataForSelected.F[SelectedStatNum];
        string current = GetStatValueText(SelectedStatNum, level);
        description = description.Replace(UQ.C(6630), current);
        if (!maxed)
        {
            int nextLevel = level + VQ.C(21148);
            string next = GetStatValueText(SelectedStatNum, nextLevel);
            description = description.Replace(UQ.C(13268), next);
        }
        return description;
    }

    /// <summary>
    /// The first block runs while mFirstRun is false: it sets the description, calls T() on the
    /// panel, sets the selection box, assigns mFirstRun from a constant and refreshes. UpdateLayout
    /// runs on every call.
    /// </summary>
    private void UpdateView()
    {
        if (!mFirstRun)
        {
            mUpgradeDesc.H(GetDescription());
            mUpgradeDesc.K(XP.D(VQ.cte(21152)));
            SpritePanelBackground.T();
            mSelectionBox.set_C(XP.D(VQ.cte(21156)));
            mFirstRun = VQ.C(21160) != 0;
            Refresh();
        }

        UpdateLayout();
    }

    /// <summary>
    /// Hands the amount to PlayerGold.F and then to SharedState.PB with a flag constant;
    /// SpendDiamonds does the same with PlayerDiamonds and its own flag constant.
    /// </summary>
    private void SpendGold(int amount)
    {
        SharedState.PlayerGold.F(amount);
        SharedState.PB(amount, VQ.C(21164) != 0);
    }

    private void SpendDiamonds(int amount)
    {
        SharedState.PlayerDiamonds.F(amount);
        SharedState.PB(amount, VQ.C(21168) != 0);
    }

    /// <summary>
    /// Also resets SelectedStatNum to a fixed constant and refreshes, so after a purchase the view
    /// starts from that stat index.
    /// </summary>
    private void SetOwnedState()
    {
        mNeutralisedAvailable = VQ.C(21172) != 0;
        SelectedStatNum = VQ.C(21176);
        Refresh();
    }

    private void SetLockedState()
    {
        mNeutralisedAvailable = VQ.C(21180) != 0;
    }

    private void DisableCurrencyButtons()
    {
        mGold.set_C(VQ.C(21184) != 0);
        mDiamonds.set_C(VQ.C(21188) != 0);
    }

    private void EnableCurrencyButtons()
    {
        mDiamonds.set_C(VQ.C(21192) != 0);
        mGold.set_C(VQ.C(21196) != 0);
    }

    /// <summary>
    /// Rebuilds everything that depends on the item, the stat, the balances and the offer: row
    /// texts, icons and frames, mSelectedItemStat, prices with old prices under an offer, the name,
    /// icon and description, and, on an item change, the offer banner. It ends with UpdateLayout
    /// and needs mUpgradeDataForSelected and SelectedItemData to be set.
    /// </summary>
    public void Refresh()
    {
        // All six old-price elements are given a starting value first; the branches below may set
        // them again, and an old price stays shown only where the current branch sets it.
        mGoldOldPriceBase.set_C(XP.D(VQ.C(21200)));
        mGoldOldPriceIcon.set_C(XP.D(VQ.C(21204)));
        mGoldOldPriceText.set_C(XP.D(VQ.C(21208)));
        mDiamondsOldPriceBase.set_C(XP.D(VQ.C(21212)));
        mDiamondsOldPriceIcon.set_C(XP.D(VQ.C(21216)));
        mDiamondsOldPriceText.set_C(XP.D(VQ.C(21220)));

        XP highestX = XP.C(XP.D(VQ.C(21224)), Stage.FixNoStretch);
        for (int i = VQ.C(21228); i < VQ.C(21324); i += VQ.C(21320))
        {
            // Each row's level comes from SelectedItemData.E(i); the text joins the stat name from
            // bcy with its current value.
            int curLevel = SelectedItemData.E(i).Level;
            mUpgradeLvlText[i].set_L(mUpgradeDataForSelected.bcy[i] + UQ.C(8297) + GetStatValueText(i, curLevel));
            mUpgradeIconPics[i].set_L(mSmallUpgradeIconTextures[(int)mUpgradeDataForSelected.bdb[i]]);
            mUpgradeIconPics[i].N();

            // Working copies of stars, gold and diamonds are read once per row, so the frame check
            // below can spend them level by level.
            if (SelectedItemData.Available)
            {
                int playerStars = SharedState.PlayerStars.dfr();
                int playerGold = SharedState.PlayerGold.dfr();
                int playerDiamonds = SharedState.PlayerDiamonds.dfr();
                for (int j = VQ.C(21232); j < VQ.C(21256); j += VQ.C(21252))
                {
                    // Levels below the current one get the reached texture; the rest are judged on
                    // what would remain after paying for the earlier unreached levels. Example:
                    // 250 gold with enough stars and next costs of 100 and 200: the first frame
                    // gets the gold texture, leaving 150; the second fails the gold test and is
                    // tested against diamonds.
                    if (j < curLevel)
                    {
                        mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(21236)]);
                    }
                    else
                    {
                        EStatType currentStatType = mUpgradeDataForSelected.bdb[i];
                        int starLvl = SelectedItemData.Upgrades.E(currentStatType, j);
                        int gold = SelectedItemData.Upgrades.C(currentStatType, j);
                        int diamonds = SelectedItemData.Upgrades.D(currentStatType, j);
                        // Frame colouring also applies the offer, using the one held from an
                        // earlier Refresh.
                        if (mShopOffer != null)
                        {
                            gold = mShopOffer.C(gold);
                            diamonds = mShopOffer.D(diamonds);
                        }

                        // Stars are tested only in the gold branch; the diamond branch tests
                        // diamonds alone.
                        if (playerStars >= starLvl && playerGold >= gold)
                        {
                            playerGold -= gold;
                            mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(21240)]);
                        }
                        else if (playerDiamonds >= diamonds)
                        {
                            playerDiamonds -= diamonds;
                            mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(21244)]);
                        }
                        else
                        {
                            mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(21248)]);
                        }
                    }
                }
                mUpgradeLvlText[i].set_C(XP.D(VQ.cte(21260)));
                mUpgradeIconPics[i].set_C(XP.D(VQ.cte(21264)));
                for (int j = VQ.C(21268); j < VQ.C(21280); j += VQ.C(21276))
                {
                    mUpgradeIconPicsFrames[i, j].set_C(XP.D(VQ.cte(21272)));
                }

                // The selection box is set here only while the panel is Visible.
                if (Visible)
                {
                    mSelectionBox.set_C(XP.D(VQ.cte(21284)));
                }
            }
            else
            {
                // For an item not yet available, every frame gets one texture, and the row text,
                // icon and frames all get FadeAlpha.
                for (int j = VQ.C(21288); j < VQ.C(21300); j += VQ.C(21296))
                {
                    mUpgradeIconPicsFrames[i, j].set_L(mShopTextures[VQ.C(21292)]);
                }

                mUpgradeLvlText[i].set_C(Global.Consts.Shop.FadeAlpha);
                mUpgradeIconPics[i].set_C(Global.Consts.Shop.FadeAlpha);
                for (int j = VQ.C(21304); j < VQ.C(21312); j += VQ.C(21308))
                {
                    mUpgradeIconPicsFrames[i, j].set_C(Global.Consts.Shop.FadeAlpha);
                }

                mSelectionBox.set_C(XP.D(VQ.C(21316)));
            }
            mUpgradeLvlText[i].Q();

            // highestX gathers the row texts' get_H values through CQ.C for the check after the
            // loop.
            highestX = CQ.C(highestX, mUpgradeLvlText[i].get_H());
        }

        XP defaultStatWidth = XP.C(XP.D(VQ.C(21328)), Stage.FixNoStretch);
        // When XP.H holds, every row's get_H is combined with the same highestXDiff, so the rows
        // still match each other.
        if (XP.H(highestX, defaultStatWidth))
        {
            XP highestXDiff = XP.D(defaultStatWidth, highestX);
            for (int i = VQ.C(21332); i < VQ.C(21340); i += VQ.C(21336))
            {
                mUpgradeLvlText[i].set_H(XP.C(mUpgradeLvlText[i].get_H(), highestXDiff));
            }
        }

        // Resolved after the rows, so the branches below and both click handlers see the stat for
        // the current SelectedStatNum.
        mSelectedItemStat = SelectedStatNum == VQ.C(21344) ? null : SelectedItemData.E(SelectedStatNum);

        // Item not yet available: the prices shown are the item's own bdi and bdj, and the stars
        // needed come from bdk.
        if (!SelectedItemData.Available)
        {
            mUpgradeIcon.set_C(XP.D(VQ.C(21348)));

            UpdateStarsRequirement(mUpgradeDataForSelected.bdk);
            int gold = mUpgradeDataForSelected.bdi;
            int diamonds = mUpgradeDataForSelected.bdj;
            int goldDisc = gold;
            int diaDisc = diamonds;
            // isSame is recomputed from whether the diamond and gold prices differ from their
            // offer results, and picks one of two mUpgradeBox values below.
            bool isSame = VQ.C(21352) != 0;
            if (mShopOffer != null)
            {
                goldDisc = mShopOffer.C(gold);
                diaDisc = mShopOffer.D(diamonds);
                isSame = diamonds != diaDisc ? VQ.C(21360) != 0 : (gold == goldDisc ? 1 : 0) == VQ.C(21356);
            }

            // Example: gold 100 with an offer returning 80 writes 100 into the old-price text,
            // then 80 into mGold. Equal prices take the else branch. The gold old-price values
            // depend on mGold.get_D(), which UpdateStarsRequirement has just set.
            if (gold != goldDisc)
            {
                mGoldOldPriceBase.set_C(XP.D(!mGold.get_D() ? VQ.C(21368) : VQ.C(21364)));
                mGoldOldPriceIcon.set_C(XP.D(!mGold.get_D() ? VQ.C(21376) : VQ.C(21372)));
                mGoldOldPriceText.set_C(XP.D(!mGold.get_D() ? VQ.C(21384) : VQ.C(21380)));
                mGoldOldPriceText.set_L(gold.ToString());
                mGoldOldPriceText.Q();
                gold = goldDisc;
            }
            else
            {
                mGoldOldPriceBase.set_C(XP.D(VQ.C(21388)));
                mGoldOldPriceIcon.set_C(XP.D(VQ.C(21392)));
                mGoldOldPriceText.set_C(XP.D(VQ.C(21396)));
            }

            if (diamonds != diaDisc)
            {
                mDiamondsOldPriceBase.set_C(XP.D(VQ.C(21400)));
                mDiamondsOldPriceIcon.set_C(XP.D(VQ.C(21404)));
                mDiamondsOldPriceText.set_C(XP.D(VQ.C(21408)));
                mDiamondsOldPriceText.set_L(diamonds.ToString());
                mDiamondsOldPriceText.Q();
                diamonds = diaDisc;
            }
            else
            {
                mDiamondsOldPriceBase.set_C(XP.D(VQ.C(21412)));
                mDiamondsOldPriceIcon.set_C(XP.D(VQ.C(21416)));
                mDiamondsOldPriceText.set_C(XP.D(VQ.C(21420)));
            }

            mUpgradeBox.set_C(XP.D(!isSame ? VQ.C(21428) : VQ.C(21424)));

            mGold.set_C(gold);
            mDiamonds.set_C(diamonds);
            // The name comes from SharedState.Texts under a fixed key, and EnableCurrencyButtons
            // then runs for both buttons.
            mUpgradeName.set_L(SharedState.Texts.C(UQ.C(13275)));
            mUpgradeName.Q();
            EnableCurrencyButtons();
        }
        else if (SelectedStatNum == VQ.C(21432))
        {
            // An available item with no stat selected: both buttons go through
            // DisableCurrencyButtons.
            mUpgradeIcon.set_C(XP.D(VQ.C(21436)));
            DisableCurrencyButtons();
            mUpgradeName.set_C(XP.D(VQ.C(21440)));
            mUpgradeBox.set_C(XP.D(VQ.C(21444)));
        }
        else
        {
            int localIndex;
            // Below the top level, stars, gold and diamonds come from the table for this type and
            // level, and the name template bcz is formatted with the level plus a constant.
            if (mSelectedItemStat.Level < VQ.C(21448))
            {
                // The big icon index is the stat type times a fixed constant plus the level, so
                // each type owns a block of icons; the top-level branch shifts the index back by a
                // constant.
                localIndex = (int)mSelectedItemStat.Type * VQ.C(21452) + mSelectedItemStat.Level;

                UpdateStarsRequirement(mUpgradeDataForSelected.E(mSelectedItemStat.Type, mSelectedItemStat.Level));

                int gold = mUpgradeDataForSelected.C(mSelectedItemStat.Type, mSelectedItemStat.Level);
                int diamonds = mUpgradeDataForSelected.D(mSelectedItemStat.Type, mSelectedItemStat.Level);

                int goldDisc = gold;
                int diaDisc = diamonds;

                if (mShopOffer != null)
                {
                    goldDisc = mShopOffer.C(gold);
                    diaDisc = mShopOffer.D(diamonds);
                }

                if (gold != goldDisc)
                {
                    mGoldOldPriceBase.set_C(XP.D(!mGold.get_D() ? VQ.C(21460) : VQ.C(21456)));
                    mGoldOldPriceIcon.set_C(XP.D(!mGold.get_D() ? VQ.C(21468) : VQ.C(21464)));
                    mGoldOldPriceText.set_C(XP.D(!mGold.get_D() ? VQ.C(21476) : VQ.C(21472)));
                    mGoldOldPriceText.set_L(gold.ToString());
                    mGoldOldPriceText.Q();
                    gold = goldDisc;
                }
                else
                {
                    mGoldOldPriceBase.set_C(XP.D(VQ.C(21480)));
                    mGoldOldPriceIcon.set_C(XP.D(VQ.C(21484)));
                    mGoldOldPriceText.set_C(XP.D(VQ.C(21488)));
                }

                if (diamonds != diaDisc)
                {
                    mDiamondsOldPriceBase.set_C(XP.D(VQ.C(21492)));
                    mDiamondsOldPriceIcon.set_C(XP.D(VQ.C(21496)));
                    mDiamondsOldPriceText.set_C(XP.D(VQ.C(21500)));
                    mDiamondsOldPriceText.set_L(diamonds.ToString());
                    mDiamondsOldPriceText.Q();
                    diamonds = diaDisc;
                }
                else
                {
                    mDiamondsOldPriceBase.set_C(XP.D(VQ.C(21504)));
                    mDiamondsOldPriceIcon.set_C(XP.D(VQ.C(21508)));
                    mDiamondsOldPriceText.set_C(XP.D(VQ.C(21512)));
                }

                mGold.set_C(gold);
                mDiamonds.set_C(diamonds);
                mUpgradeName.set_L(string.Format(mUpgradeDataForSelected.bcz[SelectedStatNum], mSelectedItemStat.Level + VQ.C(21516)));
            }
            else
            {
                localIndex = (int)mSelectedItemStat.Type * VQ.C(21520) + mSelectedItemStat.Level - VQ.C(21524);

                mUpgradeName.set_L(mUpgradeDataForSelected.bcy[SelectedStatNum]);
                // At the top level no price is shown, so the stars requirement is hidden.
                HideStarsRequired();
            }

            mUpgradeName.Q();
            XP namePositionModifier = XP.C(XP.D(VQ.C(21528)), Stage.FixNoStretch);
            // After Q() runs on the new text, the name's get_H is passed through CQ.D with a fixed
            // modifier.
            mUpgradeName.set_H(CQ.D(mUpgradeName.get_H(), namePositionModifier));

            mUpgradeIcon.set_L(mBigUpgradeIconTextures[localIndex]);
            mUpgradeIcon.N();

            mUpgradeDesc.H(GetDescription());
            mUpgradeBox.set_C(XP.D(VQ.C(21532)));
        }

        // The offer is looked up only when the item differs from mPreviousMarketItem. Because this
        // comes after the price code, prices built in the same call used the offer held before the
        // lookup.
        if (mPreviousMarketItem != mSelectedMarketItem)
        {
            mShopOffer = SharedState.ShopOffers.cyr(mSelectedMarketItem);
            // An offer whose TimeValidUntil is not later than DateTime.Now is set to null, so no
            // price path applies it.
            if (mShopOffer != null && mShopOffer.TimeValidUntil > DateTime.Now)
            {
                SpecialOfferBackground.set_C(XP.D(VQ.C(21536)));
                SpecialOfferTimeText.set_C(XP.D(VQ.C(21540)));
                SpecialOfferMainText.set_C(XP.D(VQ.C(21544)));
                // The offer's C() result is cast to int and indexes m_texCurrency for the banner
                // icon.
                SpecialOfferTime.set_L(mCE.m_texCurrency[(int)mShopOffer.C()]);
                SpecialOfferTime.M();
                SpecialOfferTime.set_C(XP.D((int)mShopOffer.Currency != VQ.C(21548) ? VQ.C(21556) : VQ.C(21552)));
            }
            else
            {
                mShopOffer = null;
                SpecialOfferBackground.set_C(XP.D(VQ.C(21560)));
                SpecialOfferTimeText.set_C(XP.D(VQ.C(21564)));
                SpecialOfferMainText.set_C(XP.D(VQ.C(21568)));
                SpecialOfferTime.set_C(XP.D(VQ.C(21572)));
            }
        }

        // Stored before UpdateLayout, so the next call skips the lookup for the same item.
        mPreviousMarketItem = mSelectedMarketItem;
        UpdateLayout();
    }

    private void HideStarsRequired()
    {
        mStarsRequiredText.set_C(XP.D(VQ.cte(21576)));
        mStarsRequiredIcon.set_C(XP.D(VQ.cte(21580)));
    }

    private void ShowStarsRequired(int levelForStars)
    {
        mStarsRequiredText.set_C(XP.D(VQ.cte(21584)));
        mStarsRequiredText.set_L(levelForStars.ToString());
        mStarsRequiredText.Q();
        mStarsRequiredIcon.set_C(XP.D(VQ.cte(21588)));
    }

    /// <summary>
    /// Compares PlayerStars.dfr() with the need. The value passed to mGold.set_D here is read back
    /// through mGold.get_D() in Refresh to choose the gold old-price values.
    /// </summary>
    private void UpdateStarsRequirement(int levelForStars)
    {
        if (SharedState.PlayerStars.dfr() >= levelForStars)
        {
            HideStarsRequired();
            mGold.set_D(VQ.C(21592) != 0);
        }
        else
        {
            ShowStarsRequired(levelForStars);
            mGold.set_D(VQ.C(21596) != 0);
        }
    }

    /// <summary>
    /// Called from UpdateSelection only on an item change, right after Refresh.
    /// </summary>
    private void UpdatePurchaseState()
    {
        if (SelectedItemData.Available)
        {
            SetOwnedState();
        }
        else
        {
            SetLockedState();
        }
    }

    /// <summary>
    /// Runs only when mLevel.MainServerCommunications.dbx() returns true. Each purchase goes to
    /// OpenGraph.G and each level-up to OpenGraph.H, with SharedState. The lists are not emptied
    /// here; E replaces them the next time it runs while Visible.
    /// </summary>
    private void PostSuccesses()
    {
        if (mLevel.MainServerCommunications.dbx())
        {
            foreach (EMarketplaceItem emi in mMarketSuccess)
            {
                mLevel.OpenGraph.G(emi, SharedState);
            }
            foreach (IH kk in mLevelSuccess)
            {
                mLevel.OpenGraph.H(kk, SharedState);
            }
        }
    }

    /// <summary>
    /// Gives each selector the same centre that GetStatRowPosition gives its row in UpdateLayout.
    /// </summary>
    private void UpdateStatsSelectorPositions()
    {
        for (int i = VQ.C(21600); i < VQ.C(21608); i += VQ.C(21604))
        {
            mStatsSelectors[i].Center = GetStatRowPosition(i);
        }
    }

    /// <summary>
    /// Maps each listed item to one picture. Items with two pictures use the locked flag to choose;
    /// the rest ignore it. Items not listed return null.
    /// </summary>
    public static FastTexture GetItemPicture(FastTexture[] pictures, EMarketplaceItem item, bool locked)
    {
        switch (item)
        {
            case EMarketplaceItem.Building_Castle:
                return pictures[VQ.C(21612)];
            case EMarketplaceItem.Building_Cottage:
                return pictures[VQ.C(21616)];
            case EMarketplaceItem.Building_Temple:
                return !locked ? pictures[VQ.C(21624)] : pictures[VQ.C(21620)];
            case EMarketplaceItem.Building_GuardTower:
                return pictures[VQ.C(21628)];
            case EMarketplaceItem.Building_CannonTower:
                return !locked ? pictures[VQ.C(21636)] : pictures[VQ.C(21632)];
            case EMarketplaceItem.Warrior_Mercenary:
                return pictures[VQ.C(21640)];
            case EMarketplaceItem.Warrior_Knight:
                return !locked ? pictures[VQ.C(21648)] : pictures[VQ.C(21644)];
            case EMarketplaceItem.Warrior_Paladin:
                return !locked ? pictures[VQ.C(21656)] : pictures[VQ.C(21652)];
            case EMarketplaceItem.Warrior_ChiefPaladin:
                return pictures[VQ.C(21660)];
            case EMarketplaceItem.Building_MainCamp:
                return !locked ? pictures[VQ.C(21668)] : pictures[VQ.C(21664)];
            case EMarketplaceItem.Building_Butchery:
                return !locked ? pictures[VQ.C(21676)] : pictures[VQ.C(21672)];
            case EMarketplaceItem.Building_Trap:
                return !locked ? pictures[VQ.C(21684)] : pictures[VQ.C(21680)];
            case EMarketplaceItem.Building_ScoutTower:
                return pictures[VQ.C(21688)];
            case EMarketplaceItem.Building_PoisonTower:
                return !locked ? pictures[VQ.C(21696)] : pictures[VQ.C(21692)];
            case EMarketplaceItem.Warrior_Goblin:
                return pictures[VQ.C(21700)];
            case EMarketplaceItem.Warrior_Orc:
                return !locked ? pictures[VQ.C(21708)] : pictures[VQ.C(21704)];
            case EMarketplaceItem.Warrior_Mutant:
                return !locked ? pictures[VQ.C(21716)] : pictures[VQ.C(21712)];
            case EMarketplaceItem.Warrior_SuperMutant:
                return pictures[VQ.C(21720)];
            default:
                return null;
        }
    }

    /// <summary>
    /// Runs every frame from C and also from the SelectedMarketItem setter. It moves the hit areas,
    /// sets the item picture, handles the three selection states, reloads item data on an item
    /// change and finally sets both currency buttons.
    /// </summary>
    private void UpdateSelection()
    {
        UpdateStatsSelectorPositions();

        // The item's enum value is the change key compared with mLastMarketItemIndex.
        int lastScreenIndex = (int)SelectedItemData.MarketItem;

        // mNeutralisedAvailable is passed as the locked flag, so items with two pictures switch
        // picture when that flag changes.
        mUpgradePic.set_L(GetItemPicture(mShopItemPictures, SelectedItemData.MarketItem, mNeutralisedAvailable));
        mUpgradePic.N();
        if (!SelectedItemData.Available)
        {
            EnableCurrencyButtons();
            // mUpgradeDataForSelected can still be null before the first item change, hence the
            // check.
            if (mUpgradeDataForSelected != null)
            {
                UpdateStarsRequirement(mUpgradeDataForSelected.bdk);
            }
        }
        else if (SelectedStatNum != VQ.C(21724))
        {
            // With a stat selected, the selection box moves to that selector's centre.
            mSelectedItemStat = SelectedItemData.E(SelectedStatNum);
            mSelectionBox.set_D(mStatsSelectors[SelectedStatNum].Center);
            mSelectionBox.set_C(XP.D(VQ.C(21728)));
            mUpgradeName.set_C(XP.D(VQ.C(21732)));
            mUpgradeIcon.set_C(XP.D(VQ.C(21736)));
        }
        else
        {
            mSelectedItemStat = null;
            mSelectionBox.set_C(XP.D(VQ.C(21740)));
            mUpgradeName.set_C(XP.D(VQ.C(21744)));
            mUpgradeIcon.set_C(XP.D(VQ.C(21748)));
            HideStarsRequired();
            mUpgradeDesc.H(GetDescription());
        }

        // On an item change: load the upgrade table, store the key, Refresh, set the purchase
        // state, then assign SelectedMarketItem. That setter calls UpdateSelection again; by then
        // mLastMarketItemIndex already matches, so the nested call does not re-enter this block.
        if (lastScreenIndex != mLastMarketItemIndex)
        {
            ZK itemData = (ZK)mItemManager.C(SelectedItemData.MarketItem);
            mUpgradeDataForSelected = itemData.Upgrades;

            mLastMarketItemIndex = lastScreenIndex;
            Refresh();
            UpdatePurchaseState();
            SelectedMarketItem = mUpgradeDataForSelected.Item;

            mUpgradeDesc.H(GetDescription());
        }

        // Buttons are disabled for an available item with no stat or with a stat at or past the
        // top-level constant, and enabled otherwise, replacing what the branches above set.
        if (SelectedItemData.Available && (mSelectedItemStat == null || mSelectedItemStat.Level >= VQ.C(21752)))
        {
            DisableCurrencyButtons();
        }
        else
        {
            EnableCurrencyButtons();
        }
    }

    /// <summary>
    /// Afterwards ShopNavigation is null: the SelectedMarketItem setter stops saving side indexes,
    /// UpdateLayout skips navigation, and a second call throws NullReferenceException on
    /// ShopNavigation.C().
    /// </summary>
    public void AttachToParent(BG localParent, ZP customGuiPos)
    {
        mParentPanel = localParent;
        mCustomGuiPos = customGuiPos;
        ShopNavigation.C();
        ShopNavigation = null;
    }

    /// <summary>
    /// Needs mShopOffer to be non-null, which C checks before calling. While ahn.dai() is false it
    /// rebuilds the banner each frame: the main text shows PercentDiscount between two UQ strings,
    /// the time driver gets remaining and elapsed, and the background's get_H is set from the
    /// measured parts.
    /// </summary>
    private void UpdateSpecialOffer(XP elapsed)
    {
        TimeSpan remaining = mShopOffer.TimeValidUntil - DateTime.Now;
        if (!ahn.dai())
        {
            SpecialOfferBackground.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(21756)), XP.E(XP.D(XP.D(SpritePanelBackground.get_I()), XP.D(VQ.C(21760))), XP.C(XP.D(VQ.C(21764)), Stage.FixY)))));

            SpecialOfferMainText.set_L(UQ.C(3719) + mShopOffer.PercentDiscount + UQ.C(7530));
            SpecialOfferMainText.P();

            SpecialOfferBackground.set_C(XP.D(VQ.cte(21768)));
            SpecialOfferTimeUpdater.C(remaining, elapsed);

            SpecialOfferTimeText.P();
            SpecialOfferTime.set_C(XP.D((int)mShopOffer.Currency != VQ.C(21772) ? VQ.C(21780) : VQ.C(21776)));

            SpecialOfferMainText.set_C(XP.D(VQ.C(21784)));

            XP defaultTextPosition = XP.C(XP.D(VQ.cte(21788)), Stage.FixX);
            // currencyWidth comes from the icon unless the icon's get_C equals a constant, in
            // which case a constant is used; the branch below then chooses a layout with or
            // without the icon slot.
            XP currencyWidth = !XP.IsEqual(SpecialOfferTime.get_C(), XP.D(VQ.C(21792))) ? XP.C(SpecialOfferTime.get_H(), SpecialOfferTime.get_G()) : XP.D(VQ.C(21796));

            XP mainTextWidth = XP.C(SpecialOfferMainText.get_H(), SpecialOfferMainText.get_G());
            XP timeTextWidth = XP.C(SpecialOfferTimeText.get_H(), SpecialOfferTimeText.get_G());

            // Without the icon: the background is sized from margins, main text and time text; the
            // main text is placed from the background and the time text after it.
            if (XP.IsEqual(currencyWidth, XP.D(VQ.C(21800))))
            {
                SpecialOfferBackground.set_H(XP.E(XP.E(XP.E(XP.E(XP.C(defaultTextPosition, XP.D(VQ.C(21804))), mainTextWidth), defaultTextPosition), timeTextWidth), XP.C(defaultTextPosition, XP.D(VQ.C(21808)))));

                XP presetTextPos = XP.D(SpecialOfferBackground.get_H(), XP.D(VQ.C(21812)));
                SpecialOfferMainText.set_D(ZP.L(SpecialOfferBackground.get_D(), new ZP(XP.E(XP.E(XP.D(presetTextPos), XP.C(defaultTextPosition, XP.D(VQ.C(21816)))), XP.D(mainTextWidth, XP.D(VQ.C(21820)))), XP.C(XP.D(VQ.C(21824)), Stage.FixY))));
                SpecialOfferTimeText.set_D(ZP.L(SpecialOfferMainText.get_D(), new ZP(XP.E(XP.E(XP.D(mainTextWidth, XP.D(VQ.C(21828))), defaultTextPosition), XP.D(timeTextWidth, XP.D(VQ.C(21832)))), XP.D(VQ.C(21836)))));
            }
            else
            {
                // With the icon: the icon sits between the main text and the time text, and the
                // background adds the icon and one more margin.
                SpecialOfferBackground.set_H(XP.E(XP.E(XP.E(XP.E(XP.E(XP.E(XP.C(defaultTextPosition, XP.D(VQ.C(21840))), mainTextWidth), defaultTextPosition), currencyWidth), defaultTextPosition), timeTextWidth), XP.C(defaultTextPosition, XP.D(VQ.C(21844)))));

                XP presetTextPos = XP.D(SpecialOfferBackground.get_H(), XP.D(VQ.C(21848)));
                SpecialOfferMainText.set_D(ZP.L(SpecialOfferBackground.get_D(), new ZP(XP.E(XP.E(XP.D(presetTextPos), XP.C(defaultTextPosition, XP.D(VQ.C(21852)))), XP.D(mainTextWidth, XP.D(VQ.C(21856)))), XP.C(XP.D(VQ.C(21860)), Stage.FixY))));
                SpecialOfferTime.set_D(ZP.L(SpecialOfferMainText.get_D(), new ZP(XP.E(XP.D(mainTextWidth, XP.D(VQ.C(21864))), XP.D(currencyWidth, XP.D(VQ.C(21868)))), XP.C(XP.D(VQ.C(21872)), Stage.FixY))));
                SpecialOfferTimeText.set_D(ZP.L(SpecialOfferTime.get_D(), new ZP(XP.E(XP.E(XP.D(currencyWidth, XP.D(VQ.C(21876))), defaultTextPosition), XP.D(timeTextWidth, XP.D(VQ.C(21880)))), XP.C(XP.D(VQ.C(21884)), Stage.FixY))));
            }
        }
        else
        {
            // When ahn.dai() is true, the offer is set to null only once remaining is below the
            // threshold from VQ.ctf; the banner parts get the values below either way.
            if (remaining.TotalMilliseconds < VQ.ctf(21888))
            {
                mShopOffer = null;
            }

            SpecialOfferBackground.set_C(XP.D(VQ.C(21896)));
            SpecialOfferTimeText.set_C(XP.D(VQ.C(21900)));
            SpecialOfferTime.set_C(XP.D(VQ.C(21904)));
            SpecialOfferMainText.set_C(XP.D(VQ.C(21908)));
        }
    }

    /// <summary>
    /// Per-frame update. With a parent panel, the shop follows mParentPanel.get_F() offset by
    /// mCustomGuiPos and takes no input; otherwise input runs only while Visible. The base update
    /// follows, then the offer banner, then selection and view, so Refresh and UpdateLayout see
    /// this frame's input; ahq.D() comes last.
    /// </summary>
    public override void C(XP elapsed)
    {
        if (mParentPanel != null)
        {
            base.set_F((BG.AG)VQ.C(21912));
            CustomPanelPos = ZP.L(mParentPanel.get_F(), mCustomGuiPos);
        }
        else if (Visible)
        {
            ShopInput.C(elapsed);
        }

        base.C(elapsed);

        if (mShopOffer != null)
        {
            UpdateSpecialOffer(elapsed);
        }

        UpdateSelection();
        UpdateView();
        ahq.D();
    }

    // The names the shop's callers use (JK, GuiController, EndGame, SuperchargedOfferPanel, VF).

    private Game mLevel
    {
        // The base's ahp; sounds, server reporting and OpenGraph calls all go through it.
        get { return ahp; }
    }

    /// <summary>
    /// Same as SelectedMarketItem, so assigning it runs the full selection update.
    /// </summary>
    public EMarketplaceItem CurrentItem
    {
        get { return SelectedMarketItem; }
        set { SelectedMarketItem = value; }
    }

    /// <summary>
    /// Whether the point lies on the item's picture; a tap there shows the item instead of a stat.
    /// </summary>
    public bool IsOnItemPicture(ZP position)
    {
        // Position is taken as the centre, and the box spans half the scaled size each way, with
        // inclusive edges. Example: centre x 100, Width 40 and Scale 2 accept x from 60 to 140.
        ZP centre = mUpgradePic.Position;
        XP halfWidth = mUpgradePic.Width * mUpgradePic.Scale * 0.5d;
        XP halfHeight = mUpgradePic.Height * mUpgradePic.Scale * 0.5d;
        return position.cmr >= centre.cmr - halfWidth && position.cmr <= centre.cmr + halfWidth
            && position.cms >= centre.cms - halfHeight && position.cms <= centre.cms + halfHeight;
    }

    /// <summary>
    /// Forwarders under other names; each only calls the method it wraps.
    /// </summary>
    public void RefreshAll()
    {
        Refresh();
    }

    /// <summary>
    /// Goes through AttachToParent, so it can run only once before ShopNavigation is null.
    /// </summary>
    public void UpdateItems(BG localParent, ZP customGuiPos)
    {
        AttachToParent(localParent, customGuiPos);
    }

    public void M()
    {
        Refresh();
    }

    public void F()
    {
        PlayInvalidSound();
    }

    public bool F(ZP position)
    {
        return IsOnItemPicture(position);
    }

    /// <summary>
    /// Static forwarder to GetItemPicture; returns null for items that method does not list.
    /// </summary>
    public static FastTexture F(FastTexture[] pictures, EMarketplaceItem item, bool locked)
    {
        return GetItemPicture(pictures, item, locked);
    }

    public int cvj(ZP position)
    {
        return GetStatIndexAt(position);
    }

    public ZP cvi()
    {
        return GetVisiblePanelPos();
    }
}
