/*
 * Builds the sprites for one resource slot from pooled labels, and later moves and recolours them.
 * The constructor picks one of three layouts from the side, the slot index and the stars flag. The
 * layouts are a main sprite with a cap, a main sprite surrounded by one sprite per mission star,
 * or a stack of layered level sprites handed to the nested CI. Each extra sprite is registered
 * with an OJ animator against the main sprite. The main sprite is then wrapped in a button, and
 * the later position and colour calls find that button in the shared UG list at position _index.
 */
using System.Collections.Generic;
using UnityEngine;
using static Global;
namespace A
{
    public sealed class DI
    {
        protected Game _game;
        protected FastTexture _texResourceBase;
        protected FastTexture _texResourcePrev;
        protected FastTexture _texResourceCap;
        /// <summary>
        /// Filled only in the stars layout, with one label per star in star order.
        /// </summary>
        protected List<TB> _texResourceFaithElements;
        protected UG _resourceInitAnimations;
        protected OJ _animator;
        /// <summary>
        /// Created only in the layered layout and null in the other two, so the colour method may
        /// reach CI only for layered slots.
        /// </summary>
        protected CI _divineElements;
        /// <summary>
        /// True only on the Order side at one fixed index. Together with _getStarsControl it picks
        /// both the constructor layout and the branch taken by the colour method.
        /// </summary>
        protected bool _useFaithCapElements;
        protected int _index;
        protected bool _getStarsControl;
        protected ZP _origin;
        /// <summary>
        /// Star offsets from the origin, one table per side. The star loop reads entry i for each
        /// star, so each table needs at least Consts.Campaign.MaxStars entries.
        /// </summary>
        protected ZP[] _starsAnimPosOrder;
        protected ZP[] _starsAnimPosEarth;

