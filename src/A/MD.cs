/*
 * Finds scene components by GameObject name, optionally with a side name in front, and fills the
 * texture and font fields of each UI element holder from values keyed by numbers in VQ. Each C
 * overload handles one holder type and writes only that holder's fields. For example, with side
 * Order and name "Panel" the lookup is for "OrderPanel". The named wrappers further down pass
 * their arguments unchanged to the matching C overload, so a caller gets the same behaviour
 * whichever name it uses. Within the CommonElements overload, the font objects are built only
 * after every texture call has run.
 */
using UnityEngine;

namespace A
{
    public sealed class MD
    {
        /// <summary>
        /// GameObject.Find yields null for a missing name, so a missing object gives null instead
        /// of an exception. The final comparison goes through Unity's overloaded object equality,
        /// so a destroyed component also comes back as a plain null reference.
        /// </summary>
        public static T C<T>(string name) where T : Component { var obj = GameObject.Find(name); var component = obj == null ? null : obj.GetComponent<T>(); return component == null ? null : component; }
        /// <summary>
        /// ESide.None is swapped for a side read from VQ, and the side's enum name is prefixed to
        /// the object name before the lookup.
        /// </summary>
        public static T C<T>(string name, ESide side) where T : Component { if (side == ESide.None) side = (ESide)VQ.C(6580); var obj = GameObject.Find(side + name); var component = obj == null ? null : obj.GetComponent<T>(); return component == null ? null : component; }
        /// <summary>
        /// Single textures get their own C call, while the arrays m_texBtnEmpty,
        /// m_texBtnEmptyDisabled and m_texCurrency go through FastTexture.C. The three fonts are
        /// built after all textures, and only while their field is null. A second call therefore
        /// repeats the texture calls but keeps the TO objects from the first. FontMain and
        /// FontSmall each get their base asset with the main texture, then RU, EU and currency
        /// assets that pair the main texture with the variant's own texture.
        /// </summary>
        public static void C(CommonElements elements) { if (elements == null) return; elements.m_texPanelBackground.C(VQ.cte(6584)); elements.m_texTitleBackground.C(VQ.cte(6588)); elements.m_texContextHelp.C(VQ.cte(6592)); elements.m_texBtnX.C(VQ.cte(6596)); elements.m_texBtnPlay.C(VQ.cte(6600)); elements.m_texBtnPlayDisabled.C(VQ.cte(6604)); FastTexture.C(elements.m_texBtnEmpty, VQ.cte(6608)); FastTexture.C(elements.m_texBtnEmptyDisabled, VQ.cte(6612)); FastTexture.C(elements.m_texCurrency, VQ.cte(6616)); elements.m_texBtnGreat.C(VQ.cte(6620)); elements.m_texBtnDifficulty.C(VQ.cte(6624)); elements.m_texBtnFight.C(VQ.cte(6628)); elements.m_texBtnGiveUp.C(VQ.cte(6632)); elements.m_texBtnNext.C(VQ.cte(6636)); elements.m_texBtnSurrender.C(VQ.cte(6640)); elements.m_texBtnFacebookLogin.C(VQ.cte(6644)); elements.m_texBtnTwitterLogin.C(VQ.cte(6648)); elements.m_texEndInVictory.C(VQ.cte(6652)); elements.m_texEndInDefeat.C(VQ.cte(6656)); elements.m_texVerticalScrollBar.C(VQ.cte(6660)); elements.m_texVerticalScrollBarThumb.C(VQ.cte(6664)); elements.m_texRadialMenuItemIcon.C(VQ.cte(6668)); elements.m_texPriceTag.C(VQ.cte(6672)); elements.m_texWhiteLine.C(VQ.cte(6676)); elements.m_texFontResources.C(VQ.cte(6680)); elements.m_texFontMain.C(VQ.cte(6684)); elements.m_texFontMainRU.C(VQ.cte(6688)); elements.m_texFontMainEU.C(VQ.cte(6692)); elements.m_texFontMainCurrency.C(VQ.cte(6696)); elements.m_texFontSmall.C(VQ.cte(6700)); elements.m_texFontSmallRU.C(VQ.cte(6704)); elements.m_texFontSmallEU.C(VQ.cte(6708)); elements.m_texFontSmallCurrency.C(VQ.cte(6712)); if (elements.FontResources == null) { elements.FontResources = new TO(); elements.FontResources.C(elements.m_fontResourcesAsset, elements.m_texFontResources); } if (elements.FontMain == null) { elements.FontMain = new TO(); elements.FontMain.C(elements.m_fontMainAsset, elements.m_texFontMain); elements.FontMain.C(elements.m_fontMainAssetRU, elements.m_texFontMain, elements.m_texFontMainRU); elements.FontMain.C(elements.m_fontMainAssetEU, elements.m_texFontMain, elements.m_texFontMainEU); elements.FontMain.C(elements.m_fontMainAssetCurrency, elements.m_texFontMain, elements.m_texFontMainCurrency); } if (elements.FontSmall == null) { elements.FontSmall = new TO(); elements.FontSmall.C(elements.m_fontSmallAsset, elements.m_texFontSmall); elements.FontSmall.C(elements.m_fontSmallAssetRU, elements.m_texFontSmall, elements.m_texFontSmallRU); elements.FontSmall.C(elements.m_fontSmallAssetEU, elements.m_texFontSmall, elements.m_texFontSmallEU); elements.FontSmall.C(elements.m_fontSmallAssetCurrency, elements.m_texFontSmall, elements.m_texFontSmallCurrency); } }
        /// <summary>
        /// A null holder makes this overload, like the others with the same check, return before
        /// any texture call.
        /// </summary>
        public static void C(LoginPanelElements elements) { if (elements == null) return; elements.m_texConnectedFacebook.C(VQ.cte(6716)); elements.m_texConnectedTwitter.C(VQ.cte(6720)); elements.m_texDiamond.C(VQ.cte(6724)); elements.m_texLoginFacebook.C(VQ.cte(6728)); elements.m_texLoginTwitter.C(VQ.cte(6732)); elements.m_texPic.C(VQ.cte(6736)); elements.m_texShield.C(VQ.cte(6740)); elements.m_texSmile.C(VQ.cte(6744)); }
        public static void C(DailyRewardPanelElements elements) { if (elements == null) return; FastTexture.C(elements.m_texDayMarkers, VQ.cte(6748)); elements.m_texRewardGirl.C(VQ.cte(6752)); }
        public static void C(AchievementsElements elements) { FastTexture.C(elements.m_texGroups, VQ.cte(6756)); elements.m_texEmpty.C(VQ.cte(6760)); elements.m_texProgress.C(VQ.cte(6764)); elements.m_texFlag.C(VQ.cte(6768)); }
        /// <summary>
        /// The shop texture at index VQ.C(6784) gets its D call only after FastTexture.C has run
        /// over the whole m_texShopTextures array.
        /// </summary>
        public static void C(ShopElements elements) { if (elements == null) return; FastTexture.C(elements.m_texBigUpgradeIcons, VQ.cte(6772)); FastTexture.C(elements.m_texShopItemPics, VQ.cte(6776)); FastTexture.C(elements.m_texShopTextures, VQ.cte(6780)); elements.m_texShopTextures[VQ.C(6784)].D(VQ.cte(6788)); FastTexture.C(elements.m_texSmallUpgradeIcons, VQ.cte(6792)); }
        public static void C(MissionsPanelElements elements) { if (elements == null) return; FastTexture.C(elements.m_texMissionsPanelPics, VQ.cte(6796)); FastTexture.C(elements.m_texMissionProgressPics, VQ.cte(6800)); }
        /// <summary>
        /// The purchase panel texture at index VQ.C(6824) gets D after the array call, in the same
        /// order as the shop overload.
        /// </summary>
        public static void C(SharedPanelsElements elements) { if (elements == null) return; FastTexture.C(elements.m_texBattleResourcesPics, VQ.cte(6804)); FastTexture.C(elements.m_texCurrencyBarPics, VQ.cte(6808)); FastTexture.C(elements.m_texPowerupPics, VQ.cte(6812)); FastTexture.C(elements.m_texPowerupsPanelPics, VQ.cte(6816)); FastTexture.C(elements.m_texPurchasePanelPics, VQ.cte(6820)); elements.m_texPurchasePanelPics[VQ.C(6824)].D(VQ.cte(6828)); elements.m_texGiftPic.C(VQ.cte(6832)); elements.m_texSpecialOfferTimerBox.C(VQ.cte(6836)); }
        public static void C(MarketplaceElements elements) { if (elements == null) return; FastTexture.C(elements.m_texAllMarketplaceItems, VQ.cte(6840)); FastTexture.C(elements.m_texAllMarketplacePriceTags, VQ.cte(6844)); elements.m_texMarketplaceItemLocked.C(VQ.cte(6848)); elements.m_texMarketplacePanel.C(VQ.cte(6852)); }
        public static void C(TutorialElements elements) { if (elements == null) return; FastTexture.C(elements.m_texNarrators, VQ.cte(6856)); FastTexture.C(elements.m_texTextBoxes, VQ.cte(6860)); elements.m_texHandFloating.C(VQ.cte(6864)); elements.m_texHandTouching.C(VQ.cte(6868)); elements.m_texOrderArrow.C(VQ.cte(6872)); elements.m_texSkip.C(VQ.cte(6876)); elements.m_texFastFwd.C(VQ.cte(6880)); }
        // GuiController's names (it calls this class ElementLoader): GetElementFor = C<T>(name,
        // side), InitializeFor = C(elements).
        public static T GetElementFor<T>(string name, ESide side) where T : Component { return C<T>(name, side); }
        public static void InitializeFor(SharedPanelsElements elements) { C(elements); }
        public static void InitializeFor(ShopElements elements) { C(elements); }
        // EndGame's names (it calls this class PrefabLoader): Instantiate = C<T>(name, side),
        // Attach = C(elements).
        public static T Instantiate<T>(string name, ESide side) where T : Component { return C<T>(name, side); }
        public static void Attach(CommonElements elements) { C(elements); }
        public static void Attach(LoginPanelElements elements) { C(elements); }
        public static void Attach(MissionsPanelElements elements) { C(elements); }
        // EndCampaignScreen's names (it calls this class SharedHelper): GetOrCreateShared =
        // C<T>(name, side), ExpectArgWithLogging = C(elements).
        public static T GetOrCreateShared<T>(string name, ESide side) where T : Component { return C<T>(name, side); }
        public static void ExpectArgWithLogging(CommonElements elements) { C(elements); }
    }
}
