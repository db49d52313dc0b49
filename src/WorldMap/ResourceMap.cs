using System;
using System.Collections.Generic;

using UnityEngine;
using A;

namespace WorldMap
{
    /// <summary>
    /// Resource map: the campaign level map with its level buttons and the dotted paths between them.
    /// </summary>
    public sealed class ResourceMap
    {
        /// <summary>
        /// The campaign map.
        /// </summary>
        protected CampaignMap Map;

        /// <summary>
        /// Whether the hint is shown or not.
        /// </summary>
        protected bool HintShown;

        /// <summary>
        /// The hint marker.
        /// </summary>
        protected CH Hint;

        /// <summary>
        /// A second hint marker.
        /// </summary>
        protected CH SecondHint;

        /// <summary>
        /// Timer for refreshing the player information.
        /// </summary>
        protected OM RefreshTimer;

        /// <summary>
        /// The level button group.
        /// </summary>
        protected UG ButtonGroup;

        /// <summary>
        /// The current tint colour.
        /// </summary>
        protected Color CurrColor;

        /// <summary>
        /// The dimmer timer.
        /// </summary>
        protected OM DimmerTimer;

        /// <summary>
        /// Whether it's dimmed or not.
        /// </summary>
        protected bool Dimming;

        /// <summary>
        /// The background brush.
        /// </summary>
        protected TB Background;

        /// <summary>
        /// The level positions.
        /// </summary>
        protected List<ZP> LevelPositions;

        /// <summary>
        /// The level buttons.
        /// </summary>
        protected List<DI> LevelButtons;

        /// <summary>
        /// The dots of each path between two levels.
        /// </summary>
        protected List<List<TB>> PathDots;

        /// <summary>
        /// The unscaled positions of the path dots.
        /// </summary>
        protected List<List<ZP>> PathDotPositions;

        /// <summary>
        /// The tangents of each path.
        /// </summary>
        protected List<SplineTangents> PathTangents;

        /// <summary>
        /// The map offset.
        /// </summary>
        protected ZP MapOffset;

        /// <summary>
        /// The number of the opened battles (which may or may not be won).
        /// </summary>
        protected int OpenedBattleCount;

        /// <summary>
        /// The number of the won battles.
        /// </summary>
        protected int WonBattleCount;

        /// <summary>
        /// The resource map editor handling scroll and zoom.
        /// </summary>
        protected ResourceMapEditor BackgroundEditor;

        /// <summary>
        /// Brush for the information text.
        /// </summary>
        protected WB InfoText;

        /// <summary>
        /// Brush for the player information text.
        /// </summary>
        protected WB InfoPlayer;

