/*
 * Builds and updates the three start buttons of the end-wave panel (normal, better and best) and
 * adds them to StartGameplayButtons. The constructor picks textures, colours and bonus amounts by
 * side and sizes the titles. It then places each title, currency image and diamond price relative
 * to its button, registers them in ahq against that button, and runs one update. Each later C call
 * first runs DG's update and then sets the buttons' enabled state from get_F() and cvf() through
 * F(bool). It also moves the buttons to fixed offsets from BG's get_F value, places the
 * extra-resource amounts and text beside them, and calls ahq.D().
 */
using UnityEngine;
using A;
namespace A
{
    // End Wave
    public sealed class EG : DG
    {
        /// <summary>New start button.</summary>
        private readonly TB normalStartButton;

        /// <summary>Better start button.</summary>
        private readonly TB betterStartButton;

        /// <summary>Best start button.</summary>
        private readonly TB bestStartButton;

        /// <summary>Better start currency image.</summary>
        private readonly TB betterStartCurrencyImage;

        /// <summary>Best start currency image.</summary>
        private readonly TB bestStartCurrencyImage;

        /// <summary>Start button title TxFI.</summary>
        private readonly WB normalStartTitle;

        /// <summary>Better start button title TxFI.</summary>
        private readonly WB betterStartTitle;

        /// <summary>Best start button title TxFI.</summary>
        private readonly WB bestStartTitle;

        /// <summary>Better start button text diamonds TxFI.</summary>
        private readonly WB betterStartDiamondsText;

        /// <summary>Best start button text diamonds TxFI.</summary>
        private readonly WB bestStartDiamondsText;

        /// <summary>Better start extra rage or faith material.</summary>
        private readonly WD betterStartExtraResource;

        /// <summary>Better start extra food material.</summary>
        private readonly WD betterStartExtraFood;

        /// <summary>Best start extra food material.</summary>
        private readonly WD bestStartExtraFood;

        /// <summary>Extra resources info TxFI.</summary>
        private readonly WB extraResourcesText;

        /// <summary>
        /// Set only in the constructor; F(bool) and C change their state and position on every
        /// update.
        /// </summary>
        private ZD btnNormalStart;
        private ZD btnBetterStart;
        private ZD btnBestStart;

