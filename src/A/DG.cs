using System;
using UnityEngine;
using A;
namespace A
{
    // End wave - common for both players.
    public class DG : BG
    {
        /// <summary>
        /// Kept from the constructor's CommonElements; the subclass reads its button and currency
        /// textures from it, and every DK is given it.
        /// </summary>
        protected readonly CommonElements aib;
        private UG powerupButtons;
        private UG startGameplayButtons;
        private FastTexture[] texPowerupPics;
        private FastTexture[] texPowerupsPanelPics;
        private System.Collections.Generic.List<DK> powerups;

        /// <summary>
        /// r is the base depth: every DK is created at r plus one fixed offset.
        /// </summary>
        protected DG(Stage a, CommonElements b, SharedPanelsElements g, int r)
            : base(a, b, XP.C(XP.D(VQ.C(17704)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(17708)), Stage.FixNoStretch), a.Game.SharedState.Texts.C(UQ.C(12344)), b.m_texBtnX, r)
        {
            this.aib = b;
            StartGameplayButtons = new UG(ahp.Stylus, ahp.SoundPlayer);
            // Both groups route their event to the private F(object, EventArgs), so a raise in
            // either group calls C on both groups; the stage's G event is wired to each group's
            // own C.
            StartGameplayButtons.add_C(new System.EventHandler(this.F));
            a.add_G((System.EventHandler)StartGameplayButtons.C);
            PowerupButtons = new UG(ahp.Stylus, ahp.SoundPlayer);
            PowerupButtons.add_C(new System.EventHandler(this.F));
            a.add_G((System.EventHandler)PowerupButtons.C);
            this.TexPowerupPics = g.m_texPowerupPics;
            this.TexPowerupsPanelPics = g.m_texPowerupsPanelPics;
            // Filled in the loop below in index order, so Powerups[i] always holds the DK made
            // from array[i].
            this.Powerups = new System.Collections.Generic.List<DK>();
            EMarketplaceItem[] array;
            // The side picks one of two item tables, each filled by eight assignments; the loop
            // reads array[i] for each i it visits below MaxPowerups, so MaxPowerups must not
            // exceed the table length or the read throws IndexOutOfRangeException.
            if ((int)SharedState.Side == VQ.C(17712))
            {
                array = new EMarketplaceItem[VQ.C(17716)];
                array[VQ.C(17720)] = (EMarketplaceItem)VQ.C(17724);
                array[VQ.C(17728)] = (EMarketplaceItem)VQ.C(17732);
                array[VQ.C(17736)] = (EMarketplaceItem)VQ.C(17740);
                array[VQ.C(17744)] = (EMarketplaceItem)VQ.C(17748);
                array[VQ.C(17752)] = (EMarketplaceItem)VQ.C(17756);
                array[VQ.C(17760)] = (EMarketplaceItem)VQ.C(17764);
                array[VQ.C(17768)] = (EMarketplaceItem)VQ.C(17772);
                array[VQ.C(17776)] = (EMarketplaceItem)VQ.C(17780);
            }
            else
            {
                array = new EMarketplaceItem[VQ.C(17784)];
                array[VQ.C(17788)] = (EMarketplaceItem)VQ.C(17792);
                array[VQ.C(17796)] = (EMarketplaceItem)VQ.C(17800);
                array[VQ.C(17804)] = (EMarketplaceItem)VQ.C(17808);
                array[VQ.C(17812)] = (EMarketplaceItem)VQ.C(17816);
                array[VQ.C(17820)] = (EMarketplaceItem)VQ.C(17824);
                array[VQ.C(17828)] = (EMarketplaceItem)VQ.C(17832);
                array[VQ.C(17836)] = (EMarketplaceItem)VQ.C(17840);
                array[VQ.C(17844)] = (EMarketplaceItem)VQ.C(17848);
            }
            for (int i = VQ.C(17852); i < Global.Consts.Campaign.MaxPowerups; i += VQ.C(17868))
            {
                EMarketplaceItem eMarketplaceItem = array[i];
                // The explicit cast to PK throws InvalidCastException if ItemManager returns
                // another type for this item.
                PK powerup = (PK)SharedState.ItemManager.C(eMarketplaceItem);
                int basePrice = powerup.get_F();
                int price = (int)powerup.get_Price();
                int num2 = powerup.get_G();
                int num3 = num2;
                // For an item whose entry is Available both num2 and num3 are replaced by fixed
                // values; otherwise both keep get_G().
                if (SharedState.ItemManager.C(eMarketplaceItem).Available)
                {
                    num2 = VQ.C(17856);
                    num3 = VQ.C(17860);
                }
                TimeSpan timeSpan = DateTime.Now - powerup.get_E();
                // Elapsed seconds are capped at XP.cmm: if cmm.dfi() were 100, 40 elapsed seconds
                // pass through as 40, while 250 seconds become cmm itself.
                XP elapsed = (timeSpan.TotalSeconds <= XP.cmm.dfi()) ? XP.D(timeSpan.TotalSeconds) : XP.cmm;
                DK item = new DK(ahp, this.aib, this, eMarketplaceItem, i, num2, basePrice, num3, price, elapsed, r + VQ.C(17864));
                this.Powerups.Add(item);
            }
            // Both panel positions scale with Stage.ScreenWidth; their y values go through
            // Stage.FixY.
            this.HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(17872)), XP.C(XP.D(VQ.C(17876)), Stage.FixY));
            this.VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(17880)), XP.C(XP.D(VQ.C(17884)), Stage.FixY));
        }

        public UG PowerupButtons
        {
            get
            {
                return this.powerupButtons;
            }
            private set
            {
                this.powerupButtons = value;
            }
        }

        public UG StartGameplayButtons
        {
            get
            {
                return this.startGameplayButtons;
            }
            private set
            {
                this.startGameplayButtons = value;
            }
        }

        public FastTexture[] TexPowerupPics
        {
            get
            {
                return this.texPowerupPics;
            }
            private set
            {
                this.texPowerupPics = value;
            }
        }

        public FastTexture[] TexPowerupsPanelPics
        {
            get
            {
                return this.texPowerupsPanelPics;
            }
            private set
            {
                this.texPowerupsPanelPics = value;
            }
        }

        public System.Collections.Generic.List<DK> Powerups
        {
            get
            {
                return this.powerups;
            }
            private set
            {
                this.powerups = value;
            }
        }

        /// <summary>
        /// Only when Side and MapNumber both match their constants does GameType decide the result;
        /// in every other case a single fixed constant does. F(EMarketplaceItem) and EG's start
        /// buttons read it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected bool get_F()
        {
            return ((int)SharedState.Side != VQ.C(17612) || SharedState.MapNumber != VQ.C(17616) ? VQ.C(17628) : (((int)SharedState.GameType == VQ.C(17620) ? 1 : 0) == VQ.C(17624) ? 1 : 0)) != 0;
        }
        public void F()
        {
            // Only StartGameplayButtons follows Visible here; E passes Visible to PowerupButtons
            // before calling this.
            StartGameplayButtons.set_D(Visible);
        }
        public bool F(EMarketplaceItem a)
        {
            // When get_F() is false one fixed constant decides for every item; when it is true the
            // result is whether a equals one constant item.
            return (!this.get_F() ? VQ.C(17636) : ((int)a == VQ.C(17632) ? 1 : 0)) != 0;
        }
        public void G()
        {
            // Refunds and clears the selection first, then H sets every DK's flags to fixed
            // values.
            F(SharedState);
            this.H();
        }
        public static void F(SharedState a)
        {
            foreach (System.Collections.Generic.KeyValuePair<EMarketplaceItem, int> current in a.SelectedSpellsWithCostsInGold)
            {
                int value = current.Value;
                // Entries at or below the threshold are skipped but still removed by Clear; an
                // entry of 50 above it is passed to PlayerGold.E and TrackIncome and lowers
                // GoldSpentOnPowerups by 50.
                if (value > VQ.C(17640))
                {
                    a.PlayerGold.E(value);
                    Game.Wrappers.TrackIncome(value, VQ.C(17644) != 0);
                    a.GoldSpentOnPowerups -= value;
                }
            }
            // Clear runs only after the loop, so the collection is not changed while foreach walks
            // it.
            a.SelectedSpellsWithCostsInGold.Clear();
        }
        private void H()
        {
            for (int i = VQ.C(17648); i < Global.Consts.Campaign.MaxPowerups; i += VQ.C(17660))
            {
                // Every DK below MaxPowerups gets the same fixed set_C and Sold values, whatever
                // it held before.
                this.Powerups[i].set_C(VQ.C(17652) != 0);
                this.Powerups[i].Sold = VQ.C(17656) != 0;
            }
        }
        public void I()
        {
            for (int i = VQ.C(17664); i < Global.Consts.Campaign.MaxPowerups; i += VQ.C(17680))
            {
                // Entries with a nonzero StarsRequired are skipped and keep their last prices and
                // elapsed time.
                if (this.Powerups[i].StarsRequired == 0)
                {
                    bool inStartBonus = this.F(this.Powerups[i].EMarketItem);
                    PK sPowerup = (PK)SharedState.ItemManager.C(this.Powerups[i].EMarketItem);
                    // Items in the start bonus get fixed prices in place of PK's get_F and
                    // get_Price.
                    int basePrice = inStartBonus ? VQ.C(17668) : sPowerup.get_F();
                    int price = inStartBonus ? VQ.C(17672) : ((int)sPowerup.get_Price());
                    // An entry whose get_C() holds, that is not Sold and has any nonzero price
                    // gets set_C with a fixed value; with basePrice and price both 0 it keeps its
                    // state.
                    if (this.Powerups[i].get_C() && !this.Powerups[i].Sold && (basePrice != 0 || price != 0))
                    {
                        this.Powerups[i].set_C(VQ.C(17676) != 0);
                    }
                    TimeSpan timeSpan = DateTime.Now - sPowerup.get_E();
                    // Each call recomputes elapsed from DateTime.Now with the same cap as the
                    // constructor.
                    XP elapsed = (timeSpan.TotalSeconds <= XP.cmm.dfi()) ? XP.D(timeSpan.TotalSeconds) : XP.cmm;
                    this.Powerups[i].C(basePrice, price, elapsed);
                }
            }
        }
        /// <summary>
        /// Places the panel's own elements. The base places none; the multiplayer panel places its
        /// start buttons and labels.
        /// </summary>
        public virtual void Layout(float offset)
        {
        }

        // BattlegroundsPanel's names: m_commonElements = aib, Buttons = the panel's attachments
        // (ahq); Enabled = Visible, and Locked while the panel is not shown.
        protected CommonElements m_commonElements
        {
            get { return this.aib; }
        }

        protected BG.Attachments Buttons
        {
            get { return this.ahq; }
        }

        protected bool Enabled
        {
            get { return Visible; }
        }

        protected bool Locked
        {
            get { return !Visible; }
        }
        private void F(object a, EventArgs b)
        {
            // Handles both groups' events, whichever group raised it.
            StartGameplayButtons.C();
            PowerupButtons.C();
        }
        protected override void E()
        {
            // Both groups take the panel's Visible value before J runs.
            this.PowerupButtons.set_D(Visible);
            this.F();
            this.J();
        }
        private void J()
        {
            foreach (DK current in this.Powerups)
            {
                // Only DKs whose item is Available get F(); the rest are left as they are.
                if (SharedState.ItemManager.C(current.EMarketItem).Available)
                {
                    current.F();
                }
            }
        }
        public bool cvf()
        {
            foreach (DK current in this.Powerups)
            {
                // Returns on the first DK whose item equals the constant and whose get_C() holds;
                // with no such DK, or an empty list, the other constant is returned. EG sets its
                // start buttons from this.
                if ((int)current.EMarketItem == VQ.C(17684) && current.get_C())
                {
                    return VQ.C(17688) != 0;
                }
            }
            return VQ.C(17692) != 0;
        }
        public override void C(XP a)
        {
            // base.C(a) runs first; the cast then reaches BG's get_F rather than the bool get_F
            // declared in this class, and every DK gets that value with a.
            base.C(a);
            for (int i = VQ.C(17696); i < Global.Consts.Campaign.MaxPowerups; i += VQ.C(17700))
            {
                this.Powerups[i].C(((BG)this).get_F(), a);
            }
            // A panel that places its own elements (BattlegroundsPanel) does it every frame.
            Layout(a.ToFloat());
        }

        // GuiController's and EndGame's names.

        /// <summary>
        /// Whether the item comes with the start bonus (F(item)); it is then recorded at no cost.
        /// </summary>
        public bool IsIncludedInStartBonus(EMarketplaceItem item)
        {
            return F(item);
        }

        public void UpdateActiveButtons()
        {
            // Passes Visible only to StartGameplayButtons; PowerupButtons is left untouched.
            F();
        }

        /// <summary>
        /// Gives back the gold of the selected power-ups (F(SharedState)) before the selection is
        /// reset.
        /// </summary>
        public void BackupActivePowerups()
        {
            F(SharedState);
        }

        public void ResetActivePowerups()
        {
            // Refunds through F(SharedState), then H resets each DK's flags.
            G();
        }

        public void Refresh()
        {
            // Recomputes prices only for DKs with StarsRequired equal to 0.
            I();
        }

        /// <summary>
        /// EndGame's name for cvf(): where CampaignMap places its hints by cvf(), EndGame asks
        /// whether the right page is shown.
        /// </summary>
        public bool IsShowingRightPage()
        {
            return cvf();
        }

        /// <summary>
        /// Game, when the application comes back from the background: the prices that fall over
        /// time are recomputed (I).
        /// </summary>
        public void ShowFromBackground()
        {
            I();
        }
    }
}
