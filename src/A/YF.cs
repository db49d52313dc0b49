/*
 * Shows a one-time offer made of a countdown box and text, an offer picture, a description and a
 * buy button labelled with a price. The constructor builds the elements, settles the price text,
 * and subscribes OnPurchaseCompleted and OnPurchaseCancelled to ahp.InAppPurchases. C advances the
 * countdown from SharedState.OneTimeOfferRemainingTime. Pressing buy leads to StartPurchase, which
 * raises purchaseStarted and calls the store, and the two handlers then update the offer flags in
 * SharedState.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Dbg = UnityEngine.Debug;
using Object = UnityEngine.Object;
using ThreadPriority = System.Threading.ThreadPriority;

namespace A
{
    public sealed class YF : BG
    {
        /// <summary>
        /// Raised through CM.C in StartPurchase. Subscribers attach and detach with add_F and
        /// remove_F.
        /// </summary>
        private EventHandler purchaseStarted;

        private readonly TB timerBox = null;
        private readonly WB timerText = null;
        private readonly YB timerFormatter = null;
        private readonly TB offerPicture = null;
        private readonly R description = null;
        private readonly UB buyButtonSprite = null;
        private readonly ZD buyButton = null;
        private readonly OM offerData = null;

        public YF(Stage stage, CommonElements common, SharedPanelsElements panelElements, FastTexture picture, int depth) : base(stage, common, XP.C(XP.D(VQ.C(16804)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16808)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(UQ.C(12168)), common.m_texBtnX, depth)
        {
            this.timerBox = stage.Game.World.LabelPool.C();
            this.timerBox.set_L(panelElements.m_texSpecialOfferTimerBox);
            this.timerBox.N();
            this.timerBox.set_H(XP.C(this.timerBox.get_H(), XP.D(VQ.cte(16812))));
            this.timerBox.set_I(XP.C(this.timerBox.get_I(), XP.D(VQ.cte(16816))));
            this.timerBox.set_E(depth + VQ.C(16820));
            this.timerText = stage.Game.World.Hud.C();
            this.timerText.set_L(common.FontMain);
            this.timerText.set_F(((int)stage.Game.SharedState.Side != VQ.C(16824)) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            this.timerText.set_L(string.Empty);
            this.timerText.Q();
            this.timerText.set_E(depth + VQ.C(16828));
            this.timerText.set_G(XP.D(VQ.cte(16832)));
            // The formatter writes into timerText, which starts empty here and is filled from the
            // remaining time on each call to C.
            this.timerFormatter = new YB(this.timerText, YB.XB.D);
            this.offerPicture = stage.Game.World.LabelPool.C();
            this.offerPicture.set_L(picture);
            this.offerPicture.N();
            this.offerPicture.set_E(depth + VQ.C(16836));
            // The description's width is derived from the background's width, so a wider panel
            // gives a wider text area.
            ZP descriptionSize = new ZP(XP.C(this.SpritePanelBackground.get_H(), XP.D(VQ.cte(16840))), XP.C(XP.D(VQ.C(16844)), Stage.FixNoStretch));
            this.description = new R(stage.Game.World, common.FontSmall, Global.Consts.UI.Helper.Scale.OrderDescFinal, depth + VQ.C(16848), EHorizontalAlignment.I);
            this.description.set_J(XP.D(VQ.cte(16856)));
            this.description.I(ZP.D(Vector2.zero), descriptionSize, UQ.C(12213));
            this.description.H(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            this.description.K(XP.D(VQ.cte(16860)));
            this.buyButtonSprite = new UB(stage.Game.World, common.m_texBtnEmpty[VQ.C(16864)], common.FontMain);
            this.buyButtonSprite.set_L(new ZP(XP.D(VQ.C(16868)), XP.C(XP.D(VQ.C(16872)), Stage.FixNoStretch)));
            this.buyButtonSprite.set_L(XP.D(VQ.cte(16876)));
            this.buyButtonSprite.set_F(((int)stage.Game.SharedState.Side != VQ.C(16880)) ? Global.Consts.UI.FontColour.ChaosRealMoney : Global.Consts.UI.FontColour.OrderRealMoney);
            this.buyButtonSprite.set_E(depth + VQ.C(16884));
            this.buyButtonSprite.set_C(XP.D(VQ.cte(16888)));
            // A price stored in SharedState by an earlier panel wins. Otherwise the text is built
            // from PriceUSD.C(UQ.C(12222)) followed by UQ.C(12231).
            string price = string.IsNullOrEmpty(base.SharedState.OneTimeOfferLastPrice) ? (Global.Consts.OneTimeOffers.PriceUSD.C(UQ.C(12222)) + UQ.C(12231)) : base.SharedState.OneTimeOfferLastPrice;
            // SetPrice also writes the price back into SharedState.OneTimeOfferLastPrice, so the
            // next YF built shows the same text.
            this.SetPrice(price);
            this.buyButton = AE.C(this.buyButtonSprite);
            this.buyButton.add_C(new EventHandler(this.OnBuyClicked));
            this.RelatedButtons.C(this.buyButton);
            this.offerData = new OM();
            // These handlers write only SharedState flags; they do not change any element of this
            // panel.
            this.ahp.InAppPurchases.add_G(new EventHandler(this.OnPurchaseCompleted));
            this.ahp.InAppPurchases.add_H(new EventHandler(this.OnPurchaseCancelled));
            this.HiddenPanelPos = new ZP(XP.C(XP.D(VQ.C(16892)), Stage.FixX), XP.C(XP.D(VQ.C(16896)), Stage.FixY));
            this.VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(16900)), XP.C(XP.D(VQ.C(16904)), Stage.FixY));
        }

        /// <summary>
        /// MethodImplOptions.Synchronized locks the instance for each add or remove, so concurrent
        /// subscribe and unsubscribe calls do not overwrite each other's change to the delegate
        /// field.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void add_F(EventHandler value)
        {
            this.purchaseStarted += value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void remove_F(EventHandler value)
        {
            this.purchaseStarted -= value;
        }

        /// <summary>
        /// Returns the wrapped buy button, the same object registered in RelatedButtons.
        /// </summary>
        public ZD get_F()
        {
            return this.buyButton;
        }

        /// <summary>
        /// The countdown label follows the offer's remaining time, as on the slide-in button (FF).
        /// </summary>
        public override void C(XP elapsed)
        {
            base.C(elapsed);
            this.timerFormatter.C(base.SharedState.OneTimeOfferRemainingTime, elapsed);
        }

        /// <summary>
        /// All four flags are set from constants in one step. OnPurchaseCancelled changes only the
        /// in-progress flag and leaves the other three as they were.
        /// </summary>
        private void OnPurchaseCompleted(object sender, EventArgs e)
        {
            base.SharedState.OneTimeOfferPurchaseInProgress = VQ.C(16732) != 0;
            base.SharedState.OneTimeOfferEnded = VQ.C(16736) != 0;
            base.SharedState.CheckForRewards = VQ.C(16740) != 0;
            base.SharedState.CheckForUpdates = VQ.C(16744) != 0;
        }

        private void OnPurchaseCancelled(object sender, EventArgs e)
        {
            base.SharedState.OneTimeOfferPurchaseInProgress = VQ.C(16748) != 0;
        }

        private void OnBuyClicked(object sender, EventArgs e)
        {
            this.StartPurchase(Global.Consts.OneTimeOffers.PriceUSD, Global.Consts.OneTimeOffers.RewardDiamonds);
        }

        /// <summary>
        /// In the editor, the cancel handler is called directly, so the in-progress flag gets the
        /// same value as after a cancelled store purchase, and then purchaseStarted is raised.
        /// </summary>
        private void StartPurchase(XP price, int diamonds)
        {
            if (Application.isEditor)
            {
                this.OnPurchaseCancelled(this, EventArgs.Empty);
                CM.C(this.purchaseStarted, this);
            }
            // The store request runs only with a network connection (LO.C(ahp), as the purchase
            // panel and the Twitter buttons check it), and purchaseStarted is handed to CM.C
            // before it.
            if (LO.C(this.ahp))
            {
                CM.C(this.purchaseStarted, this);
                this.ahp.InAppPurchases.G(price, diamonds);
            }
        }

        /// <summary>
        /// A null or empty price is ignored, so both the button label and the stored SharedState
        /// price keep their previous values.
        /// </summary>
        private void SetPrice(string price)
        {
            if (!string.IsNullOrEmpty(price))
            {
                this.buyButtonSprite.set_L(price);
                base.SharedState.OneTimeOfferLastPrice = price;
            }
        }
    }
}
