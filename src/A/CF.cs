using System;
using UnityEngine;
namespace A
{
    /// <summary>
    /// Purchase panel for one power-up at a time. Titles and descriptions are fixed here from the
    /// player's side, so a side change needs a new instance.
    /// </summary>
    public sealed class CF : YE
    {
        private readonly String[] titles;

        private readonly String[] descriptions;

        private readonly FastTexture[] powerupTextures;

        private readonly TB powerupSprite;

        private readonly TB currencyIcon;

        private readonly WB costText;

        public CF(Stage stage, CommonElements elements, SharedPanelsElements sharedElements, FastTexture currencyTexture, Int32 depth) : base(stage, elements, XP.C(XP.D(VQ.C(13336)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13340)), Stage.FixNoStretch), elements.m_texBtnEmpty[VQ.C(13344)], elements.m_texBtnX, depth, UQ.C(3527), String.Empty, String.Empty)
        {
            UM texts = stage.Game.SharedState.Texts;
            // Every description gets this tail: two localized lines, each preceded by the same
            // separator string.
            String suffix = UQ.C(3527) + texts.C(UQ.C(8505)) + UQ.C(3527) + texts.C(UQ.C(8538));
            // Side is compared as an integer. This one value picks the first tables, and every
            // other side gets the second.
            if ((Int32)stage.Game.SharedState.Side == VQ.C(13348))
            {
                // Both tables hold eight entries and F indexes them directly by PowerupNum, so a
                // number outside 0..7 throws IndexOutOfRangeException.
                titles = new String[8]
                {
                texts.C(UQ.C(8573)),
                texts.C(UQ.C(8596)),
                texts.C(UQ.C(8617)),
                texts.C(UQ.C(8636)),
                texts.C(UQ.C(8665)),
                texts.C(UQ.C(8688)),
                texts.C(UQ.C(8723)),
                texts.C(UQ.C(8746))
                };
                descriptions = new String[8]
                {
                texts.C(UQ.C(5661)) + suffix,
                texts.C(UQ.C(5696)) + suffix,
                texts.C(UQ.C(5630)) + suffix,
                texts.C(UQ.C(5729)) + suffix,
                texts.C(UQ.C(5152)) + suffix,
                texts.C(UQ.C(5230)) + suffix,
                texts.C(UQ.C(5117)) + suffix,
                texts.C(UQ.C(5187)) + suffix
                };
            }
            else
            {
                titles = new String[8]
                {
                texts.C(UQ.C(8777)),
                texts.C(UQ.C(8806)),
                texts.C(UQ.C(8835)),
                texts.C(UQ.C(8870)),
                texts.C(UQ.C(8899)),
                texts.C(UQ.C(8924)),
                texts.C(UQ.C(8943)),
                texts.C(UQ.C(8966))
                };
                descriptions = new String[8]
                {
                texts.C(UQ.C(6372)) + suffix,
                texts.C(UQ.C(6409)) + suffix,
                texts.C(UQ.C(6491)) + suffix,
                texts.C(UQ.C(6450)) + suffix,
                texts.C(UQ.C(6151)) + suffix,
                texts.C(UQ.C(6120)) + suffix,
                texts.C(UQ.C(6085)) + suffix,
                texts.C(UQ.C(6046)) + suffix
                };
            }
            // The array is kept by reference, not copied. F indexes it with the same PowerupNum,
            // so it needs at least eight entries.
            powerupTextures = sharedElements.m_texPowerupPics;
            powerupSprite = stage.Game.World.LabelPool.C();
            powerupSprite.set_E(depth + VQ.C(13496));
            powerupSprite.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.F(XP.C(XP.D(sharedElements.m_texPowerupPics[VQ.C(13500)].Width * VQ.cte(13504)), Stage.FixNoStretch), XP.C(SpritePanelBackground.get_H(), XP.D(VQ.cte(13508)))), XP.D(VQ.C(13512)))));
            currencyIcon = stage.Game.World.LabelPool.C();
            currencyIcon.set_L(currencyTexture);
            currencyIcon.N();
            currencyIcon.set_E(BtnConfirm.Entity.get_E() + VQ.C(13516));
            currencyIcon.set_G(XP.D(VQ.cte(13520)));
            costText = stage.Game.World.Hud.C();
            costText.set_L(elements.FontMain);
            costText.set_E(BtnConfirm.Entity.get_E() + VQ.C(13524));
            costText.set_G(XP.D(VQ.cte(13528)));
            costText.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
            ahq.C((K)currencyIcon, (K)BtnConfirm.Entity);
            ahq.C((K)costText, (K)BtnConfirm.Entity);
            ahq.C((K)powerupSprite, (K)SpritePanelBackground);
            HiddenPanelPos = new ZP(XP.D((Stage.ScreenWidth / VQ.C(13532))), XP.C(XP.D(VQ.C(13536)), Stage.FixY));
        }

        /// <summary>
        /// Centres icon and amount as one group on the confirm button. The group width is the
        /// scaled icon width plus the spacing plus the scaled text width, so the pair stays
        /// together as the number of digits changes.
        /// </summary>
        private void SetCost(Int32 cost)
        {
            costText.set_L(cost.ToString());
            costText.Q();
            XP iconWidth = XP.C(currencyIcon.get_H(), currencyIcon.get_G());
            XP spacing = XP.C(XP.D(VQ.C(13304)), Stage.FixNoStretch);
            XP textWidth = XP.C(costText.get_H(), costText.get_G());
            XP totalWidth = XP.E(XP.E(iconWidth, spacing), textWidth);
            // Both entities are detached while their positions are set and attached to the button
            // again afterwards. Keep the set_D calls between these two pairs of calls.
            ahq.C(currencyIcon);
            ahq.C(costText);
            currencyIcon.set_D(ZP.L(BtnConfirm.Entity.get_D(), new ZP(XP.D(XP.F(iconWidth, totalWidth), XP.D(VQ.C(13308))), XP.C(XP.D(VQ.C(13312)), Stage.FixNoStretch))));
            costText.set_D(ZP.L(BtnConfirm.Entity.get_D(), new ZP(XP.D(XP.F(totalWidth, textWidth), XP.D(VQ.C(13316))), XP.C(XP.D(VQ.C(13320)), Stage.FixNoStretch))));
            ahq.C((K)currencyIcon, (K)BtnConfirm.Entity);
            ahq.C((K)costText, (K)BtnConfirm.Entity);
        }

        public void F(DK powerup)
        {
            Int32 index = powerup.PowerupNum;
            // The power-up index is stored on the confirm button as a float, so the confirm action
            // can read which item was shown.
            BtnConfirm.FloatValue = XP.D(index);
            set_F(titles[index]);
            powerupSprite.set_L(powerupTextures[index]);
            powerupSprite.N();
            // The description must hold a {0} slot for StarsRequired. The suffix is joined before
            // formatting, so any brace in either text is parsed, and an unmatched one throws
            // FormatException.
            String message = String.Format(descriptions[index], powerup.StarsRequired);
            // Text width is the background width minus the scaled sprite width, so the message
            // fits beside the picture.
            Message.I(Message.get_I(), new ZP(XP.F(SpritePanelBackground.get_H(), XP.C(powerupSprite.get_H(), XP.D(VQ.cte(13324)))), SpritePanelBackground.get_I()), message);
            SetCost(powerup.CostDiamonds);
        }

        /// <summary>
        /// GuiController's name for F(powerup).
        /// </summary>
        public void SetPowerup(DK powerup)
        {
            F(powerup);
        }

        public override void C(XP deltaTime)
        {
            base.C(deltaTime);
            // Runs every frame after the base update, so the message follows the panel while it
            // slides.
            Message.set_I(ZP.L(get_F(), new ZP(XP.C(powerupSprite.get_H(), XP.D(VQ.cte(13328))), XP.D(VQ.C(13332)))));
        }
    }
}
