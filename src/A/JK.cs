/*
 * Turns press, drag and release input into carousel navigation for a shop shown as three panels:
 * the central shop plus LeftShop and RightShop. C(deltaTime) runs once per frame as a state
 * machine kept in state. A press picks the next state from whether it landed on one of the shop's
 * buttons, a drag moves the central panel with the pointer, and a release resolves a tap, commits
 * or cancels a swipe, or keeps stepping toward the item chosen in ShopNavigation. ShowNext and
 * ShowPrevious rotate the selected items across the three panels one step at a time, and the index
 * helpers wrap around AllItems. LeftShop and RightShop must be assigned before any navigation
 * runs.
 */
using System;

namespace A
{
    public sealed class JK
    {
        private readonly Shop shop;

        private readonly Game game;

        private readonly ML input;

        /// <summary>
        /// Only Idle is compared by name; the other branches compare the state's integer value with
        /// constants.
        /// </summary>
        private DragState state;

        /// <summary>
        /// Pointer position captured on the Idle frame; the drag distance and the swipe offset are
        /// measured from it.
        /// </summary>
        private UnityEngine.Vector2 pressPosition;

        /// <summary>
        /// The shop's cmr when the drag began; the panel's x is this value plus the pointer's
        /// horizontal travel.
        /// </summary>
        private XP dragStartX;

        private EMarketplaceItem[] allItems;

        private Shop leftShop;

        private Shop rightShop;

        public JK(Shop shop, Game game, ML input, EMarketplaceItem[] items)
        {
            this.shop = shop;
            this.game = game;
            this.input = input;
            AllItems = items;
        }

        public EMarketplaceItem[] AllItems
        {
            get
            {
                return allItems;
            }
            set
            {
                allItems = value;
            }
        }

        public Shop LeftShop
        {
            get
            {
                return leftShop;
            }
            set
            {
                leftShop = value;
            }
        }

        public Shop RightShop
        {
            get
            {
                return rightShop;
            }
            set
            {
                rightShop = value;
            }
        }

        /// <summary>
        /// Linear search that returns the first matching index, or a constant when the item is
        /// absent.
        /// </summary>
        public int C(EMarketplaceItem item)
        {
            for (int i = VQ.C(45576); i < AllItems.Length; i += VQ.C(45580))
            {
                if (AllItems[i] == item)
                {
                    return i;
                }
            }
            return VQ.C(45584);
        }

        /// <summary>
        /// Adding Length before the modulo wraps one lap of negative indices: with 5 items, −1
        /// gives 4 and 5 gives 0. An index below −Length stays negative after C#'s %, and an empty
        /// array divides by zero.
        /// </summary>
        public EMarketplaceItem D(int index)
        {
            int wrapped = (index + AllItems.Length) % AllItems.Length;
            EMarketplaceItem item = AllItems[wrapped];
            return item;
        }

        /// <summary>
        /// Cyclic neighbour of item: with 5 items, the item at index 4 with offset 1 gives index 0.
        /// </summary>
        public EMarketplaceItem C(EMarketplaceItem item, int offset)
        {
            int index = C(item);
            EMarketplaceItem result = D(index + offset);
            return result;
        }

        // GuiController's names: RetrieveIndexOfMarketItem = C(item), RetrieveItem = D(index),
        // GetItemAsIsValidItem = C(item, offset).

        public int RetrieveIndexOfMarketItem(EMarketplaceItem item)
        {
            return C(item);
        }

        public EMarketplaceItem RetrieveItem(int index)
        {
            return D(index);
        }

        public EMarketplaceItem GetItemAsIsValidItem(EMarketplaceItem item, int offset)
        {
            return C(item, offset);
        }

        /// <summary>
        /// Flags the offers for the currently selected item through KK.C.
        /// </summary>
        private void MarkOfferShown()
        {
            game.SharedState.ShopOffers.C(shop.SelectedMarketItem);
        }

