/*
 * Turns pointer input into horizontal browsing of achievement groups, with a centre panel between
 * two panels that show the neighbouring groups. C is called repeatedly and samples the pointer on
 * each call. A small state machine in state, pressPosition and pressPanelX carries one press from
 * its first held frame, through dragging, to release. While the pointer is held, either the centre
 * panel follows the pointer or the navigation picks a group. On release, a swipe past a threshold
 * or a mismatch with the navigation moves to a neighbour through ShowNext or ShowPrevious, which
 * reassign all three panels via SelectGroup and start the visibility transition.
 */
namespace A
{
    using System;
    using UnityEngine;

    public sealed class QH
    {
        private readonly Game game;
        private readonly AchievementsPanel panel;
        private readonly ML pointer;
        /// <summary>
        /// Only Idle is checked by name. Every other comparison and assignment goes through integer
        /// values from VQ.C.
        /// </summary>
        private DragState state;
        /// <summary>
        /// Set on the first held frame. The held distance check and the release swipe distance are
        /// both measured from this point.
        /// </summary>
        private Vector2 pressPosition;
        /// <summary>
        /// Captured from the panel's get_F().cmr when dragging begins, so the drag moves the panel
        /// relative to where it started rather than to the pointer's absolute X.
        /// </summary>
        private XP pressPanelX;
        /// <summary>
        /// SelectGroup reassigns these together with panel, so they keep the groups on either side
        /// of the selection.
        /// </summary>
        private readonly AchievementsPanel previousPanel;
        private readonly AchievementsPanel nextPanel;

        public QH(Game a, AchievementsPanel b, AchievementsPanel g, AchievementsPanel r, ML t)
        {
            this.game = a;
            this.panel = b;
            this.previousPanel = g;
            this.nextPanel = r;
            this.pointer = t;
        }

