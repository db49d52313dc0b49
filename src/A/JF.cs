using System;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Row showing the player name with an action button. Clicks are passed on through event E.
    /// </summary>
    public sealed class JF : IF
    {
        private readonly SharedState sharedState;

        private readonly WB playerNameText;

        private readonly UB actionButton;

        private readonly ZD buttonControl;

        private EventHandler buttonClicked;

        public event EventHandler E
        {
            add { buttonClicked += value; }
            remove { buttonClicked -= value; }
        }

        public JF(Game game, UG buttons, FastTexture buttonTexture, TO font, Int32 depth, ZP offset) : base(game.World, font, depth, offset, game.SharedState.Texts.C(UQ.C(8356)))
        {
            sharedState = game.SharedState;
            playerNameText = game.World.Hud.C();
            playerNameText.set_L(font);
            playerNameText.set_F((Int32)game.SharedState.Side != VQ.C(13832) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            playerNameText.set_L(game.SharedState.PlayerName);
            playerNameText.Q();
            playerNameText.set_E(depth);
            playerNameText.set_G(XP.D(VQ.cte(13836)));
            actionButton = new UB(game.World, buttonTexture, font);
            actionButton.set_L(game.SharedState.Texts.C(UQ.C(9017)));
            actionButton.set_L(XP.D(VQ.cte(13840)));
            actionButton.set_L(new ZP(XP.D(VQ.C(13844)), XP.C(XP.D(VQ.C(13848)), Stage.FixY)));
            actionButton.set_H(XP.C(XP.D(VQ.C(13852)), Stage.FixNoStretch));
            actionButton.set_I(XP.C(XP.D(VQ.C(13856)), Stage.FixNoStretch));
            actionButton.set_E(depth);
            buttonControl = AE.C((K)actionButton);
            buttonControl.add_C(OnButtonClicked);
            buttons.C(buttonControl);
        }

        private void OnButtonClicked(System.Object sender, EventArgs e)
        {
            // Subscribers receive this row as sender, not the button control.
            CM.C(buttonClicked, this);
        }

        public override void D(ZP position)
        {
            // The base call places the title. The button is placed next, and the name last because
            // it is positioned from the button.
            base.D(position);
            actionButton.set_D(ZP.L(ZP.L(position, aap), new ZP(XP.F(XP.C(Stage.FixNoStretch, XP.D(VQ.C(13816))), actionButton.get_H()), XP.D(VQ.C(13820)))));
            // The name is read again on every call, so a rename shows without rebuilding the row.
            playerNameText.set_L(sharedState.PlayerName);
            playerNameText.Q();
            playerNameText.set_D(ZP.L(actionButton.get_D(), new ZP(XP.D(XP.F(XP.D(actionButton.get_H()), playerNameText.get_H()), XP.D(VQ.C(13824))), XP.C(XP.D(VQ.C(13828)), Stage.FixNoStretch))));
        }
    }
}
