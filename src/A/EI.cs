/*
 * Runs the scrolling strip of item tabs shown during a battle, on top of the Marketplace base
 * class. The constructor fixes which items appear, and in what order, for the player's side. D
 * then creates the background and one TJ per slot, repeating that order until a minimum count is
 * filled. C(deltaTime) updates the show/hide scroll, the background position and every item each
 * frame. Touch handling tests items against the horizontal offset from cwb. A braking auto-scroll,
 * started by D(EMarketplaceItem) and advanced by C(XP, EMarketplaceItem), moves the strip by the
 * chosen item's distance to the panel anchor and then selects it.
 */
using System;
using UnityEngine;
using static Global;
namespace A
{
    public sealed class EI : Marketplace
    {
        private readonly Battle _battleGameMode;

        public bool IsDragFend = VQ.C(29552) != 0;

        public bool IsSubmit;

        protected EMarketplaceItem _dragItem = (EMarketplaceItem)VQ.C(29556);

        /// <summary>
        /// _firstSpeed is the total distance to scroll, _secondSpeed the amount already passed to
        /// base.E, and _currentSpeed the step for the current frame.
        /// </summary>
        protected float _firstSpeed;

        protected float _currentSpeed;

        protected float _secondSpeed;

        /// <summary>
        /// Progress of a braking scroll; its D() reports when the scroll is finished.
        /// </summary>
        private readonly OM _actBrakeScale;

        private ZP _targetDragPos;

        protected int _zOrder;

        /// <summary>
        /// конструктор панели магазина
        /// </summary>
        public EI(Game game, Battle battle, FI elements)
        {
            _actBrakeScale = new OM();
            _game = game;
            _battleGameMode = battle;
            _marketEntities = _battleGameMode.MarketElements;
            _texPanel = _marketEntities.m_texMarketplacePanel;
            _resources = elements;
            _zOrder = VQ.C(29560);

            // The tab order must be built here, before D() creates items from it.
            C();
        }

        /// <summary>
        /// выбранный фракцией скилл магазина
        /// </summary>
        public EMarketplaceItem get_C()
        {
            return _dragItem;
        }

        /// <summary>
        /// выбранный фракцией скилл магазина
        /// </summary>
        public void set_C(EMarketplaceItem a)
        {
            _dragItem = a;
        }

        /// <summary>
        /// The start panel's name (LJ, when the battle resumes): sets the strip's show/hide
        /// progress, Marketplace.Offset.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP a)
        {
            _reductionScroll.set_C(a);
        }

        public ZP TargetDragPos
        {
            get
            {
                return _targetDragPos;
            }
            set
            {
                _targetDragPos = value;
            }
        }

        /// <summary>
        /// Takes the chosen item's offset from the cwa anchor, negated and divided by Stage.FixX,
        /// so that scrolling by it brings the item to the anchor. If no item matches, _firstSpeed
        /// keeps its earlier value; the brake restarts either way. cwa reads marketBackground, so
        /// D() must have run first.
        /// </summary>
        public void D(EMarketplaceItem marketItem)
        {
            foreach (TJ item in _marketplaceItems)
            {
                if (item.get_C() == marketItem)
                {
                    _firstSpeed = -(item.cyf() - cwa().cmr.dfh()) / Stage.FixX.dfh();
                    break;
                }
            }

            _actBrakeScale.set_C(XP.D(0f));
            _secondSpeed = VQ.cte(29236);
        }

        /// <summary>
        /// Eases the position from a start value toward _firstSpeed as the brake scale advances,
        /// and hands base.E only the part not yet applied. With _secondSpeed at 0 and eased values
        /// 30 then 50, base.E receives 30 then 20. Once the scale has finished, each call sets the
        /// battle input value to 1 and selects marketItem.
        /// </summary>
        public void C(XP deltaTime, EMarketplaceItem marketItem)
        {
            if (!_actBrakeScale.D())
            {
                _actBrakeScale.E(deltaTime, XP.D(VQ.C(29240)));

                _currentSpeed = Mathf.Lerp(VQ.cte(29244), _firstSpeed, _actBrakeScale.get_C().dfh());
                _currentSpeed -= _secondSpeed;

                base.E(_currentSpeed);
                _secondSpeed += _currentSpeed;
            }
            else
            {
                _battleGameMode.BattleInput.set_C(1.0f);

                _dragItem = marketItem;
            }
        }

