using System.Collections.Generic;

using UnityEngine;
using A;

namespace WorldMap
{
    /// <summary>
    /// Resource map editor: handles scrolling and zooming of the resource map.
    /// </summary>
    public sealed class ResourceMapEditor
    {
        /// <summary>
        /// The campaign map.
        /// </summary>
        protected CampaignMap Map;

        /// <summary>
        /// The stylus.
        /// </summary>
        protected ML Stylus;

        /// <summary>
        /// The dimmer timer of the map.
        /// </summary>
        protected OM DimmerTimer;

        /// <summary>
        /// Whether the next touch is a new one.
        /// </summary>
        protected bool IsNewTouch;

        /// <summary>
        /// Whether scrolling is blocked for the current touch.
        /// </summary>
        protected bool ScrollBlocked;

        /// <summary>
        /// The timer waiting for a click.
        /// </summary>
        protected OM ClickTimer;

        /// <summary>
        /// Whether a button press is pending.
        /// </summary>
        protected bool PressPending;

        /// <summary>
        /// The start drag area.
        /// </summary>
        protected ZP StartDragArea;

        /// <summary>
        /// The last drag position.
        /// </summary>
        protected ZP ActionDragArea;

        /// <summary>
        /// The first interface group.
        /// </summary>
        protected UG PrimaryGroup;

        /// <summary>
        /// The level button group.
        /// </summary>
        protected UG ButtonGroup;

        /// <summary>
        /// The second interface group.
        /// </summary>
        protected UG SecondaryGroup;

        /// <summary>
        /// The touches of the previous update.
        /// </summary>
        protected readonly List<Vector2> DragArea;

        /// <summary>
        /// The touches of the current update.
        /// </summary>
        protected readonly List<Vector2> EndDragArea;

        /// <summary>
        /// The scroller.
        /// </summary>
        protected BI Scroller;

        #region Constructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="map">Campaign map.</param>
        /// <param name="primaryGroup">First interface group.</param>
        /// <param name="secondaryGroup">Second interface group.</param>
        /// <param name="buttonGroup">Level button group.</param>
        /// <param name="dimmerTimer">Dimmer timer.</param>
        /// <param name="focus">Position to center on.</param>
        public ResourceMapEditor(CampaignMap map, UG primaryGroup, UG secondaryGroup, UG buttonGroup,
            OM dimmerTimer, ZP focus)
        {
            IsNewTouch = VQ.C(9732) != 0;
            ClickTimer = new OM();
            DragArea = new List<Vector2>(VQ.C(9736));
            EndDragArea = new List<Vector2>(VQ.C(9740));

            Map = map;
            Stylus = Map.Game.Stylus;
            PrimaryGroup = primaryGroup;
            SecondaryGroup = secondaryGroup;
            ButtonGroup = buttonGroup;
            DimmerTimer = dimmerTimer;

            // The initial scroll puts the focus point at the screen centre, scaled by the stage
            // fix factors.
            ZP start = new ZP(XP.D(XP.F(XP.D(Stage.ScreenWidth / VQ.C(9744)), focus.cmr), Stage.FixX),
                XP.D(XP.F(XP.D(Stage.ScreenHeight / VQ.C(9748)), focus.cms), Stage.FixY));
            Scroller = new BI(start);
        }

        #endregion

        /// <summary>
        /// Gets the scroll position.
        /// </summary>
        /// <returns>Scroll position.</returns>
        public ZP GetScrollPosition()
        {
            return Scroller.H();
        }

        /// <summary>
        /// Updates the touch information.
        /// </summary>
        private void UpdateTouches()
        {
            // The touches from the previous frame are kept in DragArea so the pinch can compare
            // distances across two frames.
            DragArea.Clear();

            foreach (Vector2 touch in EndDragArea)
                DragArea.Add(touch);

            EndDragArea.Clear();

            Touch[] touches = Input.touches;

            for (int i = VQ.C(9608); i < touches.Length; i += VQ.C(9624))
            {
                Touch touch = touches[i];

                // Touches in the excluded phases are skipped, and y is flipped so it matches the
                // top-down screen coordinates.
                if ((int) touch.phase != VQ.C(9612) && (int) touch.phase != VQ.C(9616))
                    EndDragArea.Add(new Vector2(touch.position.x, Stage.ScreenHeight - VQ.C(9620) - touch.position.y));
            }
        }

        /// <summary>
        /// Checks whether the pointer is over a group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>Whether the pointer is over it.</returns>
        private bool IsPointerOver(UG group)
        {
            Vector2 pointer = new Vector2((float) Stylus.PosX, (float) Stylus.PosY);
            return group.C(pointer);
        }

        /// <summary>
        /// Cancels the interaction with a group.
        /// </summary>
        /// <param name="group">The group.</param>
        private void CancelGroup(UG group)
        {
            group.set_C(VQ.C(9628) != 0);
            group.C();

            foreach (ZD gfx in group.get_C())
                gfx.D();
        }

        /// <summary>
        /// Converts a screen position to the map coordinates.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <param name="zoom">The zoom.</param>
        /// <returns>Map position.</returns>
        private ZP ScreenToMap(ZP pos, XP zoom)
        {
            // Inverts the layout transform: map = (screen − scroll) / zoom.
            return ZP.K(ZP.K(pos, GetScrollPosition()), zoom);
        }

