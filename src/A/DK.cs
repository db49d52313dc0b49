/*
 * Builds and drives one power-up entry of the DG menu: a powerup element with star, price, timer,
 * selection and spell elements around it, plus a button registered in menu.PowerupButtons. The
 * constructor derives the gold price, the timer start and a drop period from cost, duration and
 * elapsed, creates every element at an offset from depth, lays them out with UpdateLayout and then
 * attaches them to the powerup. Update, called with the panel position, moves everything,
 * refreshes alphas and the timer ring, and lowers CostGold when timer.dal and CanPurchase both
 * hold. Configure, SetActive and SetInactive reset price or purchase state.
 */
using UnityEngine;

namespace A
{
    public sealed class DK
    {
        private readonly DC world;
        private readonly UM texts;

        private readonly DG menu;
        private readonly TB powerup;
        private readonly TB starsicon;
        private readonly TB pricepanel;
        private readonly TB pricepanelback;
        private readonly TB starspanel;
        private readonly TB icongold;
        private readonly TB selection;
        private readonly TB timerring;
        private readonly TB timermarker;
        private readonly TB timermarkertop;
        private readonly WB pricegold;
        private readonly WB reqstars;
        private readonly WB spell;

        private readonly ESide side;
        private ZP powerupcenterpos;

        private readonly OJ attachments;
        private int duration;
        private readonly ZD powerupbutton;

        private readonly OM timer;
        private XP dropperiod;
        private bool diamondSkip;
        private bool diamondPurchase;