        /// <summary>
        /// Adds an item to the tab order only when it is PassiveActive, ResourceSkill or blocked in
        /// this battle; any other item is skipped. Blocked items also go into _blockedItems, which
        /// every TJ receives.
        /// </summary>
        protected void E(EMarketplaceItem marketItem)
        {
            EMarketplaceItemType type = Marketplace.cxs(marketItem);
            bool isPassive = type == EMarketplaceItemType.PassiveActive;
            bool isResource = type == EMarketplaceItemType.ResourceSkill;
            bool isBlocked = _battleGameMode.ddw(marketItem);
            if (isPassive || isResource || isBlocked)
            {
                _itemsOrder.Add(marketItem);
            }
            if (isBlocked)
            {
                _blockedItems.Add(marketItem);
            }
        }

        /// <summary>
        /// порядок расположения вкладок
        /// </summary>
        protected void C()
        {
            if (_game.SharedState.Side == ESide.Order)
            {
                E(EMarketplaceItem.ResOne);
                E(EMarketplaceItem.Basilisk);
                E(EMarketplaceItem.BarricadeII);
                E(EMarketplaceItem.Wall);
                E(EMarketplaceItem.ResTwo);
                E(EMarketplaceItem.Tribunal);
                E(EMarketplaceItem.Tank);
                E(EMarketplaceItem.HolyCross);
                E(EMarketplaceItem.BarricadeI);
                if (_game.SharedState.MapNumber >= 1)
                {
                    E(EMarketplaceItem.UnitEarth);
                    E(EMarketplaceItem.UnitSun);
                    E(EMarketplaceItem.UnitWind);
                    E(EMarketplaceItem.HolyTree);
                    E(EMarketplaceItem.CryoPillar);
                    E(EMarketplaceItem.HolyRune);
                    E(EMarketplaceItem.LightningGod);
                    E(EMarketplaceItem.Tower);
                }
            }
            else
            {
                E(EMarketplaceItem.Trap);
                E(EMarketplaceItem.TrapUnlock);
                E(EMarketplaceItem.TrapSabotage);
                E(EMarketplaceItem.ResTwo);
                E(EMarketplaceItem.UnitSlow);
                E(EMarketplaceItem.UnitArcher);
                E(EMarketplaceItem.Execute);
                E(EMarketplaceItem.UnitFast);
                E(EMarketplaceItem.UnitSuicide);
                E(EMarketplaceItem.UnitTank);
                E(EMarketplaceItem.Bomb);
                E(EMarketplaceItem.ResOne);
                E(EMarketplaceItem.Statue);
                E(EMarketplaceItem.UnitMage);
                E(EMarketplaceItem.ExecutesGrid);
                E(EMarketplaceItem.CyanCube);
                E(EMarketplaceItem.Girya);
            }
        }

        /// <summary>
        /// расчёт какую вкладку магазина выбрали
        /// </summary>
        public EMarketplaceSelect C(int x, int y)
        {
            XP xLeftTabMenuInBattleInputWorldSpace = cwb();
            foreach (TJ item in _marketplaceItems)
            {
                bool hit = item.D(xLeftTabMenuInBattleInputWorldSpace, x, y);
                if (hit)
                {
                    if (item.get_C() == EMarketplaceItem.Null || item.get_C() == EMarketplaceItem.Random)
                    {
                        return EMarketplaceSelect.InMarket;
                    }

                    break;
                }
            }

            XP tabsRollRadius = XP.E(TJ.C(XP.D(x), xLeftTabMenuInBattleInputWorldSpace,
                _game.SharedState.Side == ESide.Order),
                XP.C(Global.Consts.Battle.Marketplace.PanelScrollAddY, Stage.FixY));

            if (XP.IsLessOrEqual(tabsRollRadius, XP.D(y)))
            {
                return EMarketplaceSelect.Open;
            }

            return EMarketplaceSelect.Close;
        }