        public void C(XP deltaTime)
        {
            UnityEngine.Vector2 position = new UnityEngine.Vector2((float)input.PosX, (float)input.PosY);
            if (input.IsDown)
            {
                UnityEngine.Vector2 delta = position - pressPosition;
                XP distance = (XP)delta.magnitude;
                // The activation distance is scaled by Stage.FixX; withinActivation is read only
                // by the branch that waits to start a drag.
                XP activationDistance = Global.Consts.UI.Drag.ActivationDistance * Stage.FixX;
                bool withinActivation = distance < activationDistance;
                if (state == DragState.Idle)
                {
                    pressPosition.x = input.PosX;
                    pressPosition.y = input.PosY;
                    // onButton starts from a constant and takes another constant when the press
                    // hits any related button; the next state is chosen from it.
                    bool onButton = VQ.C(45588) != 0;
                    foreach (ZD button in shop.RelatedButtons.ButtonList)
                    {
                        if (button.D(input.PosX, input.PosY))
                        {
                            onButton = VQ.C(45592) != 0;
                            break;
                        }
                    }
                    state = (DragState)(!onButton ? VQ.C(45600) : VQ.C(45596));
                }
                else if ((int)state == VQ.C(45604))
                {
                    // Once the pointer leaves the activation distance, the panel's current cmr is
                    // recorded and the state advances, so movement inside that distance never
                    // moves the panel.
                    if (!withinActivation)
                    {
                        dragStartX = shop.Position.cmr;
                        state = (DragState)VQ.C(45608);
                    }
                }
                else if ((int)state == VQ.C(45612))
                {
                    // Only the horizontal position follows the pointer; the vertical cms is kept.
                    this.shop.VisiblePanelPos = new ZP(
                        dragStartX + (XP)position.x - (XP)pressPosition.x, shop.VisiblePanelPos.cms);
                }
                else if ((int)state == VQ.C(45616))
                {
                    // Feeds the pointer to ShopNavigation, then, while the shop is visible, steps
                    // one panel toward the item index that ShopNavigation holds in D.
                    shop.ShopNavigation.C(ZP.D(position));
                    int itemIndex = C(shop.SelectedMarketItem);
                    if (itemIndex != shop.ShopNavigation.D && shop.Visibility.D())
                    {
                        // isNear comes from comparing the index gap with a constant. It picks the
                        // fast or normal show duration, and when it is false, the offer for the
                        // newly centred item is marked shown.
                        bool isNear = (Math.Abs(itemIndex - shop.ShopNavigation.D) < VQ.C(45620) ? 1 : 0) == VQ.C(45624);
                        shop.ShowDuration = !isNear ?
                            Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast;
                        // ShowNext is used when the current index is below ShopNavigation.D and
                        // ShowPrevious otherwise; only one step happens per frame.
                        if (itemIndex < shop.ShopNavigation.D)
                        {
                            ShowNext();
                        }
                        else
                        {
                            ShowPrevious();
                        }
                        if (!isNear)
                        {
                            MarkOfferShown();
                        }
                    }
                }
            }
            else
            {
                // This branch resolves a tap. A stat hit on an available item selects that stat;
                // failing that, a hit on ShopNavigation switches state; otherwise the stat
                // selection may be reset before the state changes.
                if ((int)state == VQ.C(45628))
                {
                    // cvj returns a constant when no stat is under the pointer.
                    int statNum = shop.cvj(ZP.D(position));
                    if (statNum != VQ.C(45632) && shop.SelectedItemData.Available)
                    {
                        shop.SelectedStatNum = statNum;
                        shop.M();
                        shop.F();
                        state = (DragState)VQ.C(45636);
                    }
                    else if (shop.ShopNavigation.C(ZP.D(position)))
                    {
                        state = (DragState)VQ.C(45640);
                    }
                    else
                    {
                        if (shop.F(ZP.D(position)) && shop.SelectedItemData.Available)
                        {
                            shop.SelectedStatNum = VQ.C(45644);
                            shop.F();
                            shop.M();
                        }
                        state = (DragState)VQ.C(45648);
                    }
                }
                else if ((int)state == VQ.C(45652))
                {
                    // The swipe threshold is scaled by Stage.FixX. Moving left past it (offset <
                    // −threshold) shows the next item, moving right past it shows the previous
                    // one, and anything shorter snaps the panel back from where it was dragged.
                    XP threshold = (XP)VQ.C(45656) * Stage.FixX;
                    XP offset = (XP)(position.x - pressPosition.x);
                    if (offset < -threshold)
                    {
                        ShowNext();
                        MarkOfferShown();
                    }
                    else if (offset > threshold)
                    {
                        ShowPrevious();
                        MarkOfferShown();
                    }
                    else
                    {
                        shop.set_F((BG.AG)VQ.C(45660));
                        this.shop.CustomPanelPos = shop.VisiblePanelPos;
                    }
                    // All three outcomes end by sending the panel toward cvi() and setting its
                    // visibility.
                    this.shop.VisiblePanelPos = this.shop.cvi();
                    shop.Visibility.Value = OM.bwp;
                    this.state = (DragState)VQ.C(45664);
                }
                else if ((int)this.state == VQ.C(45668))
                {
                    // Navigation continues after release: each frame takes one step until the
                    // selected item's index equals ShopNavigation.D, then the state and the normal
                    // duration are restored.
                    int itemIndex = this.C(this.shop.SelectedMarketItem);
                    if (itemIndex != this.shop.ShopNavigation.D)
                    {
                        if (shop.Visibility.D())
                        {
                            bool isNear = (Math.Abs(itemIndex - shop.ShopNavigation.D) < VQ.C(45672) ? 1 : 0) == VQ.C(45676);
                            this.shop.ShowDuration = !isNear ?
                                Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast;
                            if (itemIndex < shop.ShopNavigation.D)
                            {
                                ShowNext();
                            }
                            else
                            {
                                ShowPrevious();
                            }
                        }
                        // Checked again after the step, so the state changes on the same frame the
                        // target is reached.
                        if (C(shop.SelectedMarketItem) == shop.ShopNavigation.D)
                        {
                            state = (DragState)VQ.C(45680);
                            shop.ShowDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
                        }
                    }
                    else
                    {
                        // Already on target: the panel is reset so that it settles from its
                        // current Position.
                        shop.set_F((BG.AG)VQ.C(45684));
                        shop.CustomPanelPos = shop.Position;
                        shop.VisiblePanelPos = shop.cvi();
                        shop.Visibility.Value = OM.bwp;
                        state = (DragState)VQ.C(45688);
                        shop.ShowDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
                    }
                }
                else
                {
                    // A release in any other state sets the state from a constant.
                    this.state = (DragState)VQ.C(45692);
                }
            }
        }