        public DK(Game game, CommonElements commel, DG menu,
            EMarketplaceItem ePowerup, int num, int stars,
            int cost, int costdiamonds, int duration, XP elapsed, int depth)
        {
            // attachments and timer are created first because the price calculation below already
            // writes into timer.
            this.attachments = new OJ();
            this.timer = new OM();

            // texts must be set before ConfigureSpell runs at the end of element setup.
            this.world = game.World;
            this.texts = game.SharedState.Texts;

            this.Sold = VQ.C(45224) != 0;

            this.menu = menu;
            this.EMarketItem = ePowerup;
            this.PowerupNum = num;
            this.duration = duration;
            this.StarsRequired = stars;
            this.CostDiamonds = costdiamonds;

            // duration is a divisor here without a guard, unlike in Configure, which replaces the
            // price when duration is at or below its threshold.
            XP exactcost = XP.C(XP.D(cost),
                XP.F(XP.D(VQ.C(45228)),
                    XP.D(CQ.D(elapsed, XP.D(duration)), XP.D(duration))));
            // The integer gold price is rounded from exactcost, and the timer start below is derived
            // from both of them.
            this.CostGold = CQ.dfs(exactcost);
            this.timer.set_C(XP.F(XP.D(VQ.cte(45232)), XP.F(exactcost, XP.D(this.CostGold))));
            this.dropperiod = XP.D(XP.D(duration), XP.D(cost));
            // The field, not the DiamondPurchase property, is assigned here: the property would
            // run ConfigureSpell, which needs spell, and spell is created only later.
            this.diamondPurchase = stars == VQ.C(45236);

            // side selects one of two offset pairs for starspanel, pricepanel and spell in
            // UpdateLayout.
            this.side = Marketplace.C(ePowerup);

            // Each element comes from world.LabelPool or world.Hud and gets depth plus its own
            // constant through set_E; only pricepanelback gets depth unchanged.
            this.powerup = world.LabelPool.C();
            this.powerup.set_L(menu.TexPowerupPics[num]);
            this.powerup.N();
            this.powerup.set_G(XP.D(VQ.cte(45240)));
            this.powerup.set_E(depth + VQ.C(45244));

            this.starspanel = world.LabelPool.C();
            this.starspanel.set_L(menu.TexPowerupsPanelPics[VQ.C(45248)]);
            this.starspanel.N();
            this.starspanel.set_E(depth + VQ.C(45252));

            this.starsicon = world.LabelPool.C();
            this.starsicon.set_L(menu.TexPowerupsPanelPics[VQ.C(45256)]);
            this.starsicon.N();
            this.starsicon.set_E(depth + VQ.C(45260));

            // Text elements get set_L twice, first with the font and then with the string; Q runs
            // after text and colour are in place.
            this.reqstars = world.Hud.C();
            this.reqstars.set_L(commel.FontSmall);
            this.reqstars.set_L(StarsRequired.ToString());
            this.reqstars.set_G(Global.Consts.Campaign.PowerupsPanel.StarsRequiredTextScale);
            this.reqstars.set_F(Global.Consts.UI.FontColour.OrderStarsRequired);
            this.reqstars.Q();
            this.reqstars.set_E(depth + VQ.C(45264));

            this.pricepanelback = world.LabelPool.C();
            this.pricepanelback.set_L(menu.TexPowerupsPanelPics[VQ.C(45268)]);
            this.pricepanelback.N();
            this.pricepanelback.set_E(depth);

            this.timerring = world.LabelPool.C();
            this.timerring.set_L(menu.TexPowerupsPanelPics[VQ.C(45272)]);
            this.timerring.N();
            this.timerring.set_E(depth + VQ.C(45276));

            this.timermarker = world.LabelPool.C();
            this.timermarker.set_L(menu.TexPowerupsPanelPics[VQ.C(45280)]);
            this.timermarker.N();
            this.timermarker.set_E(depth + VQ.C(45284));

            this.timermarkertop = world.LabelPool.C();
            this.timermarkertop.set_L(menu.TexPowerupsPanelPics[VQ.C(45288)]);
            this.timermarkertop.N();
            this.timermarkertop.set_E(depth + VQ.C(45292));

            this.pricepanel = world.LabelPool.C();
            this.pricepanel.set_L(menu.TexPowerupsPanelPics[VQ.C(45296)]);
            this.pricepanel.N();
            this.pricepanel.set_E(depth + VQ.C(45300));

            this.selection = world.LabelPool.C();
            this.selection.set_L(menu.TexPowerupsPanelPics[VQ.C(45304)]);
            this.selection.N();
            this.selection.set_E(depth + VQ.C(45308));

            this.icongold = world.LabelPool.C();
            this.icongold.set_L(commel.m_texCurrency[VQ.C(45312)]);
            this.icongold.N();
            this.icongold.set_G(Global.Consts.Campaign.PowerupsPanel.GoldIconScale);
            this.icongold.set_E(depth + VQ.C(45316));

            this.pricegold = world.Hud.C();
            this.pricegold.set_L(commel.FontSmall);
            // pricegold shows the rounded CostGold; Configure and Update rewrite it whenever the
            // price changes.
            this.pricegold.set_L(this.CostGold.ToString());
            this.pricegold.set_G(Global.Consts.Campaign.PowerupsPanel.GoldTextScale);
            this.pricegold.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
            this.pricegold.Q();
            this.pricegold.set_E(depth + VQ.C(45320));

            this.spell = world.Hud.C();
            this.spell.set_L(commel.FontSmall);
            this.spell.set_G(Global.Consts.Campaign.PowerupsPanel.SpellTextScale);
            this.spell.set_E(depth + VQ.C(45324));
            // Runs only now, since it reads spell, texts and both purchase flags, all of which are
            // set by this point.
            ConfigureSpell();

            // FloatValue carries PowerupNum on the button that is then registered with the menu.
            this.powerupbutton = AE.E(this.powerup);
            this.powerupbutton.FloatValue = XP.D(PowerupNum);
            this.menu.PowerupButtons.C(this.powerupbutton);

            // Every element is positioned before the attachments are registered, the same order
            // RefreshPrice follows for the price pair; UpdateLayout's own attachments.D() call
            // runs before any attachment exists.
            this.UpdateLayout();

            this.attachments.C(this.pricepanel, this.powerup);
            this.attachments.C(this.pricepanelback, this.powerup);
            this.attachments.C(this.starspanel, this.powerup);
            this.attachments.C(this.selection, this.powerup);
            this.attachments.C(this.reqstars, this.powerup);
            this.attachments.C(this.icongold, this.powerup);
            this.attachments.C(this.starsicon, this.powerup);
            this.attachments.C(this.pricegold, this.powerup);
            this.attachments.C(this.spell, this.powerup);
        }

        #region Properties
        public EMarketplaceItem EMarketItem { get; private set; }