        /// <summary>
        /// определяем какая вкладка выбрана
        /// </summary>
        public bool cwc(int x, int y)
        {
            _marketplaceDrag = null;

            foreach (TJ item in _marketplaceItems)
            {
                bool hit = item.D(cwb(), x, y);
                if (hit)
                {
                    if (item.G())
                    {
                        _marketplaceDrag = item;
                        _dragStartPos = ZP.D(new UnityEngine.Vector2(Convert.ToSingle(x), Convert.ToSingle(y)));
                        return true;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Same as cwc, but any hit item starts a drag, without the G() check.
        /// </summary>
        public bool D(int x, int y)
        {
            _marketplaceDrag = null;

            foreach (TJ item in _marketplaceItems)
            {
                bool hit = item.D(cwb(), x, y);
                if (hit)
                {
                    _marketplaceDrag = item;
                    _dragStartPos = ZP.D(new UnityEngine.Vector2(Convert.ToSingle(x), Convert.ToSingle(y)));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The panel anchor: a third of the screen width across. Vertically it is the screen height
        /// less the background's get_I() taken with 2 through XP.D, moved by the current cwb
        /// offset.
        /// </summary>
        public ZP cwa()
        {
            return new ZP(XP.D(Stage.ScreenWidth / 3), XP.E(XP.F(XP.D(Stage.ScreenHeight),
                XP.D(marketBackground.get_I(), XP.D(2))), cwb()));
        }

        /// <summary>
        /// On the Order side, and on Chaos when the battle's deb() is true, the offset is the
        /// scroll value squared times a fixed scale; a scroll of 0.5 gives 0.25 times that scale.
        /// Otherwise the threshold tests below pick the value, and 0.4 is returned without the
        /// scale when none match.
        /// </summary>
        protected XP cwb()
        {
            if (_game.SharedState.Side == ESide.Order)
            {
                XP orderScale = XP.C(XP.D(VQ.cte(29456)), Stage.FixNoStretch);
                XP orderScroll = XP.C(_reductionScroll.get_C(), _reductionScroll.get_C());
                return XP.C(orderScroll, orderScale);
            }

            XP chaosScale = XP.C(XP.D(VQ.cte(29460)), Stage.FixNoStretch);
            if (_battleGameMode.deb())
            {
                XP chaosScroll = XP.C(_reductionScroll.get_C(), _reductionScroll.get_C());
                return XP.C(chaosScroll, chaosScale);
            }

            // The thresholds are spaced 0.23 apart. Each test passes the scroll, two neighbouring
            // thresholds and a lower pair to the five-argument C or D helper, alternating between
            // the two helpers.
            XP threshold0 = XP.D(0.0f);
            XP threshold1 = XP.D(0.23f);
            XP threshold2 = XP.D(0.46f);
            XP threshold3 = XP.D(0.69f);
            XP threshold4 = XP.D(0.92f);
            XP threshold5 = XP.D(1.15f);
            XP threshold6 = XP.D(1.38f);
            XP threshold7 = XP.D(1.61f);
            XP threshold8 = XP.D(1.84f);
            XP threshold9 = XP.D(2.07f);
            XP threshold10 = XP.D(2.3f);
            XP threshold11 = XP.D(2.53f);
            if (XP.IsGreaterOrEqual(_reductionScroll.get_C(), threshold7))
            {
                return XP.C(C(_reductionScroll.get_C(), threshold6, threshold7, threshold0, threshold1), chaosScale);
            }

            if (XP.IsGreaterOrEqual(_reductionScroll.get_C(), threshold8))
            {
                return XP.C(D(_reductionScroll.get_C(), threshold7, threshold8, threshold1, threshold2), chaosScale);
            }

            if (XP.IsGreaterOrEqual(_reductionScroll.get_C(), threshold9))
            {
                return XP.C(C(_reductionScroll.get_C(), threshold8, threshold9, threshold2, threshold3), chaosScale);
            }

            if (XP.IsGreaterOrEqual(_reductionScroll.get_C(), threshold10))
            {
                return XP.C(D(_reductionScroll.get_C(), threshold9, threshold10, threshold3, threshold4), chaosScale);
            }

            if (XP.IsGreaterOrEqual(_reductionScroll.get_C(), threshold11))
            {
                return XP.C(C(_reductionScroll.get_C(), threshold10, threshold11, threshold4, threshold5), chaosScale);
            }

            return XP.D(0.4f);
        }

        public void D()
        {
            // The background is created before cwa is called, because cwa reads it to place the
            // background itself.
            marketBackground = _game.World.LabelPool.Acquire();
            marketBackground.set_L(_texPanel);
            marketBackground.N();
            marketBackground.set_H(XP.D(Stage.ScreenWidth));
            marketBackground.set_D(cwa());
            marketBackground.set_E(_zOrder);
            // Rounds ItemsCountMin up to a whole multiple of the order's length. With a minimum of
            // 20 and 17 entries, (20 + 16) / 17 = 2, so 34 items are created. An empty order makes
            // this integer division throw.
            int counter = (Global.Consts.UI.Marketplace.ItemsCountMin + ((Marketplace)this).get_C().Count - 1)
                / ((Marketplace)this).get_C().Count * ((Marketplace)this).get_C().Count;
            // Starting from the last entry's type means the first item gets a type gap only if its
            // type differs from the last. This matches the gap placed between repeats of the
            // order.
            EMarketplaceItemType prevGameItemType =
                Marketplace.cxs(_itemsOrder[((Marketplace)this).get_C().Count - 1]);
            _vertPosSkilll = VQ.cte(29524);

            // The counter steps by one, so every slot in the repeated order becomes an
            // item.
            for (int i = 0; i < counter; i++)
            {
                var skillsIndex = i % ((Marketplace)this).get_C().Count;
                var skill = _itemsOrder[skillsIndex];
                var skilType = Marketplace.cxs(skill);
                if (prevGameItemType != skilType)
                {
                    _vertPosSkilll += Global.Consts.UI.Marketplace.ItemTypeSpacing;
                }

                prevGameItemType = skilType;
                // Each item receives its vertical position and a z-order two above the background.
                var newMarketItem = new TJ(_battleGameMode, _game.World, this,
                    _resources, _vertPosSkilll, skill, _blockedItems, _zOrder + 2);
                _marketplaceItems.Add(newMarketItem);
                _vertPosSkilll += Global.Consts.UI.Marketplace.ItemSpacing;
            }
        }

        public void E()
        {
            foreach (TJ item in _marketplaceItems)
            {
                item.cyb();
            }
        }

        /// <summary>
        /// Advances the show/hide scroll, using separate hide and show times, before repositioning
        /// the background and items, so cwa and cwb see this frame's scroll. _animDelayMS is
        /// reduced by deltaTime times 0.4 and bounded against 0 by CQ.C. The base update runs last.
        /// </summary>
        public void C(XP deltaTime)
        {
            bool showSkills = _showSkillsToggle ? true : false;
            _reductionScroll.C(showSkills, deltaTime, Global.Consts.UI.Marketplace.HideTime, Global.Consts.UI.Marketplace.ShowTime);

            marketBackground.set_D(cwa());
            XP delayStep = XP.D(0.4f);
            _animDelayMS = CQ.C(XP.D(0.0f), XP.F(_animDelayMS, XP.C(deltaTime, delayStep)));
            // cwb is computed once per frame and shared, so every item uses the same offset.
            XP leftOffset = cwb();
            foreach (TJ item in _marketplaceItems)
            {
                item.J(deltaTime, leftOffset);
            }

            base.C(deltaTime);
        }
            // Names the battle GUI, the intro and the tutorial use for the members above.
        public void Initialize()
        {
            D();
        }

        public void Refresh()
        {
            E();
        }

        public EMarketplaceItem SelectedItem
        {
            get { return get_C(); }
        }

        public void Select(EMarketplaceItem a)
        {
            D(a);
        }

        public void StartDemo(EMarketplaceItem a)
        {
            D(a);
        }

        public void ScrollTo(XP a, EMarketplaceItem b)
        {
            C(a, b);
        }

        public void PlayDemo(XP a, EMarketplaceItem b)
        {
            C(a, b);
        }

        /// <summary>
        /// 0 once the scroll started by StartDemo/Select has braked to a stop.
        /// </summary>
        public int State
        {
            get { return _actBrakeScale.D() ? 0 : 1; }
        }

        /// <summary>
        /// Items unlocked during this battle (the unlock panel adds them).
        /// </summary>
        public System.Collections.Generic.List<EMarketplaceItem> UnlockedItems { get; } = new System.Collections.Generic.List<EMarketplaceItem>();
    }
}