        /// <summary>
        /// Rotates one step. The right panel receives the centre's item and stat, the centre
        /// receives the left's, and the left moves to the item at a constant offset from its old
        /// one with a constant stat. The centre's CustomPanelPos is set to LeftShop.Position, then
        /// all three panels refresh through M().
        /// </summary>
        private void ShowPrevious()
        {
            RightShop.SelectedMarketItem = shop.SelectedMarketItem;
            RightShop.SelectedStatNum = shop.SelectedStatNum;
            shop.SelectedMarketItem = LeftShop.SelectedMarketItem;
            shop.SelectedStatNum = LeftShop.SelectedStatNum;
            // The base for the offset is LeftShop's previous item, which the lines above have
            // already copied to the centre.
            LeftShop.SelectedMarketItem = C(LeftShop.SelectedMarketItem, VQ.C(45696));
            LeftShop.SelectedStatNum = VQ.C(45700);
            shop.set_F((BG.AG)VQ.C(45704));
            shop.CustomPanelPos = LeftShop.Position;
            shop.Visibility.Value = OM.bwp;
            shop.M();
            LeftShop.M();
            RightShop.M();
        }
		
        /// <summary>
        /// Mirror of ShowPrevious: the centre's item moves left, the right panel's item moves to
        /// the centre, and the right panel advances by a constant offset; the centre starts from
        /// RightShop.Position.
        /// </summary>
        private void ShowNext()
        {
            LeftShop.SelectedMarketItem = shop.SelectedMarketItem;
            LeftShop.SelectedStatNum = shop.SelectedStatNum;
            shop.SelectedMarketItem = RightShop.SelectedMarketItem;
            shop.SelectedStatNum = RightShop.SelectedStatNum;
            RightShop.SelectedMarketItem = this.C(RightShop.SelectedMarketItem, VQ.C(45708));
            RightShop.SelectedStatNum = VQ.C(45712);
            shop.set_F((BG.AG)VQ.C(45716));
            shop.CustomPanelPos = RightShop.Position;
            shop.Visibility.Value = OM.bwp;
            shop.M();
            LeftShop.M();
            RightShop.M();
        }

        private enum DragState
        {
            Idle = 0,

            Pending = 1,

            Dragging = 2,

            Navigating = 3,

            Done = 4,
        }
    }
}