        /// <summary>
        /// конструктор элемента интерфейса ресурса
        /// </summary>
        public DI(DC world, Game game, UG animations, AudioClip clickSound, int index,
            FastTexture[] textures, ZP origin, bool isGetStars, int zOrderLeftAndBot)
        {
            _animator = new OJ();

            // The tables hold unscaled offsets; they are multiplied by Stage.FixNoStretch only
            // when a star is placed.
            ZP[] starsOrder = new ZP[VQ.C(28844)];
            starsOrder[VQ.C(28848)] = new ZP(XP.D(VQ.C(28852)), XP.D(VQ.C(28856)));
            starsOrder[VQ.C(28860)] = new ZP(XP.D(VQ.C(28864)), XP.D(VQ.C(28868)));
            starsOrder[VQ.C(28872)] = new ZP(XP.D(VQ.C(28876)), XP.D(VQ.C(28880)));
            starsOrder[VQ.C(28884)] = new ZP(XP.D(VQ.C(28888)), XP.D(VQ.C(28892)));
            starsOrder[VQ.C(28896)] = new ZP(XP.D(VQ.C(28900)), XP.D(VQ.C(28904)));
            _starsAnimPosOrder = starsOrder;

            ZP[] starsEarth = new ZP[VQ.C(28908)];
            starsEarth[VQ.C(28912)] = new ZP(XP.D(VQ.C(28916)), XP.D(VQ.C(28920)));
            starsEarth[VQ.C(28924)] = new ZP(XP.D(VQ.C(28928)), XP.D(VQ.C(28932)));
            starsEarth[VQ.C(28936)] = new ZP(XP.D(VQ.C(28940)), XP.D(VQ.C(28944)));
            starsEarth[VQ.C(28948)] = new ZP(XP.D(VQ.C(28952)), XP.D(VQ.C(28956)));
            starsEarth[VQ.C(28960)] = new ZP(XP.D(VQ.C(28964)), XP.D(VQ.C(28968)));
            _starsAnimPosEarth = starsEarth;

            _game = game;
            _index = index;
            _getStarsControl = isGetStars;
            _resourceInitAnimations = animations;
            _origin = origin;
            // The main sprite is drawn first. Every later sprite is placed relative to the same
            // origin and the same z-order base.
            TB mainElement = world.LabelPool.C();

            mainElement.set_E(zOrderLeftAndBot);
            mainElement.set_D(origin);
            List<PJ> missionsList;
            bool isOrcTwoMission = false;
            _useFaithCapElements = false;
            // realIndex is used only by the stars layout to pick the mission. Order slots are
            // shifted by a fixed amount; Chaos slots use the index unchanged.
            var realIndex = index;
            if (_game.SharedState.Side == ESide.Order)
            {
                missionsList = _game.SharedState.OrderMissionLists;
                // Depends only on the remainder of the slot index, so it repeats on a fixed period
                // of slots. In the stars and layered layouts it adds the bonus sprite or the two
                // sub animations.
                isOrcTwoMission = index % VQ.C(28984) == VQ.C(28988);
                _useFaithCapElements = index == VQ.C(28992);
                realIndex -= VQ.C(28996);
            }
            else
            {
                missionsList = _game.SharedState.ChaosMissionLists;
                isOrcTwoMission = index % VQ.C(29000) == VQ.C(29004);
            }

            if (_useFaithCapElements)
            {
                // The cap is drawn one fixed z step above the main sprite, with a vertical offset
                // scaled by FixNoStretch, and follows it through the animator.
                mainElement.set_L(textures[VQ.C(29008)]);
                mainElement.N();
                TB capElement = world.LabelPool.C();
                capElement.set_L(textures[VQ.C(29012)]);
                capElement.N();
                capElement.set_E(zOrderLeftAndBot + VQ.C(29016));
                capElement.set_D(ZP.L(origin, new ZP(XP.D(VQ.C(29020)), XP.C(XP.D(VQ.C(29024)), Stage.FixNoStretch))));
                _animator.C(capElement, mainElement);
            }
            else if (isGetStars)
            {
                _texResourceFaithElements = new List<TB>();
                _texResourceBase = textures[VQ.C(29028)];
                _texResourcePrev = textures[VQ.C(29032)];
                bool isStarActivated = false;

                for (int i = 0; i < Global.Consts.Campaign.MaxStars; ++i)
                {
                    TB element = world.LabelPool.C();

                    // A star whose mission flag is true gets the previous texture. A star whose
                    // flag is false gets the base texture and marks the slot as activated, which
                    // later picks the main texture. For example, flags true, true, false give two
                    // previous-texture stars, one base star and the activated main texture.
                    if (missionsList[realIndex].get_C()[i].get_C())
                    {
                        element.set_L(_texResourcePrev);
                    }
                    else
                    {
                        element.set_L(_texResourceBase);
                        isStarActivated = true;
                    }
                    element.N();

                    // Neighbouring stars get different z offsets from the parity of i, so
                    // overlapping stars stack in a fixed order.
                    bool isSecondStar = i % VQ.C(29048) == VQ.C(29052);
                    element.set_E(isSecondStar ? zOrderLeftAndBot + VQ.C(29056) : zOrderLeftAndBot + VQ.C(29060));
                    var starsAnimPos = game.SharedState.Side == ESide.Order ? _starsAnimPosOrder[i] : _starsAnimPosEarth[i];
                    element.set_D(ZP.L(origin, new ZP(XP.C(starsAnimPos.cmr, Stage.FixNoStretch),
                        XP.C(starsAnimPos.cms, Stage.FixNoStretch))));

                    _texResourceFaithElements.Add(element);
                }

                mainElement.set_L(textures[isStarActivated ? VQ.C(29072) : VQ.C(29076)]);
                mainElement.N();

                // Stars are registered only after the main texture is set, and in star order, so
                // the animator holds them in the same order as _texResourceFaithElements.
                for (int i = 0; i < Consts.Campaign.MaxStars; ++i)
                {
                    _animator.C(_texResourceFaithElements[i], mainElement);
                }

                if (isOrcTwoMission)
                {
                    TB bonusElement = world.LabelPool.C();
                    bonusElement.set_L(textures[VQ.C(29088)]);
                    bonusElement.N();
                    bonusElement.set_E(zOrderLeftAndBot + VQ.C(29092));
                    bonusElement.set_D(ZP.L(origin, new ZP(XP.D(VQ.C(29096)), XP.C(XP.D(VQ.C(29100)), Stage.FixNoStretch))));

                    _animator.C(bonusElement, mainElement);
                }
            }
            else
            {
                // Here the main sprite gets its own z offset above the base. subCap, base and cap
                // share the origin and differ only in texture and z-order.
                mainElement.set_L(textures[VQ.C(29104)]);
                mainElement.N();
                mainElement.set_E(zOrderLeftAndBot + VQ.C(29108));

                TB subCapElement = world.LabelPool.C();
                subCapElement.set_L(textures[VQ.C(29112)]);
                subCapElement.N();
                subCapElement.set_E(zOrderLeftAndBot + VQ.C(29116));
                subCapElement.set_D(origin);

                TB baseElement = world.LabelPool.C();
                baseElement.set_L(textures[VQ.C(29120)]);
                baseElement.N();
                baseElement.set_E(zOrderLeftAndBot);
                baseElement.set_D(origin);

                TB capElement = world.LabelPool.C();
                capElement.set_L(textures[VQ.C(29124)]);
                capElement.N();
                capElement.set_E(zOrderLeftAndBot + VQ.C(29128));
                capElement.set_D(origin);

                TB subBaseAnimation = null;
                TB subCapAnimation = null;
                // Both sub animations are created together or not at all, which is why CI tests
                // only one of them for null.
                if (isOrcTwoMission)
                {
                    subBaseAnimation = world.LabelPool.C();
                    subBaseAnimation.set_L(textures[VQ.C(29132)]);
                    subBaseAnimation.N();
                    subBaseAnimation.set_E(zOrderLeftAndBot + VQ.C(29136));
                    subBaseAnimation.set_D(origin);

                    subCapAnimation = world.LabelPool.C();
                    subCapAnimation.set_L(textures[VQ.C(29140)]);
                    subCapAnimation.N();
                    subCapAnimation.set_E(zOrderLeftAndBot + VQ.C(29144));
                    subCapAnimation.set_D(origin);

                    _animator.C(subBaseAnimation, mainElement);
                    _animator.C(subCapAnimation, mainElement);
                }

                _animator.C(subCapElement, mainElement);
                _animator.C(baseElement, mainElement);
                _animator.C(capElement, mainElement);

                // mainElement goes into CI's subBase parameter, so CI's sub-base update recolours
                // and resizes the clickable main sprite itself.
                _divineElements = new CI(baseElement, capElement, mainElement, subCapElement, subBaseAnimation, subCapAnimation);
            }

            // Every layout ends here. The main sprite becomes the button, and adding it to the UG
            // list is what the later lookups by _index rely on.
            ZD button = AE.C(mainElement);
            button.FloatValue = XP.D(index);
            button.ClickSound = clickSound;

            _resourceInitAnimations.C(button);
        }

