/*
 * Draws a hint sprite with a text label over it. It fades in and out with its Visible flag and
 * pulses in size on a repeating flash timer. The constructor sizes the label from the sprite and
 * colours it by the player's side. C(ZP) places and shows the hint and E() hides it at once. Each
 * frame, either C(XP) or D(XP, ZP, XP) advances both timers and moves sprite and label together;
 * D(XP, ZP, XP) also applies an outside offset and scale.
 */
using UnityEngine;

namespace A
{
	public sealed class CH
	{
		protected TB sprite;

		protected R label;

		protected ZP basePosition;

		protected OM flashTimer;

		protected OM fadeTimer;

		protected bool isFlipped;

		private bool visible;

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		public CH(Stage stage, FastTexture texture, TO font, string text, int layer)
		{
			flashTimer = new OM();
			fadeTimer = new OM();
			sprite = stage.Game.World.LabelPool.C();
			sprite.set_L(texture);
			sprite.N();
			sprite.set_E(layer);
			sprite.set_C(XP.D(VQ.cte(23588)));
			// The label box takes the sprite's width through CQ.I and its height as is, so the
			// text is laid out over the sprite's area.
			ZP labelSize = new ZP(CQ.I(sprite.get_H()), sprite.get_I());
			XP textScale = XP.D(VQ.cte(23592));
			label = new R(stage.Game.World, font, textScale, layer + VQ.C(23596), (EHorizontalAlignment)VQ.C(23600));
			label.I(ZP.D(Vector2.zero), labelSize, text);
			// Side is compared with a constant: a match picks the Order info colour, anything else
			// the Chaos one.
			label.H(((int)stage.Game.SharedState.Side != VQ.C(23604)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			label.set_J(XP.D(VQ.cte(23608)));
			label.K(XP.D(VQ.cte(23612)));
		}

		public void C()
		{
			sprite.set_I(XP.D(sprite.get_I()));
			// isFlipped affects only C(XP), which then moves the label away from the sprite by a
			// constant offset.
			isFlipped = (VQ.C(23508) != 0);
		}

		public void D()
		{
			sprite.set_H(XP.D(sprite.get_H()));
		}

		public void C(ZP position)
		{
			Visible = (VQ.C(23512) != 0);
			// basePosition is the given position combined with a constant offset scaled by
			// Stage.FixNoStretch, and both update methods start from it.
			basePosition = ZP.L(position, new ZP(XP.C(XP.D(VQ.C(23516)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(23520)), Stage.FixNoStretch)));
		}

		public void E()
		{
			// Sprite alpha, label alpha and the fade timer are all set at once, so the next update
			// starts from these values instead of fading from the previous alpha.
			Visible = (VQ.C(23524) != 0);
			label.K(XP.D(VQ.cte(23528)));
			sprite.set_C(XP.D(VQ.cte(23532)));
			fadeTimer.set_C(XP.D(VQ.cte(23536)));
		}

		public void D(XP deltaTime, ZP offset, XP scale)
		{
			// Visible and the show and hide durations drive the fade timer, and its value is used
			// directly as the alpha of both sprite and label.
			fadeTimer.C(Visible, deltaTime, Global.Consts.Campaign.TapHere.ShowDuration, Global.Consts.Campaign.TapHere.HideDuration);
			XP alpha = fadeTimer.get_C();
			sprite.set_C(alpha);
			label.K(alpha);
			flashTimer.dal(deltaTime, Global.Consts.Campaign.TapHere.FlashDuration);
			XP minPulse = XP.D(VQ.cte(23540));
			// pulse comes from minPulse and a second constant, weighted by CQ.G of the flash timer
			// value times CQ.cnb. The same pulse sets both sizes and the shift below.
			XP pulse = XP.E(minPulse, XP.C(XP.F(XP.D(VQ.C(23544)), minPulse), CQ.G(XP.C(flashTimer.get_C(), CQ.cnb))));
			sprite.set_G(XP.C(pulse, scale));
			label.set_H(XP.C(pulse, scale));
			// Unlike C(XP), this scales basePosition and pulse by scale and adds offset, so a
			// caller can move and zoom the hint along with its parent. The last term shifts the
			// sprite by a part of its own size that depends on pulse.
			ZP position = ZP.L(ZP.L(ZP.J(basePosition, scale), offset), ZP.J(new ZP(XP.C(XP.D(sprite.get_H()), XP.D(VQ.cte(23548))), XP.C(sprite.get_I(), XP.D(VQ.cte(23552)))), XP.F(XP.D(VQ.C(23556)), pulse)));
			sprite.set_D(position);
			label.set_I(position);
		}

		public void C(XP deltaTime)
		{
			fadeTimer.C(Visible, deltaTime, Global.Consts.Campaign.TapHere.ShowDuration, Global.Consts.Campaign.TapHere.HideDuration);
			XP alpha = fadeTimer.get_C();
			sprite.set_C(alpha);
			label.K(alpha);
			flashTimer.dal(deltaTime, Global.Consts.Campaign.TapHere.FlashDuration);
			XP minPulse = XP.D(VQ.cte(23560));
			XP pulse = XP.E(minPulse, XP.C(XP.F(XP.D(VQ.C(23564)), minPulse), CQ.G(XP.C(flashTimer.get_C(), CQ.cnb))));
			sprite.set_G(pulse);
			label.set_H(pulse);
			ZP position = ZP.L(basePosition, ZP.J(new ZP(XP.C(XP.D(sprite.get_H()), XP.D(VQ.cte(23568))), XP.C(sprite.get_I(), XP.D(VQ.cte(23572)))), XP.F(XP.D(VQ.C(23576)), pulse)));
			sprite.set_D(position);
			// Only this update honours isFlipped: the label gets the extra offset while the sprite
			// keeps the plain position.
			label.set_I(isFlipped ? ZP.L(position, new ZP(XP.D(VQ.C(23580)), XP.C(XP.D(VQ.C(23584)), Stage.FixNoStretch))) : position);
		}

		// EndGame's names (it calls this class HintText): Initialize = D() (called right after
		// construction, as CampaignMap does), Hide = E(), SetPosition = C(ZP), Update = C(XP).

		public void Initialize()
		{
			D();
		}

		public void Hide()
		{
			E();
		}

		public void SetPosition(ZP position)
		{
			C(position);
		}

		public void Update(XP deltaTime)
		{
			C(deltaTime);
		}
	}
}