        public void C(XP a)
        {
            // Sampled once before any branch, so every state sees the same position during this
            // call.
            Vector2 position = new Vector2((float)this.pointer.PosX, (float)this.pointer.PosY);
            if (this.pointer.IsDown)
            {
                // Measured from the stored press point and tested against the activation distance
                // scaled by Stage.FixX. Only the second branch reads the result, and pressPosition
                // has been refreshed by then.
                Vector2 delta = position - this.pressPosition;
                XP distance = XP.D(delta.magnitude);
                XP activationDistance = XP.C(Global.Consts.UI.Drag.ActivationDistance, Stage.FixX);
                bool distanceCheck = XP.G(distance, activationDistance);
                // On the first held frame, the press point is recorded before any distance is
                // judged against it.
                if (this.state == DragState.Idle)
                {
                    this.pressPosition.x = this.pointer.PosX;
                    this.pressPosition.y = this.pointer.PosY;
                    this.state = (DragState)VQ.C(25960);
                }
                else if ((int)this.state == VQ.C(25964))
                {
                    // The state changes only while distanceCheck is false, and the panel's X at
                    // that moment becomes the base for the drag.
                    if (!distanceCheck)
                    {
                        this.pressPanelX = ((BG)this.panel).get_F().cmr;
                        this.state = (DragState)VQ.C(25968);
                    }
                }
                else if ((int)this.state == VQ.C(25972))
                {
                    // Keeps the panel's current cms and builds the new X from pressPanelX, the
                    // pointer X and the press X through XP.E and XP.F.
                    this.panel.VisiblePanelPos = new ZP(XP.F(XP.E(this.pressPanelX, XP.D(position.x)), XP.D(this.pressPosition.x)), this.panel.VisiblePanelPos.cms);
                }
                else if ((int)this.state == VQ.C(25976))
                {
                    // In this state the navigation receives the pointer instead of the panel. The
                    // selected group moves one neighbour per call towards the navigation index,
                    // but only while the panel is visible.
                    this.panel.Navigation.C(ZP.D(position));
                    int targetIndex = Achievement.C(this.panel.SelectedGroup);
                    if (targetIndex != this.panel.Navigation.get_D() && ((BG)this.panel).Visibility.D())
                    {
                        // Whether the fast or the normal duration is used depends on how far the
                        // selected index is from the navigation index, compared with a VQ.C limit.
                        bool useFastDuration = (Math.Abs((int)(targetIndex - this.panel.Navigation.get_D())) < VQ.C(25980) ? 1 : 0) == VQ.C(25984);
                        this.panel.set_G(!useFastDuration ? Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast);
                        if (targetIndex < this.panel.Navigation.get_D())
                        {
                            this.ShowNext();
                        }
                        else
                        {
                            this.ShowPrevious();
                        }
                    }
                }
            }
            else if ((int)this.state == VQ.C(25988))
            {
                // On release, the navigation gets the final position, and its bool result chooses
                // which of two follow-up states comes next.
                this.state = (DragState)(!this.panel.Navigation.C(ZP.D(position)) ? VQ.C(25996) : VQ.C(25992));
            }
            else if ((int)this.state == VQ.C(26000))
            {
                // dragDistance is signed, so its sign decides whether ShowNext or ShowPrevious
                // runs once it passes the threshold scaled by Stage.FixX.
                XP swipeThreshold = XP.C(XP.D(VQ.C(26004)), Stage.FixX);
                XP dragDistance = XP.D(position.x - this.pressPosition.x);
                if (XP.G(dragDistance, XP.D(swipeThreshold)))
                {
                    this.ShowNext();
                }
                else if (XP.H(dragDistance, swipeThreshold))
                {
                    this.ShowPrevious();
                }
                else
                {
                    // A drag too short for either direction sets a panel mode and pins
                    // CustomPanelPos at the current visible position.
                    this.panel.set_F((BG.AG)VQ.C(26008));
                    this.panel.CustomPanelPos = this.panel.VisiblePanelPos;
                }
                // Every outcome ends the same way: VisiblePanelPos is taken from panel.F(), the
                // visibility transition starts, and the state changes.
                this.panel.VisiblePanelPos = this.panel.F();
                ((BG)this.panel).Visibility.set_C(OM.bwp);
                this.state = (DragState)VQ.C(26012);
            }
            else if ((int)this.state == VQ.C(26016))
            {
                // After release, the group keeps moving one neighbour per call while visible,
                // until the selected index matches the navigation index.
                int targetIndex2 = Achievement.C(this.panel.SelectedGroup);
                if (targetIndex2 != this.panel.Navigation.get_D())
                {
                    if (((BG)this.panel).Visibility.D())
                    {
                        bool useFastDuration2 = (Math.Abs((int)(targetIndex2 - this.panel.Navigation.get_D())) < VQ.C(26020) ? 1 : 0) == VQ.C(26024);
                        this.panel.set_G(!useFastDuration2 ? Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast);
                        if (targetIndex2 < this.panel.Navigation.get_D())
                        {
                            this.ShowNext();
                        }
                        else
                        {
                            this.ShowPrevious();
                        }
                    }
                    // Checked again after the step, so the state changes and the normal duration
                    // returns on the same call in which the indices meet.
                    if (Achievement.C(this.panel.SelectedGroup) == this.panel.Navigation.get_D())
                    {
                        this.state = (DragState)VQ.C(26028);
                        this.panel.set_G(Global.Consts.Campaign.Panel.ShowDurationNormal);
                    }
                }
                else
                {
                    // When already aligned, the panel starts from its own get_F() position instead
                    // of a neighbour's.
                    this.panel.set_F((BG.AG)VQ.C(26032));
                    this.panel.CustomPanelPos = ((BG)this.panel).get_F();
                    this.panel.VisiblePanelPos = this.panel.F();
                    ((BG)this.panel).Visibility.set_C(OM.bwp);
                    this.state = (DragState)VQ.C(26036);
                    this.panel.set_G(Global.Consts.Campaign.Panel.ShowDurationNormal);
                }
            }
            else
            {
                // Any state value not matched above, including a release while Idle, is replaced
                // with the VQ.C(26040) value.
                this.state = (DragState)VQ.C(26040);
            }
        }

        private void SelectGroup(EAchievmentGroup a)
        {
            // All three panels change together, so the neighbours stay the groups given by
            // Achievement.D and Achievement.cvq of the new selection.
            this.previousPanel.G(Achievement.D(a));
            this.panel.G(a);
            this.nextPanel.G(Achievement.cvq(a));
            SharedState sharedState = this.game.SharedState;
            // The selection is stored per side in SharedState. A side equal to VQ.C(26044) writes
            // the Order field, and any other side writes the Chaos field.
            if ((int)sharedState.Side == VQ.C(26044))
            {
                sharedState.CurrentOrderAchievementsGroup = a;
            }
            else
            {
                sharedState.CurrentChaosAchievementsGroup = a;
            }
        }

        private void ShowPrevious()
        {
            // ShowPrevious and ShowNext differ only in which neighbour they use. Each selects that
            // group, sets a panel mode, starts from the matching neighbour panel's position and
            // begins the transition.
            this.SelectGroup(Achievement.D(this.panel.SelectedGroup));
            this.panel.set_F((BG.AG)VQ.C(26048));
            this.panel.CustomPanelPos = ((BG)this.previousPanel).get_F();
            ((BG)this.panel).Visibility.set_C(OM.bwp);
        }

        private void ShowNext()
        {
            this.SelectGroup(Achievement.cvq(this.panel.SelectedGroup));
            this.panel.set_F((BG.AG)VQ.C(26052));
            this.panel.CustomPanelPos = ((BG)this.nextPanel).get_F();
            ((BG)this.panel).Visibility.set_C(OM.bwp);
        }

        private enum DragState
        {
            Idle,
            Pressed,
            Dragging,
            Released
        }
    }
}