        /// <summary>
        /// Changing this flag after construction does not rebuild any sprites; it only switches the
        /// branch of the colour method.
        /// </summary>
        public bool get_C()
        {
            return _getStarsControl;
        }

        public void set_C(bool a)
        {
            _getStarsControl = a;
        }
        
        /// <summary>
        /// Places the button entity at the origin combined with b through ZP.J, offset by a through
        /// ZP.L. It then calls the animator's D so the registered sprites are updated after the
        /// move.
        /// </summary>
        public void C(ZP a, XP b)
        {
            _resourceInitAnimations.get_C()[_index].Entity.set_D(ZP.L(ZP.J(_origin, b), a));
            _animator.D();
        }
        /// <summary>
        /// Layered slots pass all three values to CI. The other two layouts set the colour directly
        /// and combine each entity's G with percentAmount, first for the button entity and then for
        /// every animation held by _animator.
        /// </summary>
        public void C(XP faithCountNormilized, XP percentAmount, Color resourceColor)
        {
            if (!_getStarsControl && !_useFaithCapElements)
            {
                _divineElements.C(faithCountNormilized, percentAmount, resourceColor);
            }
            else
            {
                _resourceInitAnimations.get_C()[_index].Entity.set_F(resourceColor);
                K entity = _resourceInitAnimations.get_C()[_index].Entity;
                entity.set_G(XP.C(entity.get_G(), percentAmount));
                foreach (OJ.MJ animation in _animator.get_C())
                {
                    animation.get_C().set_F(resourceColor);
                    K animationEntity = animation.get_C();
                    animationEntity.set_G(XP.C(animationEntity.get_G(), percentAmount));
                }

                _animator.D();
            }
        }
        /// <summary>
        /// Holds the layered sprites of one slot and recomputes their levels on each colour update
        /// from the normalized count f and the amount d.
        /// </summary>
        public sealed class CI
        {
            public TB _baseLevelFaithRes;

            public TB _capLevelFaithRes;

            public TB _subBaseLevelFaithRes;

            public TB _subCapLevelFaithRes;

            public TB _subBaseAnimation;

            public TB _subCapAnimation;

            /// <summary>
            /// Both scales are fed f on every update. Base and cap levels read _faithScale; the
            /// sub-cap level reads _subFaithScale.
            /// </summary>
            public OM _faithScale = new OM();

            public OM _subFaithScale = new OM();

