using System;

namespace A
{
    /// <summary>
    /// Slide-in button for the timed one-off offer, with a countdown label on a small background.
    /// </summary>
    public sealed class FF
    {
        private readonly SharedState sharedState;

        private readonly SI offerSource;

        private readonly CG panels;

        private readonly OJ layout;

        private readonly TB buttonSprite;

        private readonly TB timerBackground;

        private readonly WB timerText;

        private readonly YB countdown;

        private readonly OM visibility;

        private ZD button;

        public FF(Stage stage, SI source, CG panelManager, UG buttons, TO font, FastTexture buttonTexture, FastTexture timerTexture, Int32 depth)
        {
            sharedState = stage.Game.SharedState;
            offerSource = source;
            panels = panelManager;
            buttonSprite = stage.Game.World.LabelPool.C();
            buttonSprite.set_L(buttonTexture);
            buttonSprite.N();
            buttonSprite.set_E(depth + VQ.C(13708));
            buttonSprite.set_D(new ZP(XP.C(XP.D(VQ.C(13712)), Stage.FixX), XP.C(XP.D(VQ.C(13716)), Stage.FixNoStretch)));
            timerBackground = stage.Game.World.LabelPool.C();
            timerBackground.set_L(timerTexture);
            timerBackground.M();
            TB widthTarget = timerBackground;
            // The timer background is scaled in width and in height separately, after M().
            widthTarget.set_H(XP.C(widthTarget.get_H(), XP.D(VQ.cte(13720))));
            TB heightTarget = timerBackground;
            heightTarget.set_I(XP.C(heightTarget.get_I(), XP.D(VQ.cte(13724))));
            timerBackground.set_E(depth + VQ.C(13728));
            timerBackground.set_D(ZP.L(buttonSprite.get_D(), new ZP(XP.C(XP.D(VQ.C(13732)), Stage.FixX), XP.C(XP.D(VQ.C(13736)), Stage.FixNoStretch))));
            Button = AE.C((K)buttonSprite);
            buttons.C(Button);
            timerText = stage.Game.World.Hud.C();
            timerText.set_L(font);
            timerText.set_F((Int32)stage.Game.SharedState.Side != VQ.C(13740) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            timerText.set_L(String.Empty);
            timerText.Q();
            timerText.set_E(depth + VQ.C(13744));
            timerText.set_G(XP.D(VQ.cte(13748)));
            timerText.set_D(ZP.L(timerBackground.get_D(), new ZP(XP.C(XP.D(VQ.C(13752)), Stage.FixX), XP.C(XP.D(VQ.C(13756)), Stage.FixNoStretch))));
            layout = new OJ();
            layout.C((K)timerBackground, (K)buttonSprite);
            layout.C((K)timerText, (K)timerBackground);
            // The countdown writes straight into timerText, so the text is set here to empty and
            // filled each frame.
            countdown = new YB(timerText, YB.XB.D);
            visibility = new OM();
        }

        public ZD Button
        {
            get
            {
                return button;
            }
            private set
            {
                button = value;
            }
        }

        private Boolean ShouldShow()
        {
            // All five must hold: the source allows it, an offer is running, it started on this
            // side, no panel is open, and no purchase is pending. If any one fails, the button
            // slides out.
            return offerSource.C() && sharedState.OneTimeOfferInProgress && sharedState.OneTimeOfferStartSide == sharedState.Side && panels.CurrentPanel == null && !sharedState.OneTimeOfferPurchaseInProgress;
        }

        public void C(XP deltaTime)
        {
            // Order matters: the button is moved first and layout.D runs last, so the background
            // and text follow its new position in the same frame.
            timerText.Q();
            countdown.C(sharedState.OneTimeOfferRemainingTime, deltaTime);
            visibility.C(ShouldShow(), deltaTime, Global.Consts.Campaign.Buttons.ShowDuration, Global.Consts.Campaign.Buttons.HideDuration);
            UpdateButtonPosition();
            layout.D();
        }

        private void UpdateButtonPosition()
        {
            XP from = XP.C(XP.D(VQ.C(13692)), Stage.FixNoStretch);
            XP to = XP.C(XP.D(VQ.C(13696)), Stage.FixX);
            // Visibility progress drives the x position between an off-screen point and the
            // resting point. Only x changes; y is kept.
            XP progress = XP.F(XP.D(VQ.cte(13700)), CQ.E(visibility.get_D(), XP.D(VQ.cte(13704))));
            XP x = CQ.F(from, to, progress);
            Button.C(new ZP(x, Button.Entity.get_D().cms));
        }
    }
}
