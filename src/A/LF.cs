using System;
using UnityEngine;

namespace A
{
    /// <summary>
    /// About panel: version header, info text, footer and three link buttons. It slides between its
    /// hidden and visible positions.
    /// </summary>
    public sealed class LF : BG
    {
        private readonly UB versionHeader;

        private readonly R infoText;

        private readonly WB footerText;

        private ZD btnWebsite;

        private ZD btnSupport;

        private ZD btnPrivacyPolicy;

        public LF(Stage stage, CommonElements elements, FastTexture panelTexture, FastTexture headerTexture, Int32 depth) : base(stage, elements, XP.C(XP.D(VQ.C(13932)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13936)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(UQ.C(9030)), panelTexture, depth)
        {
            versionHeader = new UB(World, headerTexture, elements.FontMain);
            // Header text is a localized label, a separator, then Global.Consts.Version.
            versionHeader.set_L(SharedState.Texts.C(UQ.C(8037)) + UQ.C(3527) + Global.Consts.Version);
            UB header = versionHeader;
            // The header width is scaled from the texture size before the text scale and position
            // are set.
            header.set_H(XP.C(header.get_H(), XP.D(VQ.cte(13940))));
            versionHeader.set_L(new ZP(XP.D(VQ.C(13944)), XP.C(XP.D(VQ.C(13948)), Stage.FixNoStretch)));
            versionHeader.set_G(XP.D(VQ.cte(13952)));
            versionHeader.set_E(depth + VQ.C(13956));
            versionHeader.set_F((Int32)stage.Game.SharedState.Side != VQ.C(13960) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            infoText = new R(World, elements.FontSmall, XP.D(VQ.cte(13964)), depth + VQ.C(13968), EHorizontalAlignment.Left);
            infoText.I(ZP.L(get_F(), new ZP(XP.D(VQ.C(13976)), XP.C(XP.D(VQ.C(13980)), Stage.FixNoStretch))), new ZP(XP.C(XP.D(VQ.C(13984)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13988)), Stage.FixNoStretch)), SharedState.Texts.C(UQ.C(9057)));
            // Info text and footer use one colour per side; the Order side shows them in the
            // OrderMoney colour.
            infoText.H((Int32)SharedState.Side != VQ.C(13992) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            infoText.set_J(XP.D(VQ.cte(13996)));
            footerText = stage.Game.World.Hud.C();
            footerText.set_L(elements.FontSmall);
            footerText.set_L(stage.Game.SharedState.Texts.C(UQ.C(9106)));
            footerText.Q();
            footerText.set_E(depth + VQ.C(14000));
            footerText.set_F((Int32)stage.Game.SharedState.Side != VQ.C(14004) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            footerText.set_G(XP.D(VQ.cte(14008)));
            UB website = new UB(World, elements.m_texBtnEmpty[VQ.C(14012)], elements.FontSmall);
            website.set_L(SharedState.Texts.C(UQ.C(9125)));
            website.set_L(XP.D(VQ.cte(14016)));
            website.set_L(new ZP(XP.D(VQ.C(14020)), XP.C(XP.D(VQ.C(14024)), Stage.FixY)));
            website.set_E(depth + VQ.C(14028));
            website.set_C(XP.D(VQ.cte(14032)));
            UB support = new UB(World, elements.m_texBtnEmpty[VQ.C(14036)], elements.FontSmall);
            support.set_L(SharedState.Texts.C(UQ.C(9140)));
            support.set_L(XP.D(VQ.cte(14040)));
            support.set_L(new ZP(XP.D(VQ.C(14044)), XP.C(XP.D(VQ.C(14048)), Stage.FixY)));
            support.set_E(depth + VQ.C(14052));
            support.set_C(XP.D(VQ.cte(14056)));
            UB privacyPolicy = new UB(World, elements.m_texBtnEmpty[VQ.C(14060)], elements.FontSmall);
            privacyPolicy.set_L(SharedState.Texts.C(UQ.C(9155)));
            privacyPolicy.set_L(XP.D(VQ.cte(14064)));
            privacyPolicy.set_L(new ZP(XP.D(VQ.C(14068)), XP.C(XP.D(VQ.C(14072)), Stage.FixY)));
            privacyPolicy.set_E(depth + VQ.C(14076));
            privacyPolicy.set_C(XP.D(VQ.cte(14080)));
            // The three controls are created before RelatedButtons gets them, so the properties
            // are never null once construction finishes.
            BtnWebsite = AE.C((K)website);
            BtnSupport = AE.C((K)support);
            BtnPrivacyPolicy = AE.C((K)privacyPolicy);
            RelatedButtons.C(BtnWebsite);
            RelatedButtons.C(BtnSupport);
            RelatedButtons.C(BtnPrivacyPolicy);
            // The hidden position uses a fraction of the screen height, so it keeps its relative
            // place on any screen size.
            HiddenPanelPos = new ZP(XP.D((Stage.ScreenWidth / VQ.C(14084))), XP.D(VQ.ctf(14088) * Stage.ScreenHeight));
            VisiblePanelPos = new ZP(XP.D((Stage.ScreenWidth / VQ.C(14096))), XP.C(XP.D(VQ.C(14100)), Stage.FixY));
        }

        public ZD BtnWebsite
        {
            get
            {
                return btnWebsite;
            }
            private set
            {
                btnWebsite = value;
            }
        }

        public ZD BtnSupport
        {
            get
            {
                return btnSupport;
            }
            private set
            {
                btnSupport = value;
            }
        }

        public ZD BtnPrivacyPolicy
        {
            get
            {
                return btnPrivacyPolicy;
            }
            private set
            {
                btnPrivacyPolicy = value;
            }
        }

        /// <summary>
        /// Everything is placed again each frame relative to the panel position, so contents move
        /// with the slide.
        /// </summary>
        public override void C(XP deltaTime)
        {
            base.C(deltaTime);
            // Header y comes from a share of the background height plus a fixed offset, so it
            // stays near the top edge if the background height changes.
            versionHeader.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(13876)), XP.E(XP.D(XP.D(SpritePanelBackground.get_I()), XP.D(VQ.C(13880))), XP.C(XP.D(VQ.C(13884)), Stage.FixNoStretch)))));
            infoText.set_I(ZP.L(get_F(), new ZP(XP.D(VQ.C(13888)), XP.C(XP.D(VQ.C(13892)), Stage.FixNoStretch))));
            footerText.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(13896)), XP.F(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(13900))), XP.C(XP.D(VQ.C(13904)), Stage.FixNoStretch)))));
            // Each link button is moved with C and then updated with D. The y positions are shares
            // of the background height, so the buttons keep their place on a resized panel.
            BtnWebsite.C(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(13908)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(13912))))));
            BtnWebsite.D();
            BtnSupport.C(ZP.L(get_F(), new ZP(XP.D(VQ.C(13916)), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(13920))))));
            BtnSupport.D();
            BtnPrivacyPolicy.C(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(13924)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(13928))))));
            BtnPrivacyPolicy.D();
        }
    }
}