        public int StarsRequired { get; private set; }

        /// <summary>
        /// Both this setter and the DiamondPurchase setter rebuild the spell text at once, so they
        /// need spell to exist; Available and set_C route through here as well.
        /// </summary>
        public bool DiamondSkip
        {
            get { return this.diamondSkip; }
            set { this.diamondSkip = value; this.ConfigureSpell(); }
        }

        public int PowerupNum { get; private set; }

        /// <summary>
        /// Set by the constructor, Configure and SetActive; Update lowers it by a constant step per
        /// drop.
        /// </summary>
        public int CostGold { get; private set; }

        public int CostDiamonds { get; set; }

        public bool DiamondPurchase
        {
            get { return this.diamondPurchase; }
            set { this.diamondPurchase = value; this.ConfigureSpell(); }
        }

        /// <summary>
        /// Read only by CanPurchase, where it decides the result for a diamond purchase whose gold
        /// cost is above the threshold.
        /// </summary>
        public bool Sold { get; set; }

        /// <summary>
        /// Whether the power-up is switched on for the next battle (GuiController, DG); the
        /// selection frame shows it (DiamondSkip).
        /// </summary>
        public bool Available
        {
            get { return DiamondSkip; }
            set { DiamondSkip = value; }
        }
        #endregion

        #region Letter names
        [System.Runtime.CompilerServices.SpecialName]
        public bool get_C()
        {
            return Available;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            Available = value;
        }

        /// <summary>
        /// DG's name for Configure.
        /// </summary>
        public void C(int cost, int duration, XP elapsed)
        {
            Configure(cost, duration, elapsed);
        }

        /// <summary>
        /// DG's name for Update (the panel position and the elapsed time).
        /// </summary>
        public void C(ZP buttonpanpos, XP elapsed)
        {
            Update(buttonpanpos, elapsed);
        }

        /// <summary>
        /// DG's name for SetActive (an item the player already owns).
        /// </summary>
        public void F()
        {
            SetActive();
        }

        /// <summary>
        /// GuiController: a power-up unlocked with diamonds becomes an owned one.
        /// </summary>
        public void SellForDiamonds()
        {
            SetActive();
        }

        /// <summary>
        /// EndGame: an item the player's stars have just unlocked becomes an owned one.
        /// </summary>
        public void Refresh()
        {
            SetActive();
        }

        /// <summary>
        /// GuiController's name for EMarketItemAsString (the analytics event name).
        /// </summary>
        public string GetEventName()
        {
            return EMarketItemAsString();
        }
        #endregion

        public string EMarketItemAsString()
        {
            // The item type decides where the name comes from: one type value uses Marketplace.D,
            // every other uses Marketplace.cxw.
            EMarketplaceItemType itemtype = Marketplace.cxs(
                this.EMarketItem);
            string name = (int)itemtype != VQ.C(44912) ?
                Marketplace.cxw(this.EMarketItem).ToString() :
                Marketplace.D(this.EMarketItem).ToString();
            return name;
        }

        private void ConfigureSpell()
        {
            // Without diamondPurchase the spell gets the diamond currency colour and one text;
            // with it, it gets the gold colour and one of two texts chosen by diamondSkip.
            this.spell.set_F(!this.diamondPurchase ?
                Global.Consts.UI.FontColour.OrderDiamondsCurrency :
                Global.Consts.UI.FontColour.OrderGoldCurrency);
            this.spell.set_L(!this.diamondPurchase ?
                this.texts.C(UQ.C(7985)) :
                !this.diamondSkip ?
                this.texts.C(UQ.C(10552)) :
                this.texts.C(UQ.C(33510)));

            // Q runs after the new text so that get_H below reads the updated value; set_H then
            // receives CQ.D of that value and SpellTextMaxWidth scaled by Stage.FixX.
            this.spell.Q();
            this.spell.set_H(CQ.D(this.spell.get_H(),
                XP.C(Global.Consts.Campaign.PowerupsPanel
                .SpellTextMaxWidth, Stage.FixX)));
        }