        public EG(Stage a, CommonElements b, SharedPanelsElements g, int r)
            : base(a, b, g, r)
        {
            // When isOrder is true, the Order values are used (title colours, faith, OrderFood).
            // Otherwise the Chaos values are used (rage, ChaosFood).
            bool isOrder = (int)SharedState.Side == VQ.C(17988);
            this.normalStartButton = World.LabelPool.C();
            // This texture is only the starting state, since C calls F(bool) on every update and
            // sets the textures again; here get_F() true picks the disabled texture.
            this.normalStartButton.set_L(this.get_F() ? b.m_texBtnEmptyDisabled[VQ.C(17992)] : b.m_texBtnEmpty[VQ.C(17996)]);
            this.normalStartButton.N();
            // The new value is derived from get_I() as it stands after set_L and N.
            this.normalStartButton.set_I(XP.C(this.normalStartButton.get_I(), XP.D(VQ.cte(18000))));
            this.normalStartButton.set_E(r + VQ.C(18004));
            this.BtnNormalStart = AE.C(this.normalStartButton);
            // The enabled state starts from get_F() compared with a constant; F(bool) replaces it
            // on each update.
            this.BtnNormalStart.set_C((this.get_F() ? 1 : 0) == VQ.C(18008));
            base.StartGameplayButtons.C(this.BtnNormalStart);
            // The better and best buttons repeat the normal button's steps with their own
            // textures, scale and depth offsets.
            this.betterStartButton = World.LabelPool.C();
            this.betterStartButton.set_L(this.get_F() ? b.m_texBtnEmptyDisabled[VQ.C(18012)] : b.m_texBtnEmpty[VQ.C(18016)]);
            this.betterStartButton.N();
            this.betterStartButton.set_I(XP.C(this.betterStartButton.get_I(), XP.D(VQ.cte(18020))));
            this.betterStartButton.set_E(r + VQ.C(18024));
            this.BtnBetterStart = AE.C(this.betterStartButton);
            this.BtnBetterStart.set_C((this.get_F() ? 1 : 0) == VQ.C(18028));
            base.StartGameplayButtons.C(this.BtnBetterStart);
            this.bestStartButton = World.LabelPool.C();
            this.bestStartButton.set_L(this.get_F() ? b.m_texBtnEmptyDisabled[VQ.C(18032)] : b.m_texBtnEmpty[VQ.C(18036)]);
            this.bestStartButton.N();
            this.bestStartButton.set_I(XP.C(this.bestStartButton.get_I(), XP.D(VQ.cte(18040))));
            this.bestStartButton.set_E(r + VQ.C(18044));
            this.BtnBestStart = AE.C(this.bestStartButton);
            this.BtnBestStart.set_C((this.get_F() ? 1 : 0) == VQ.C(18048));
            base.StartGameplayButtons.C(this.BtnBestStart);
            this.betterStartCurrencyImage = World.LabelPool.C();
            // The currency texture index depends on get_F() here; F(bool) switches it later
            // together with the button state.
            this.betterStartCurrencyImage.set_L(b.m_texCurrency[this.get_F() ? VQ.C(18052) : VQ.C(18056)]);
            this.betterStartCurrencyImage.N();
            this.betterStartCurrencyImage.set_G(XP.D(VQ.cte(18060)));
            this.betterStartCurrencyImage.set_E(r + VQ.C(18064));
            this.bestStartCurrencyImage = World.LabelPool.C();
            this.bestStartCurrencyImage.set_L(b.m_texCurrency[this.get_F() ? VQ.C(18068) : VQ.C(18072)]);
            this.bestStartCurrencyImage.N();
            this.bestStartCurrencyImage.set_G(XP.D(VQ.cte(18076)));
            this.bestStartCurrencyImage.set_E(r + VQ.C(18080));
            this.normalStartTitle = World.Hud.C();
            this.normalStartTitle.set_L(b.FontSmall);
            // set_L is called twice, first with the font and then with the text; all three titles
            // share one text key.
            this.normalStartTitle.set_L(SharedState.Texts.C(UQ.C(9547)));
            this.normalStartTitle.set_E(r + VQ.C(18084));
            this.normalStartTitle.set_F(isOrder ? Global.Consts.UI.FontColour.OrderPanelTitleTextColour : Global.Consts.UI.FontColour.ChaosPanelTitleTextColour);
            this.normalStartTitle.Q();
            this.normalStartTitle.set_G(XP.D(VQ.cte(18088)));
            this.betterStartTitle = World.Hud.C();
            this.betterStartTitle.set_L(b.FontSmall);
            this.betterStartTitle.set_L(SharedState.Texts.C(UQ.C(9547)));
            this.betterStartTitle.set_E(r + VQ.C(18092));
            this.betterStartTitle.set_F(isOrder ? Global.Consts.UI.FontColour.OrderPanelTitleTextColour : Global.Consts.UI.FontColour.ChaosPanelTitleTextColour);
            this.betterStartTitle.Q();
            this.betterStartTitle.set_G(XP.D(VQ.cte(18096)));
            this.bestStartTitle = World.Hud.C();
            this.bestStartTitle.set_L(b.FontSmall);
            this.bestStartTitle.set_L(SharedState.Texts.C(UQ.C(9547)));
            this.bestStartTitle.set_E(r + VQ.C(18100));
            this.bestStartTitle.set_F(isOrder ? Global.Consts.UI.FontColour.OrderPanelTitleTextColour : Global.Consts.UI.FontColour.ChaosPanelTitleTextColour);
            this.bestStartTitle.Q();
            this.bestStartTitle.set_G(XP.D(VQ.cte(18104)));
            this.betterStartDiamondsText = World.Hud.C();
            this.betterStartDiamondsText.set_L(b.FontSmall);
            // The diamond prices come from StartBonuses.Better and Best, and both price texts use
            // OrderDiamondsCurrency on either side.
            this.betterStartDiamondsText.set_L(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds.ToString());
            this.betterStartDiamondsText.set_E(r + VQ.C(18108));
            this.betterStartDiamondsText.Q();
            this.betterStartDiamondsText.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
            this.betterStartDiamondsText.set_G(XP.D(VQ.cte(18112)));
            this.bestStartDiamondsText = World.Hud.C();
            this.bestStartDiamondsText.set_L(b.FontSmall);
            this.bestStartDiamondsText.set_L(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds.ToString());
            this.bestStartDiamondsText.set_E(r + VQ.C(18116));
            this.bestStartDiamondsText.Q();
            this.bestStartDiamondsText.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
            this.bestStartDiamondsText.set_G(XP.D(VQ.cte(18120)));
            // Icons and amounts follow the side: Order gets faith and OrderFood, Chaos gets rage
            // and ChaosFood; the best bonus gets only a food WD, with no extra-resource one.
            FastTexture resourceIcon = isOrder ? g.m_texBattleResourcesPics[VQ.C(18124)] : g.m_texBattleResourcesPics[VQ.C(18128)];
            FastTexture foodIcon = isOrder ? g.m_texBattleResourcesPics[VQ.C(18132)] : g.m_texBattleResourcesPics[VQ.C(18136)];
            int betterExtraResource = isOrder ? Global.Consts.Battle.StartBonuses.Better.Faith : Global.Consts.Battle.StartBonuses.Better.Rage;
            int betterExtraFood = isOrder ? Global.Consts.Battle.StartBonuses.Better.OrderFood : Global.Consts.Battle.StartBonuses.Better.ChaosFood;
            int bestExtraFood = isOrder ? Global.Consts.Battle.StartBonuses.Best.OrderFood : Global.Consts.Battle.StartBonuses.Best.ChaosFood;
            Color eInfoTextColour = isOrder ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;
            // The WD amounts are not registered in ahq; C places them on every update instead.
            this.betterStartExtraResource = new WD(World, resourceIcon, b.FontSmall, eInfoTextColour, betterExtraResource, r + VQ.C(18140));
            this.betterStartExtraFood = new WD(World, foodIcon, b.FontSmall, eInfoTextColour, betterExtraFood, r + VQ.C(18144));
            this.bestStartExtraFood = new WD(World, foodIcon, b.FontSmall, eInfoTextColour, bestExtraFood, r + VQ.C(18148));
            this.extraResourcesText = World.Hud.C();
            this.extraResourcesText.set_L(b.FontSmall);
            // The text is a fixed prefix followed by the side's text entry.
            this.extraResourcesText.set_L(string.Concat(UQ.C(3722), (!isOrder) ? SharedState.Texts.C(UQ.C(12390)) : SharedState.Texts.C(UQ.C(12377))));
            this.extraResourcesText.Q();
            this.extraResourcesText.set_E(r + VQ.C(18152));
            this.extraResourcesText.set_G(XP.D(VQ.cte(18156)));
            this.extraResourcesText.set_F(isOrder ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour);
            // titleOffsetY is shared by all three titles, so on each side they sit at one height
            // relative to their buttons.
            XP titleOffsetY = isOrder ? XP.C(XP.D(VQ.C(18160)), Stage.FixNoStretch) : XP.C(XP.D(VQ.C(18164)), Stage.FixNoStretch);
            // Titles are placed from each button entity's position as it stands now; the C call at
            // the end of the constructor then sets those entity positions.
            this.normalStartTitle.set_D(ZP.L(this.BtnNormalStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(18168)), Stage.FixNoStretch), titleOffsetY)));
            this.betterStartTitle.set_D(ZP.L(this.BtnBetterStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(18172)), Stage.FixNoStretch), titleOffsetY)));
            // The currency image's x adds a term built from the title's get_H and get_G, so it
            // depends on the title's text and scale set above.
            this.betterStartCurrencyImage.set_D(ZP.L(this.BtnBetterStart.Entity.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(18176)), Stage.FixNoStretch), XP.D(XP.C(this.betterStartTitle.get_H(), this.betterStartTitle.get_G()), XP.D(VQ.C(18180)))), XP.C(XP.D(VQ.C(18184)), Stage.FixNoStretch))));
            // Each diamond price is placed from its currency image's position, so the image must
            // be placed first; the offset differs by side.
            this.betterStartDiamondsText.set_D(ZP.L(this.betterStartCurrencyImage.get_D(), (!isOrder) ? new ZP(XP.C(XP.D(VQ.C(18196)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(18200)), Stage.FixNoStretch)) : new ZP(XP.C(XP.D(VQ.C(18188)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(18192)), Stage.FixNoStretch))));
            this.bestStartTitle.set_D(ZP.L(this.BtnBestStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(18204)), Stage.FixNoStretch), titleOffsetY)));
            this.bestStartCurrencyImage.set_D(ZP.L(this.BtnBestStart.Entity.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(18208)), Stage.FixNoStretch), XP.D(XP.C(this.bestStartTitle.get_H(), this.bestStartTitle.get_G()), XP.D(VQ.C(18212)))), XP.C(XP.D(VQ.C(18216)), Stage.FixNoStretch))));
            this.bestStartDiamondsText.set_D(ZP.L(this.bestStartCurrencyImage.get_D(), (!isOrder) ? new ZP(XP.C(XP.D(VQ.C(18228)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(18232)), Stage.FixNoStretch)) : new ZP(XP.C(XP.D(VQ.C(18220)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(18224)), Stage.FixNoStretch))));
            // Each title, currency image and diamond text is registered in ahq with its own
            // button; the normal button has only its title.
            ahq.C(this.normalStartTitle, this.normalStartButton);
            ahq.C(this.betterStartTitle, this.betterStartButton);
            ahq.C(this.betterStartCurrencyImage, this.betterStartButton);
            ahq.C(this.betterStartDiamondsText, this.betterStartButton);
            ahq.C(this.bestStartTitle, this.bestStartButton);
            ahq.C(this.bestStartCurrencyImage, this.bestStartButton);
            ahq.C(this.bestStartDiamondsText, this.bestStartButton);
            // Runs this class's own C(XP) once, so the buttons and their extras have positions
            // before the first real update.
            this.C(XP.D(VQ.cte(18236)));
        }

        public ZD BtnNormalStart
        {
            get
            {
                return this.btnNormalStart;
            }
            private set
            {
                this.btnNormalStart = value;
            }
        }

        public ZD BtnBetterStart
        {
            get
            {
                return this.btnBetterStart;
            }
            private set
            {
                this.btnBetterStart = value;
            }
        }

        public ZD BtnBestStart
        {
            get
            {
                return this.btnBestStart;
            }
            private set
            {
                this.btnBestStart = value;
            }
        }

        /// <summary>
        /// With a true all three buttons get enabled textures and state and the currency images get
        /// the matching texture; false gives the disabled set. Unlike the constructor, where
        /// get_F() true chose disabled textures, here true chooses enabled ones.
        /// </summary>
        private void F(bool a)
        {
            this.normalStartButton.set_L(a ? this.aib.m_texBtnEmpty[VQ.C(17888)] : this.aib.m_texBtnEmptyDisabled[VQ.C(17892)]);
            this.BtnNormalStart.set_C(a);
            this.betterStartButton.set_L(a ? this.aib.m_texBtnEmpty[VQ.C(17896)] : this.aib.m_texBtnEmptyDisabled[VQ.C(17900)]);
            this.BtnBetterStart.set_C(a);
            this.bestStartButton.set_L(a ? this.aib.m_texBtnEmpty[VQ.C(17904)] : this.aib.m_texBtnEmptyDisabled[VQ.C(17908)]);
            this.BtnBestStart.set_C(a);
            this.betterStartCurrencyImage.set_L(this.aib.m_texCurrency[a ? VQ.C(17912) : VQ.C(17916)]);
            this.bestStartCurrencyImage.set_L(this.aib.m_texCurrency[a ? VQ.C(17920) : VQ.C(17924)]);
        }
        public override void C(XP a)
        {
            // DG's update runs first, so the DKs and Layout are done before the buttons move.
            base.C(a);
            // With get_F() true the buttons follow cvf(): a DK with the matching item and get_C()
            // set gives one constant, any other case the second. With get_F() false a fixed
            // constant decides on every update.
            if (this.get_F())
            {
                this.F(base.cvf());
            }
            else
            {
                this.F(VQ.C(17928) != 0);
            }
            // The three buttons are placed at fixed offsets from BG's get_F value, reached by the
            // cast over DG's bool get_F.
            this.BtnNormalStart.Entity.set_D(ZP.L(((BG)this).get_F(), new ZP(XP.C(XP.D(VQ.C(17932)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17936)), Stage.FixNoStretch))));
            this.BtnBetterStart.Entity.set_D(ZP.L(((BG)this).get_F(), new ZP(XP.C(XP.D(VQ.C(17940)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17944)), Stage.FixNoStretch))));
            this.BtnBestStart.Entity.set_D(ZP.L(((BG)this).get_F(), new ZP(XP.C(XP.D(VQ.C(17948)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17952)), Stage.FixNoStretch))));
            // The extra amounts and text are placed from button positions set just above in this
            // call, so they follow this update's positions.
            this.betterStartExtraResource.set_C(ZP.L(this.BtnBetterStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(17956)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17960)), Stage.FixNoStretch))));
            this.betterStartExtraFood.set_C(ZP.L(this.BtnBetterStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(17964)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17968)), Stage.FixNoStretch))));
            this.bestStartExtraFood.set_C(ZP.L(this.BtnBestStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(17972)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17976)), Stage.FixNoStretch))));
            this.extraResourcesText.set_D(ZP.L(this.BtnBestStart.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(17980)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17984)), Stage.FixNoStretch))));
            // Each ZD reads get_D after the set_D calls above, so it gets this update's position
            // before D() runs.
            this.BtnNormalStart.C(this.BtnNormalStart.Entity.get_D());
            this.BtnNormalStart.D();
            this.BtnBetterStart.C(this.BtnBetterStart.Entity.get_D());
            this.BtnBetterStart.D();
            this.BtnBestStart.C(this.BtnBestStart.Entity.get_D());
            this.BtnBestStart.D();
            // ahq.D() runs last, after every button has its position for this update.
            ahq.D();
        }
    }
}