        /// <summary>
        /// Updates the scroll and the zoom.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void Update(XP deltaTime)
        {
            XP zoom = Map.Zoom;
            Vector2 pointer = new Vector2((float) Stylus.PosX, (float) Stylus.PosY);

            XP zoomFactor = XP.D(VQ.cte(9632));

            UpdateTouches();

            if (Map.ZoomEnabled)
            {
                // A pinch needs exactly two touches in both frames; otherwise the factor keeps its
                // neutral value for this frame.
                if (EndDragArea.Count == VQ.C(9636))
                {
                    if (DragArea.Count == VQ.C(9640))
                    {
                        // The previous distance.
                        Vector2 sub = DragArea[VQ.C(9644)] - DragArea[VQ.C(9648)];
                        XP previousDistance = XP.D(sub.magnitude);

                        // The current distance.
                        XP currentDistance = XP.D((EndDragArea[VQ.C(9652)] - EndDragArea[VQ.C(9656)]).magnitude);

                        // Computes the pinch result.
                        zoomFactor = XP.D(currentDistance, previousDistance);
                    }

                    // The zoom pivot is the midpoint of the two fingers.
                    pointer = (EndDragArea[VQ.C(9660)] + EndDragArea[VQ.C(9664)]) / VQ.cte(9668);
                }
                else
                {
                    // Checks if there is any mouse wheel activity.
                    XP axis = XP.D(Input.GetAxis(UQ.C(8067)));

                    zoomFactor = XP.E(XP.D(VQ.cte(9672)),
                        XP.C(axis, Global.Consts.Campaign.BattleMap.Zoom.MouseWheelMult));
                }

                if (zoomFactor != XP.D(VQ.cte(9676)))
                {
                    // The map point under the pivot is sampled before the zoom change, so the
                    // scroll can be corrected afterwards.
                    ZP before = ScreenToMap(ZP.D(pointer), zoom);

                    zoom = CQ.E(XP.C(Map.Zoom, zoomFactor), Global.Consts.Campaign.BattleMap.Zoom.Min,
                        Global.Consts.Campaign.BattleMap.Zoom.Max);

                    Map.Zoom = zoom;

                    // Keeps the point under the pointer in place.
                    ZP shift = ZP.K(ScreenToMap(ZP.D(pointer), zoom), before);
                    // The scroll is shifted by the drift times the new zoom, so the point under
                    // the pivot stays fixed on screen.
                    Scroller.ScrollPos = ZP.L(Scroller.ScrollPos,
                        ZP.J(new ZP(XP.D(shift.cmr, Stage.FixX), XP.D(shift.cms, Stage.FixY)), zoom));
                }
            }

            // Dragging is accepted only when the dimmer timer allows it, which blocks scrolling
            // while dimmed.
            if (Stylus.IsDown && DimmerTimer.dai())
            {
                ZP movement = ZP.get_G();

                if (IsNewTouch)
                {
                    StartDragArea = ZP.D(pointer);
                    IsNewTouch = VQ.C(9680) != 0;

                    // Checks which group the pointer is over.
                    if (IsPointerOver(PrimaryGroup))
                    {
                        CancelGroup(ButtonGroup);
                        CancelGroup(SecondaryGroup);
                        ScrollBlocked = VQ.C(9684) != 0;
                    }
                    else if (IsPointerOver(SecondaryGroup))
                    {
                        CancelGroup(PrimaryGroup);
                        CancelGroup(ButtonGroup);
                        ScrollBlocked = VQ.C(9688) != 0;
                    }
                    else if (IsPointerOver(ButtonGroup))
                    {
                        CancelGroup(PrimaryGroup);
                        CancelGroup(SecondaryGroup);
                        PressPending = VQ.C(9692) != 0;
                        ClickTimer.set_C(OM.bwp);
                    }
                }
                else
                {
                    // Gets the drag shift.
                    if (DragArea.Count == EndDragArea.Count)
                    {
                        movement = new ZP(XP.D(XP.F(XP.D(pointer.x), ActionDragArea.cmr), Stage.FixX),
                            XP.D(XP.F(XP.D(pointer.y), ActionDragArea.cms), Stage.FixY));
                    }

                    if (PressPending)
                    {
                        ZP offset = ZP.K(ZP.D(pointer), StartDragArea);
                        XP activation = XP.C(Global.Consts.UI.Drag.ActivationDistance, Stage.FixX);

                        // Checks if the player is trying to drag the map.
                        if (XP.H(offset.H(), XP.C(activation, activation)))
                        {
                            PressPending = VQ.C(9696) != 0;
                            CancelGroup(ButtonGroup);
                        }
                        else
                        {
                            ClickTimer.E(deltaTime, Global.Consts.UI.Drag.WaitForClickTime);

                            // A press held in place past WaitForClickTime counts as a button press
                            // and blocks scrolling for the rest of the touch.
                            if (ClickTimer.D())
                            {
                                PressPending = VQ.C(9700) != 0;
                                ScrollBlocked = VQ.C(9704) != 0;
                            }
                        }
                    }
                }

                if (!ScrollBlocked)
                {
                    Scroller.Zoom = zoom;
                    Scroller.G(deltaTime, movement);
                }

                // The pointer is saved after scrolling so that next frame's movement is a
                // per-frame delta.
                ActionDragArea = ZP.D(pointer);
            }
            else
            {
                // Releasing resets all touch state, so the next press is classified again.
                IsNewTouch = VQ.C(9708) != 0;
                ScrollBlocked = VQ.C(9712) != 0;
                PressPending = VQ.C(9716) != 0;
            }

            // The scroller state chosen here is applied even without a touch, so any drag motion
            // carries on after release.
            SH.RH state = (SH.RH) VQ.C(9720);

            if (Stylus.IsDown)
            {
                state = (SH.RH) VQ.C(9724);
            }
            else if (ScrollBlocked || !DimmerTimer.dai())
            {
                state = (SH.RH) VQ.C(9728);
            }

            Scroller.Zoom = zoom;
            Scroller.G(deltaTime, state);
        }
    }
}