        /// <summary>
        /// Recomputes the price, timer start and drop period for new inputs. Small duration and cost
        /// values get fixed results instead of dividing.
        /// </summary>
        public void Configure(int cost, int duration, XP elapsed)
        {
            // Configure leaves diamondPurchase, StarsRequired and Sold untouched; it refreshes
            // pricegold's text and the price layout itself, because the rounded price may change
            // length.
            this.duration = duration;

            XP reqgold = (duration <= VQ.C(44916)) ? XP.D(VQ.C(44920)) :
                XP.C(XP.D(cost),
                    XP.D(XP.F(XP.D(duration), CQ.D(elapsed, XP.D(duration))), XP.D(duration)));
            this.CostGold = CQ.dfs(reqgold);
            this.timer.set_C(XP.F(XP.D(VQ.cte(44924)), XP.F(reqgold, XP.D(this.CostGold))));
            // Update passes dropperiod to timer.dal, so this value sets how often the price can
            // drop.
            this.dropperiod = (cost <= VQ.C(44928)) ? XP.cmm :
                XP.D(XP.D(this.duration), XP.D(cost));
            this.pricegold.set_L(this.CostGold.ToString());
            this.pricegold.Q();
            this.RefreshPrice();
        }

        /// <summary>
        /// DiamondPurchase picks the constants for the star group and the price group. Where
        /// CanPurchase is false, each price-group element takes its own constant instead. spell
        /// takes starsalpha without a diamond purchase, pricealpha when CanPurchase is false, and a
        /// constant otherwise.
        /// </summary>
        private void UpdatePowerupPanel()
        {
            XP starsalpha = XP.D(!this.DiamondPurchase ? VQ.C(44936) : VQ.C(44932));
            XP pricealpha = XP.D(!this.DiamondPurchase ? VQ.C(44944) : VQ.C(44940));

            this.starspanel.set_C(starsalpha);
            this.starsicon.set_C(starsalpha);
            this.reqstars.set_C(starsalpha);

            this.pricepanelback.set_C(pricealpha);
            this.pricepanel.set_C(pricealpha);

            this.icongold.set_C(!this.CanPurchase() ? XP.D(VQ.C(44948)) : pricealpha);
            this.pricegold.set_C(!this.CanPurchase() ? XP.D(VQ.C(44952)) : pricealpha);
            this.spell.set_C(!this.DiamondPurchase ?
                starsalpha : !this.CanPurchase() ? pricealpha :
                XP.D(VQ.C(44956)));

            this.timerring.set_C(!this.CanPurchase() ? XP.D(VQ.C(44960)) : pricealpha);
            this.timermarker.set_C(!this.CanPurchase() ? XP.D(VQ.C(44964)) : pricealpha);
            this.timermarkertop.set_C(!this.CanPurchase() ? XP.D(VQ.C(44968)) : pricealpha);
        }

        /// <summary>
        /// Assigning DiamondPurchase through the property rebuilds the spell text before the alphas
        /// are recomputed; SetActive also overwrites StarsRequired and CostGold with constants,
        /// while SetInactive keeps CostGold.
        /// </summary>
        public void SetActive()
        {
            this.DiamondPurchase = VQ.C(44972) != 0;
            this.StarsRequired = VQ.C(44976);
            this.CostGold = VQ.C(44980);
            this.UpdatePowerupPanel();
        }

        public void SetInactive()
        {
            this.DiamondPurchase = VQ.C(44984) != 0;
            this.StarsRequired = VQ.C(44988);
            this.UpdatePowerupPanel();
        }

        /// <summary>
        /// powerup is placed first at a fixed point, and every other element is placed relative to
        /// it, except spell, which follows pricepanel; PositionPrice must run after pricepanel has
        /// its position, since it reads it.
        /// </summary>
        public void UpdateLayout()
        {
            this.powerup.set_D(ZP.D(new Vector2(VQ.cte(44992), VQ.cte(44996))));

            this.selection.set_D(ZP.L(this.powerup.get_D(),
                new ZP(XP.C(XP.D(VQ.C(45000)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45004)), Stage.FixNoStretch))));