            /// <summary>
            /// таблица для апдейта элемента ресурса Веры
            /// </summary>
            public CI(TB @base, TB cap, TB subBase, TB subCap, TB subBaseAnimation, TB subCapAnimation)
            {
                _baseLevelFaithRes = @base;
                _capLevelFaithRes = cap;
                _subBaseLevelFaithRes = subBase;
                _subCapLevelFaithRes = subCap;
                _subBaseAnimation = subBaseAnimation;
                _subCapAnimation = subCapAnimation;
            }

            public void C(XP f, XP d, Color color)
            {
                // dal runs before any level is read, so the formulas below always see this call's
                // f.
                _faithScale.dal(f, XP.D(VQ.cte(29148)));
                _subFaithScale.dal(f, XP.D(VQ.cte(29152)));
                _baseLevelFaithRes.set_F(color);
                _capLevelFaithRes.set_F(color);
                _subBaseLevelFaithRes.set_F(color);
                _subCapLevelFaithRes.set_F(color);

                // Base and cap levels use the same formula, except that the cap's input is
                // _faithScale shifted by a constant. The cap therefore tracks the base with a
                // fixed offset in its input.
                _baseLevelFaithRes.set_C(XP.E(XP.D(VQ.cte(29156)),
                    XP.C(CQ.E(CQ.G(XP.C(_faithScale.get_C(), CQ.cnb)), XP.D(VQ.C(29160))), XP.D(VQ.cte(29164)))));

                _capLevelFaithRes.set_C(XP.E(XP.D(VQ.cte(29168)), XP.C(
                    CQ.E(CQ.G(XP.C(XP.E(_faithScale.get_C(), XP.D(VQ.cte(29172))), CQ.cnb)),
                        XP.D(VQ.C(29176))), XP.D(VQ.cte(29180)))));

                // The base's J is changed with XP.E and the cap's J with XP.F, by the same amount
                // proportional to f, each starting from its current J.
                var transitionFaith = _baseLevelFaithRes;
                transitionFaith.set_J(XP.E(transitionFaith.get_J(), XP.C(f, XP.D(VQ.cte(29184)))));
                var reverseTransitionFaith = _capLevelFaithRes;
                reverseTransitionFaith.set_J(XP.F(reverseTransitionFaith.get_J(), XP.C(f, XP.D(VQ.cte(29188)))));

                // Each G is built from d and the square of the sprite's own C value set just
                // above, so these lines must follow the set_C calls.
                _baseLevelFaithRes.set_G(XP.E(d, XP.C(XP.C(XP.C(XP.D(VQ.C(29192)), _baseLevelFaithRes.get_C()),
                    _baseLevelFaithRes.get_C()), XP.D(VQ.cte(29196)))));
                _capLevelFaithRes.set_G(XP.E(d, XP.C(XP.C(XP.C(XP.D(VQ.C(29200)), _capLevelFaithRes.get_C()),
                    _capLevelFaithRes.get_C()), XP.D(VQ.cte(29204)))));

                // The sub-base level is a fixed value on every call; only the sub-cap level
                // depends on _subFaithScale.
                _subBaseLevelFaithRes.set_C(XP.D(VQ.C(29208)));
                _subCapLevelFaithRes.set_C(CQ.E(CQ.G(
                    XP.C(XP.C(XP.E(_subFaithScale.get_C(), XP.D(VQ.cte(29212))), CQ.cnb),
                        XP.D(VQ.C(29216)))), XP.D(VQ.C(29220))));

                // The sub-cap's C must already be set here, because the sub-base G is scaled by d
                // times a factor taken from it. The sub-cap then copies the result, so both share
                // one G.
                TB subBase = _subBaseLevelFaithRes;
                subBase.set_G(XP.C(subBase.get_G(), XP.C(d,
                    XP.E(XP.D(VQ.C(29224)), XP.C(_subCapLevelFaithRes.get_C(), XP.D(VQ.cte(29228)))))));
                _subCapLevelFaithRes.set_G(_subBaseLevelFaithRes.get_G());

                // When present, the sub animations mirror the sub levels just computed, in colour,
                // C and G.
                if (_subBaseAnimation != null)
                {
                    _subBaseAnimation.set_F(color);
                    _subCapAnimation.set_F(color);
                    _subBaseAnimation.set_C(_subBaseLevelFaithRes.get_C());
                    _subBaseAnimation.set_G(_subBaseLevelFaithRes.get_G());

                    _subCapAnimation.set_C(_subCapLevelFaithRes.get_C());
                    _subCapAnimation.set_G(_subCapLevelFaithRes.get_G());
                }
            }
        }
    }
}