        #region Constructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="map">Campaign map.</param>
        /// <param name="primaryGroup">First interface group that blocks scrolling.</param>
        /// <param name="secondaryGroup">Second interface group that blocks scrolling.</param>
        /// <param name="font">Font.</param>
        /// <param name="clickSound">Click sound.</param>
        /// <param name="background">Background texture.</param>
        /// <param name="textures">Level and path textures.</param>
        /// <param name="layer">Base layer.</param>
        public ResourceMap(CampaignMap map, UG primaryGroup, UG secondaryGroup, TO font, AudioClip clickSound,
            FastTexture background, FastTexture[] textures, int layer)
        {
            RefreshTimer = new OM();
            CurrColor = Color.white;
            DimmerTimer = new OM(OM.bwp);
            LevelPositions = new List<ZP>();
            PathDots = new List<List<TB>>();
            PathDotPositions = new List<List<ZP>>();
            PathTangents = new List<SplineTangents>();
            // The offset constants are scaled by the stage fix factors, so the background lines up
            // with level positions that are scaled the same way.
            MapOffset = new ZP(XP.C(XP.D(Global.Consts.Campaign.BattleMap.MapOffset.x), Stage.FixX),
                XP.C(XP.D(Global.Consts.Campaign.BattleMap.MapOffset.y), Stage.FixY));

            Map = map;
            SharedState sharedState = map.Game.SharedState;

            // Set these counts based on the chosen side.
            WonBattleCount = (int) sharedState.Side != VQ.C(9500) ? sharedState.WonChaosMaps : sharedState.WonOrderMaps;
            // The side-dependent battle limit caps how many levels can ever be opened, even after
            // more wins.
            int maxBattleCount = (int) sharedState.Side != VQ.C(9504)
                ? Global.Consts.Campaign.BattleMap.Count
                : Global.Consts.Campaign.BattleMap.Count + VQ.C(9508);
            // Opened levels are the won ones plus a fixed extra count, clamped so the index into
            // the level list stays in range.
            OpenedBattleCount = Math.Min(WonBattleCount + VQ.C(9512), maxBattleCount);

            ButtonGroup = new UG(map.Game.Stylus, map.Game.SoundPlayer);
            ButtonGroup.add_C(new EventHandler(OnButtonGroupEvent));

            // Levels must be created before the start index is computed, because LevelPositions is
            // filled by CreateLevels.
            CreateLevels(map.Game, textures, clickSound, layer + VQ.C(9516));

            map.add_G(new EventHandler(ButtonGroup.C));

            // The scrolling starts at the last opened level.
            int startIndex = (int) sharedState.Side != VQ.C(9520)
                ? LevelPositions.Count - OpenedBattleCount
                : OpenedBattleCount - VQ.C(9524);
            ZP startPos = LevelPositions[startIndex];
            // The editor centres the view on the start position, which needs the already scaled
            // level positions.
            BackgroundEditor = new ResourceMapEditor(map, primaryGroup, secondaryGroup, ButtonGroup, DimmerTimer,
                startPos);

            // Initialize the background.
            Background = map.Game.World.LabelPool.C();
            Background.set_L(background);
            Background.set_H(XP.C(Global.Consts.Campaign.BattleMap.Width, Stage.FixX));
            Background.set_I(XP.C(Global.Consts.Campaign.BattleMap.Height, Stage.FixY));
            Background.set_E(layer);

            // Initialize the information text.
            InfoText = map.Game.World.Hud.C();
            InfoText.set_L(map.CommonElements.FontSmall);
            InfoText.set_F(Global.Consts.UI.FontColour.ChaosMenuInfoTextColour);
            InfoText.set_E(layer + VQ.C(9528));
            InfoText.set_L(string.Concat(map.Game.SharedState.Texts.C(UQ.C(8037)), UQ.C(3527),
                Global.Consts.Version));
            // Q is called after the text is set so that the measured size used by UpdateLayout
            // matches the new string.
            InfoText.Q();
            InfoText.set_G(XP.D(VQ.cte(9532)));
            InfoText.set_C(XP.D(VQ.cte(9536)));
            InfoText.set_J(XP.D(VQ.cte(9540)));

            // Initialize the player information text.
            InfoPlayer = map.Game.World.Hud.C();
            InfoPlayer.set_L(font);
            InfoPlayer.set_F(Global.Consts.UI.FontColour.ChaosMenuInfoTextColour);
            InfoPlayer.set_E(layer + VQ.C(9544));
            InfoPlayer.set_G(XP.D(VQ.cte(9548)));
            InfoPlayer.set_C(XP.D(VQ.cte(9552)));
            InfoPlayer.set_J(XP.D(VQ.cte(9556)));

            // Called once here so the label has text and a width before the first layout pass.
            UpdatePlayerInfo();

            // Shows where the player must select.
            if ((int) sharedState.Side == VQ.C(9560) && WonBattleCount == VQ.C(9564))
            {
                ShowHint(textures[VQ.C(9568)], font, layer, sharedState.Side, sharedState.Texts.C(UQ.C(8052)));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the level button group.
        /// </summary>
        public UG Buttons
        {
            get { return ButtonGroup; }
        }

        /// <summary>
        /// Gets or sets whether the map is dimmed.
        /// </summary>
        public bool Dimmed
        {
            get { return Dimming; }

            set
            {
                Dimming = value;
                // The button group flag is derived from the dimmed state, so dimming and button
                // input stay in step.
                ButtonGroup.set_D((Dimming ? 1 : 0) == VQ.C(8804));
            }
        }

        /// <summary>
        /// Gets the wrappers.
        /// </summary>
        private FQ Wrappers
        {
            get { return Game.Wrappers; }
        }

        #endregion

        /// <summary>
        /// Shows the hint marker on a level.
        /// </summary>
        /// <param name="texture">Hint texture.</param>
        /// <param name="font">Font.</param>
        /// <param name="layer">Layer.</param>
        /// <param name="side">Chosen side.</param>
        /// <param name="text">Hint text.</param>
        public void ShowHint(FastTexture texture, TO font, int layer, ESide side, string text)
        {
            HintShown = VQ.C(8808) != 0;
            Hint = new CH(Map, texture, font, text, layer + VQ.C(8812));

            // The hint goes on the first level of the chosen side's walking order, at one end of
            // the list or the other.
            int index = (int) side != VQ.C(8816) ? LevelPositions.Count - VQ.C(8824) : VQ.C(8820);
            ZP pos = LevelPositions[index];
            Hint.C(pos);
            // The hint is placed with the current scroll and zoom at once, so it does not show at
            // a stale place on its first frame.
            Hint.D(XP.D(VQ.cte(8828)), BackgroundEditor.GetScrollPosition(), Map.Zoom);
        }

        /// <summary>
        /// Updates the player information text.
        /// </summary>
        public void UpdatePlayerInfo()
        {
            string playerId = Map.Game.SharedState.PlayerID;
            string text = string.Concat(Map.Game.SharedState.Texts.C(UQ.C(8009)), UQ.C(3527),
                playerId.Length > VQ.C(8832) ? playerId : UQ.C(8030));

            // The text is rebuilt and passed to the wrappers only when it changes, even though the
            // refresh timer calls this repeatedly.
            if (InfoPlayer.Text != text)
            {
                InfoPlayer.set_L(text);
                InfoPlayer.Q();

                Wrappers.SetPlayerId(playerId);
            }
        }

        /// <summary>
        /// Sets the hint state.
        /// </summary>
        public void DisableHint()
        {
            HintShown = VQ.C(8836) != 0;
        }

        /// <summary>
        /// Called by the level button group.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnButtonGroupEvent(object sender, EventArgs e)
        {
            ButtonGroup.C();
        }

        /// <summary>
        /// Creates the dots along a path.
        /// </summary>
        /// <param name="world">World.</param>
        /// <param name="texture">Dot texture.</param>
        /// <param name="path">Path.</param>
        /// <param name="won">Whether the path leads to a won level.</param>
        /// <param name="layer">Layer.</param>
        /// <returns>The dots.</returns>
        public List<TB> CreatePathDots(DC world, FastTexture texture, SplinePath path, bool won, int layer)
        {
            List<TB> dots = new List<TB>();
            XP spacing = XP.C(Global.Consts.Campaign.BattleMap.Spline.DotSpacing, Stage.FixNoStretch);
            XP distance = spacing;

            // Dots start one spacing in from the start and stop before the path length, so no dot
            // sits on a level marker.
            while (XP.G(distance, path.Length))
            {
                TB dot = world.LabelPool.C();
                dot.set_L(texture);
                dot.N();
                dot.set_E(layer);
                // Dot positions here are unscaled map positions; CreateLevels records them before
                // any zoom or scroll is applied.
                dot.set_D(path.GetPoint(distance));
                dot.set_C(XP.D(VQ.cte(8840)));
                dots.Add(dot);

                distance = XP.E(distance, spacing);
            }

            return dots;
        }

        /// <summary>
        /// Reads a point from the constant table.
        /// </summary>
        /// <param name="key">Key of the x coordinate.</param>
        /// <returns>The point.</returns>
        private static ZP ReadPoint(int key)
        {
            // A point takes two consecutive constant keys, x at key and y at key + 4.
            return ZP.D(new Vector2(VQ.cte(key), VQ.cte(key + 4)));
        }

        /// <summary>
        /// Adds a level position and the tangents of the path that leaves it.
        /// </summary>
        /// <param name="key">Key of the level position.</param>
        private void AddLevelPoint(int key)
        {
            LevelPositions.Add(ReadPoint(key));
            // Each level record spans 24 key units: the position at key, the start tangent at key
            // + 8 and the end tangent at key + 16.
            PathTangents.Add(new SplineTangents(ReadPoint(key + 8), ReadPoint(key + 16)));
        }

        /// <summary>
        /// Creates the level buttons and the paths between them.
        /// </summary>
        /// <param name="game">Game.</param>
        /// <param name="textures">Textures.</param>
        /// <param name="clickSound">Click sound.</param>
        /// <param name="layer">Layer.</param>
        public void CreateLevels(Game game, FastTexture[] textures, AudioClip clickSound, int layer)
        {
            DC world = game.World;

            // The side specific levels.
            if ((int) game.SharedState.Side == VQ.C(8844))
            {
                AddLevelPoint(8848);
                AddLevelPoint(8872);
                AddLevelPoint(8896);
            }
            else
            {
                AddLevelPoint(8920);
                AddLevelPoint(8944);
            }

            // The common levels.
            for (int key = 8968; key <= 9352; key += 24)
                AddLevelPoint(key);

            // The final level has only a position and no tangents, because no path leaves it;
            // PathTangents is one shorter than LevelPositions.
            LevelPositions.Add(ReadPoint(9376));

            // Positions are scaled after reading, while SplineTangents scales its tangents in its
            // own constructor.
            for (int i = VQ.C(9384); i < LevelPositions.Count; i += VQ.C(9388))
            {
                LevelPositions[i] = new ZP(XP.C(LevelPositions[i].cmr, Stage.FixX),
                    XP.C(LevelPositions[i].cms, Stage.FixY));
            }

            LevelButtons = new List<DI>();
            int lastIndex = LevelPositions.Count - VQ.C(9392);
            bool ascending = (int) game.SharedState.Side == VQ.C(9396);

            for (int i = VQ.C(9400); i < OpenedBattleCount; i += VQ.C(9428))
            {
                // When descending, button i maps to the mirrored position, so button order always
                // follows play order.
                int posIndex = !ascending ? lastIndex - i : i;
                bool won = i < WonBattleCount;

                DI button = new DI(world, game, ButtonGroup, clickSound, i, textures, LevelPositions[posIndex], won,
                    layer + VQ.C(9404));
                LevelButtons.Add(button);

                // Connects this level with the previous one.
                if (i > VQ.C(9408))
                {
                    // A path always runs from the lower index to the higher one, so it uses the
                    // tangents stored at the lower index.
                    int fromIndex = !ascending ? posIndex : posIndex - VQ.C(9412);
                    int toIndex = !ascending ? posIndex + VQ.C(9416) : posIndex;
                    SplinePath path = new SplinePath(LevelPositions[fromIndex], LevelPositions[toIndex],
                        PathTangents[fromIndex]);
                    PathDots.Add(CreatePathDots(world, textures[VQ.C(9420)], path, (won ? 1 : 0) == VQ.C(9424),
                        layer));
                }
            }

            // Stores the unscaled dot positions.
            foreach (List<TB> dots in PathDots)
            {
                List<ZP> positions = new List<ZP>();

                foreach (TB dot in dots)
                    positions.Add(dot.get_D());

                PathDotPositions.Add(positions);
            }
        }

        /// <summary>
        /// Updates the positions and scales of the map elements.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void UpdateLayout(XP deltaTime)
        {
            XP zoom = Map.Zoom;

            // The background is placed by scaling its offset by zoom and adding the scroll, the
            // same transform used for the dots and buttons.
            Background.set_D(ZP.L(ZP.J(MapOffset, zoom), BackgroundEditor.GetScrollPosition()));
            Background.set_G(XP.C(XP.D(VQ.C(9432)), zoom));

            // Updates the level buttons.
            for (int i = VQ.C(9436); i < OpenedBattleCount; i += VQ.C(9440))
            {
                DI button = LevelButtons[i];
                button.C(BackgroundEditor.GetScrollPosition(), zoom);
                button.C(deltaTime, zoom, CurrColor);
            }

            // Updates the texts.
            ZP halfSize = ZP.K(new ZP(Background.get_H(), Background.get_I()), XP.D(VQ.C(9444)));

            InfoText.set_G(zoom);
            XP infoX = XP.F(XP.D(VQ.C(9448)),
                XP.D(XP.D(InfoText.get_H(), XP.D(VQ.C(9452))), Stage.FixNoStretch));
            ZP infoOffset = ZP.J(new ZP(infoX, XP.D(VQ.C(9456))), Stage.FixNoStretch);
            InfoText.set_D(ZP.L(Background.get_D(), ZP.J(ZP.L(halfSize, infoOffset), zoom)));

            InfoPlayer.set_G(zoom);
            XP playerX = XP.F(XP.D(VQ.C(9460)),
                XP.D(XP.D(InfoPlayer.get_H(), XP.D(VQ.C(9464))), Stage.FixNoStretch));
            ZP playerOffset = ZP.J(new ZP(playerX, XP.D(VQ.C(9468))), Stage.FixNoStretch);
            InfoPlayer.set_D(ZP.L(Background.get_D(), ZP.J(ZP.L(halfSize, playerOffset), zoom)));

            // Updates the path dots.
            ZP scroll = BackgroundEditor.GetScrollPosition();

            for (int i = VQ.C(9472); i < PathDots.Count; i += VQ.C(9488))
            {
                List<TB> dots = PathDots[i];
                List<ZP> positions = PathDotPositions[i];
                int j = VQ.C(9476);

                foreach (TB dot in dots)
                {
                    // Each frame, screen position = unscaled position × zoom + scroll.
                    dot.set_D(ZP.L(ZP.J(positions[j], zoom), scroll));
                    dot.set_F(CurrColor);
                    dot.set_G(XP.C(XP.D(VQ.C(9480)), zoom));
                    j += VQ.C(9484);
                }
            }
        }

        /// <summary>
        /// Updates the dimmer.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        protected void UpdateDimmer(XP deltaTime)
        {
            if (Dimming)
                DimmerTimer.E(deltaTime, Global.Consts.Campaign.BattleMap.DimmingDuration);
            else
                DimmerTimer.dam(deltaTime, Global.Consts.Campaign.BattleMap.LightingUpDuration);

            // The lerp factor comes from the dimmer timer, so dimming fades in over
            // DimmingDuration and out over LightingUpDuration.
            CurrColor = Global.Math.Lerp(Global.Consts.Campaign.BattleMap.LightColor,
                Global.Consts.Campaign.BattleMap.DimmedColor, XP.D(DimmerTimer.get_C().dfh()));

            Background.set_F(CurrColor);

            foreach (ZD gfx in ButtonGroup.get_C())
                gfx.Entity.set_F(CurrColor);
        }

        /// <summary>
        /// Updates the scrolling and zooming.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void UpdateScroll(XP deltaTime)
        {
            BackgroundEditor.Update(deltaTime);
        }

        /// <summary>
        /// Updates.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void Update(XP deltaTime)
        {
            // The dimmer runs before layout so that CurrColor is current when dots and buttons are
            // tinted.
            UpdateDimmer(deltaTime);
            UpdateLayout(deltaTime);

            if (Hint != null)
            {
                // The hint is visible only while enabled and the map is not dimmed.
                Hint.Visible = HintShown ? (Dimming ? 1 : 0) == VQ.C(9492) : VQ.C(9496) != 0;
                Hint.D(deltaTime, BackgroundEditor.GetScrollPosition(), Map.Zoom);
            }

            if (RefreshTimer.daj(deltaTime))
                UpdatePlayerInfo();
        }

        // The campaign map calls these members by letters: get_C = Buttons, set_C = shown (false
        // when a panel opens, with its buttons hidden: the map is dimmed and its scrolling and
        // buttons stop; true lights it again), E = the scroll and zoom step (before the stage
        // update), F = the update (after the panels).

        [System.Runtime.CompilerServices.SpecialName]
        public UG get_C()
        {
            return Buttons;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            Dimmed = !value;
        }

        public void E(XP deltaTime)
        {
            UpdateScroll(deltaTime);
        }

        public void F(XP deltaTime)
        {
            Update(deltaTime);
        }

        /// <summary>
        /// The tangents of a path between two levels.
        /// </summary>
        public sealed class SplineTangents
        {
            /// <summary>
            /// The start tangent.
            /// </summary>
            protected ZP startTangent;

            /// <summary>
            /// The end tangent.
            /// </summary>
            protected ZP endTangent;

            /// <summary>
            /// Creates a new instance.
            /// </summary>
            /// <param name="start">Start tangent.</param>
            /// <param name="end">End tangent.</param>
            public SplineTangents(ZP start, ZP end)
            {
                startTangent = new ZP(XP.C(start.cmr, Stage.FixX), XP.C(start.cms, Stage.FixY));
                endTangent = new ZP(XP.C(end.cmr, Stage.FixX), XP.C(end.cms, Stage.FixY));
            }

            /// <summary>
            /// Gets or sets the start tangent.
            /// </summary>
            public ZP Start
            {
                get { return startTangent; }
                set { startTangent = value; }
            }

            /// <summary>
            /// Gets or sets the end tangent.
            /// </summary>
            public ZP End
            {
                get { return endTangent; }
                set { endTangent = value; }
            }
        }

        /// <summary>
        /// A spline path between two levels.
        /// </summary>
        public sealed class SplinePath
        {
            /// <summary>
            /// The start point.
            /// </summary>
            protected ZP start;

            /// <summary>
            /// The start control point.
            /// </summary>
            protected ZP startControl;

            /// <summary>
            /// The end control point.
            /// </summary>
            protected ZP endControl;

            /// <summary>
            /// The end point.
            /// </summary>
            protected ZP end;

            /// <summary>
            /// The total length.
            /// </summary>
            protected XP totalLength;

            /// <summary>
            /// The length of each fragment.
            /// </summary>
            protected List<XP> segmentLengths;

            /// <summary>
            /// Creates a new instance.
            /// </summary>
            /// <param name="from">Start point.</param>
            /// <param name="to">End point.</param>
            /// <param name="tangents">Tangents.</param>
            public SplinePath(ZP from, ZP to, SplineTangents tangents)
            {
                // The list is sized to FragmentsCount, with one measured length per fragment.
                segmentLengths = new List<XP>(Global.Consts.Campaign.BattleMap.Spline.FragmentsCount);
                start = from;
                startControl = ZP.L(from, tangents.Start);
                endControl = ZP.L(to, tangents.End);
                end = to;

                // Measures the length of each fragment.
                int count = Global.Consts.Campaign.BattleMap.Spline.FragmentsCount;
                // Parameter t is split into FragmentsCount equal steps; fragment i runs from t =
                // (i-1)·step to i·step.
                XP step = XP.D(VQ.cte(9596) / count);
                ZP previous = start;
                ZP point = ZP.D(Vector2.zero);

                for (int i = VQ.C(9600); i <= count; i += VQ.C(9604))
                {
                    XP t = XP.C(step, XP.D(i));
                    point.cmr = Global.Math.GetSpline(start.cmr, startControl.cmr, endControl.cmr, end.cmr, t);
                    point.cms = Global.Math.GetSpline(start.cms, startControl.cms, endControl.cms, end.cms, t);

                    // Length is approximated by straight chords between sampled points, so a
                    // higher fragment count gives a more exact length.
                    XP length = ZP.K(point, previous).G();
                    totalLength = XP.E(totalLength, length);
                    segmentLengths.Add(length);

                    previous.cmr = point.cmr;
                    previous.cms = point.cms;
                }
            }

            /// <summary>
            /// Gets the total length.
            /// </summary>
            public XP Length
            {
                get { return totalLength; }
            }

            /// <summary>
            /// Gets the point at a distance along the path.
            /// </summary>
            /// <param name="distance">Distance.</param>
            /// <returns>The point.</returns>
            public ZP GetPoint(XP distance)
            {
                // The distance is clamped to the path length, so out-of-range requests return an
                // end point.
                XP remaining = CQ.E(distance, XP.D(VQ.C(9572)), totalLength);
                int count = Global.Consts.Campaign.BattleMap.Spline.FragmentsCount;
                XP step = XP.D(VQ.cte(9576) / count);
                XP t = XP.D(VQ.cte(9580));

                for (int i = VQ.C(9584); i <= count; i += VQ.C(9592))
                {
                    XP segment = segmentLengths[i - VQ.C(9588)];

                    if (XP.H(segment, remaining))
                    {
                        // Inside the matching fragment, t is interpolated linearly by the fraction
                        // of that fragment's chord that is covered.
                        t = XP.E(t, XP.D(XP.C(step, remaining), segment));
                        break;
                    }

                    t = XP.E(t, step);
                    remaining = XP.F(remaining, segment);
                }

                ZP point = ZP.get_G();
                point.cmr = Global.Math.GetSpline(start.cmr, startControl.cmr, endControl.cmr, end.cmr, t);
                point.cms = Global.Math.GetSpline(start.cms, startControl.cms, endControl.cms, end.cms, t);
                return point;
            }
        }
    }
}