            this.starspanel.set_D(ZP.L(this.powerup.get_D(),
                (int)this.side != VQ.C(45008) ?
                new ZP(XP.C(XP.D(VQ.C(45020)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45024)), Stage.FixNoStretch)) :
                new ZP(XP.C(XP.D(VQ.C(45012)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45016)), Stage.FixNoStretch))));

            this.pricepanelback.set_D(ZP.L(this.powerup.get_D(),
                new ZP(XP.C(XP.D(VQ.C(45028)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45032)), Stage.FixNoStretch))));

            this.pricepanel.set_D(ZP.L(this.powerup.get_D(),
                (int)this.side != VQ.C(45036) ?
                new ZP(XP.C(XP.D(VQ.C(45048)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45052)), Stage.FixNoStretch)) :
                new ZP(XP.C(XP.D(VQ.C(45040)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45044)), Stage.FixNoStretch))));

            this.PositionPrice();

            this.spell.set_D(ZP.L(this.pricepanel.get_D(),
                (int)this.side != VQ.C(45056) ?
                new ZP(XP.C(XP.D(VQ.C(45068)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45072)), Stage.FixNoStretch)) :
                new ZP(XP.C(XP.D(VQ.C(45060)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45064)), Stage.FixNoStretch))));

            this.starsicon.set_D(ZP.L(this.powerup.get_D(),
                new ZP(XP.C(XP.D(VQ.C(45076)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45080)), Stage.FixNoStretch))));

            this.reqstars.set_D(ZP.L(this.powerup.get_D(),
                new ZP(XP.C(XP.D(VQ.C(45084)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45088)), Stage.FixNoStretch))));

            // powerupcenterpos is kept so Update can recentre the button's screen area on the
            // moved powerup; Update's cast to LB relies on the LB assigned here.
            this.powerupcenterpos = new ZP(XP.D(VQ.C(45092)),
                XP.C(XP.D(VQ.C(45096)), Stage.FixNoStretch));
            this.powerupbutton.Entity.ScreenArea =
                new LB(
                    ZP.L(this.powerup.get_D(), this.powerupcenterpos),
                    XP.C(XP.D(VQ.C(45100)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(45104)), Stage.FixNoStretch));
            this.attachments.D();
        }

        /// <summary>
        /// powerup moves to buttonpanpos plus its PowerupsPos entry; attachments.D() then brings
        /// the attached elements along, the timer ring is redrawn and the price may drop.
        /// </summary>
        public void Update(ZP buttonpanpos, XP elapsed)
        {
            ZP offset = new ZP
			(
				XP.C(XP.D(
					Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].x
				), Stage.FixNoStretch),
				XP.C(XP.D(
					Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].y
				), Stage.FixNoStretch)
			);
            this.powerup.set_D(ZP.L(buttonpanpos, offset));

            // A StarsRequired of zero picks the first set of values, where selection's depends on
            // diamondSkip; any other count uses fixed constants.
            if (this.StarsRequired == 0)
            {
                this.starsicon.set_C(XP.D(VQ.cte(45184)));
                this.reqstars.set_C(XP.D(VQ.cte(45188)));
                this.selection.set_C(XP.D(!this.diamondSkip ? VQ.cte(45196) : VQ.cte(45192)));

                this.pricegold.set_F(Global.Consts.UI.FontColour.CampaignMapOrderText);
                this.icongold.set_G(Global.Consts.Campaign.PowerupsPanel.GoldIconScale);
            }
            else
            {
                this.starsicon.set_C(XP.D(VQ.cte(45200)));
                this.reqstars.set_C(XP.D(VQ.cte(45204)));
                this.icongold.set_C(XP.D(VQ.cte(45208)));
                this.pricegold.set_C(XP.D(VQ.cte(45212)));
                this.selection.set_C(XP.D(VQ.cte(45216)));
            }

            ((LB)this.powerupbutton.Entity.ScreenArea).CenterPos =
                ZP.L(this.powerup.get_D(), this.powerupcenterpos);
            this.UpdatePowerupPanel();
            this.attachments.D();
            this.UpdateTimer();

            // A drop needs both timer.dal(elapsed, dropperiod) and CanPurchase. CostGold then
            // falls by a constant, and RefreshPrice re-centres the pair, since going from 100 to
            // 99 shortens the text that PositionPrice measures.
            if (this.timer
                .dal(elapsed, dropperiod) && this.CanPurchase())
            {
                this.CostGold -= VQ.C(45220);
                this.pricegold.set_L(this.CostGold.ToString());
                this.pricegold.Q();
                this.RefreshPrice();
            }
        }

        #region Private
        /// <summary>
        /// goldwidth, spacing and pricewidth combine into total, and the icon's and the text's
        /// offsets from pricepanel are both derived from total, so the two move as one group when
        /// the text width changes.
        /// </summary>
        private void PositionPrice()
        {
            XP goldwidth = XP.C(this.icongold.get_H(), this.icongold.get_G());
            XP spacing = XP.D(VQ.cte(45108));
            XP pricewidth = XP.C(this.pricegold.get_H(), this.pricegold.get_G());
            XP total = XP.E(XP.E(goldwidth, spacing), pricewidth);

            this.icongold.set_D(ZP.L
                (
                    this.pricepanel.get_D(),
                    new ZP(
                        XP.F(XP.D(XP.F(goldwidth, total), XP.D(VQ.C(45112))),
                            XP.C(XP.D(VQ.C(45116)), Stage.FixNoStretch)),
                        XP.C(XP.D(VQ.C(45120)), Stage.FixNoStretch)
                    )
                ));

            this.pricegold.set_D(ZP.L
                (
                    this.pricepanel.get_D(),
                    new ZP(
                        XP.E(XP.D(XP.F(total, pricewidth), XP.D(VQ.C(45124))),
                            XP.C(XP.D(VQ.C(45128)), Stage.FixNoStretch)),
                        XP.C(XP.D(VQ.C(45132)), Stage.FixNoStretch)
                    )
                ));
        }

        /// <summary>
        /// angle comes from timer.get_C() and two constants. The ring is rotated by angle plus a
        /// constant. Both markers sit at powerup's position offset by a direction built from CQ.G
        /// and CQ.H of angle, combined with radius and scale. scale follows powerup.get_G(), so
        /// ring and markers track the powerup's own value.
        /// </summary>
        private void UpdateTimer()
        {
            XP scale = XP.C(this.powerup.get_G(), XP.D(VQ.cte(45136)));
            XP angle = XP.C(XP.C(this.timer.get_C(), XP.D(VQ.cte(45140))), XP.D(VQ.C(45144)));

            this.timerring.set_D(this.powerup.get_D());
            this.timerring.set_J(XP.E(angle, XP.D(VQ.cte(45148))));
            this.timerring.set_G(scale);

            XP radius = XP.D(VQ.cte(45152));
            ZP direction = new ZP(
                XP.C(XP.D(CQ.G(angle)), Stage.FixNoStretch),
                XP.C(CQ.H(angle), Stage.FixNoStretch));
            ZP markerpos = ZP.L(this.powerup.get_D(), ZP.J(direction, XP.C(radius, scale)));

            this.timermarker.set_D(markerpos);
            this.timermarker.set_J(XP.C(XP.C(this.timer.get_C(), XP.D(VQ.cte(45156))), XP.D(VQ.C(45160))));
            this.timermarker.set_G(scale);

            this.timermarkertop.set_D(markerpos);
            this.timermarkertop.set_J(XP.C(XP.C(XP.D(this.timer.get_C()), XP.D(VQ.cte(45164))), XP.D(VQ.C(45168))));
            this.timermarkertop.set_G(scale);
        }

        /// <summary>
        /// icongold and pricegold are detached, repositioned, then re-attached, so their attachment
        /// reflects the new price layout.
        /// </summary>
        private void RefreshPrice()
        {
            this.attachments.C(this.icongold);
            this.attachments.C(this.pricegold);

            this.PositionPrice();

            this.attachments.C(this.icongold, this.powerup);
            this.attachments.C(this.pricegold, this.powerup);
        }

        /// <summary>
        /// Without a diamond purchase, or with CostGold at or under the threshold, the result is a
        /// fixed constant; otherwise Sold alone decides it. UpdatePowerupPanel and Update both
        /// depend on it.
        /// </summary>
        private bool CanPurchase()
        {
            return (!this.diamondPurchase || this.CostGold <= VQ.C(45172)) ?
                VQ.C(45180) != 0 :
                (this.Sold ? 1 : 0) == VQ.C(45176);
        }
        #endregion
    }
}
