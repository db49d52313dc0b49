/*
 * A vertical slider built on KE: a track sprite and a knob sprite, with a value between min and
 * max set by dragging along the track. The control's size is copied from the track sprite, and the
 * knob travels over the track height less its own height, so it stays inside the track. D(ZP) is
 * the per-frame call: it moves the control, runs the base update, reads input while active, then
 * places the knob from Value and moves both sprites.
 */
using UnityEngine;

namespace A
{
	public sealed class EH : KE
	{
		private readonly TB trackSprite;

		private readonly TB knobSprite;

		private readonly XP minValue;

		private readonly XP maxValue;

		private XP knobY;

		private XP currentValue;

		public XP Value
		{
			get
			{
				return currentValue;
			}
			private set
			{
				currentValue = value;
			}
		}

		private XP TrackBottom
		{
			get
			{
				// Lowest knob position, built from the control's y, its height and the knob's
				// height, each height divided by a constant.
				return XP.E(XP.F(get_D().cms, XP.D(get_E(), XP.D(VQ.C(23644)))), XP.D(knobSprite.get_I(), XP.D(VQ.C(23648))));
			}
		}

		private XP TrackLength
		{
			get
			{
				// Travel left for the knob; a knob as tall as the track has none.
				return XP.F(get_E(), knobSprite.get_I());
			}
		}

		private XP ValueRange
		{
			get
			{
				return XP.F(maxValue, minValue);
			}
		}

		public EH(Game game, FastTexture trackTexture, FastTexture knobTexture, ZP position, int layer, XP min, XP max, XP initialValue)
			: base(game, position, XP.D(VQ.C(23668)), XP.D(VQ.C(23672)), layer)
		{
			trackSprite = game.World.LabelPool.C();
			trackSprite.set_L(trackTexture);
			trackSprite.N();
			trackSprite.set_E(layer);
			trackSprite.set_G(XP.D(VQ.C(23676)));
			// The control's size is taken from the scaled track sprite, replacing the constants
			// passed to the base constructor.
			set_D(trackSprite.get_H());
			set_E(trackSprite.get_I());
			knobSprite = game.World.LabelPool.C();
			knobSprite.set_L(knobTexture);
			knobSprite.N();
			knobSprite.set_E(layer + VQ.C(23680));
			minValue = min;
			maxValue = max;
			Value = initialValue;
			// Computed here so the knob position is valid before the first D(ZP) call.
			UpdateKnobPosition();
		}

		protected override void C()
		{
			// Keeps the track sprite's height equal to the control's whenever the base class calls
			// this.
			trackSprite.set_I(get_E());
		}

		private void UpdateKnobPosition()
		{
			// Value less min is divided by the range, giving its fraction along the track.
			XP fraction = XP.D(XP.F(Value, minValue), ValueRange);
			knobY = XP.E(TrackBottom, XP.C(fraction, TrackLength));
		}

		public void D(ZP position)
		{
			set_D(position);
			((KE)this).D();
			if (IsActive)
			{
				HandleInput();
			}
			// The knob is recomputed after input, so a drag shows in the same frame.
			UpdateKnobPosition();
			UpdateSprites();
		}

		private void HandleInput()
		{
			// ul holds the drag state: a press while in state C switches to a state cast from a
			// constant, and while in state E the pointer sets Value until release.
			switch (ul)
			{
			case JE.C:
				if (ui.IsDown)
				{
					ul = (JE)VQ.C(23652);
				}
				break;
			case JE.E:
				// Pointer y becomes a track fraction using the same TrackBottom and TrackLength as
				// the knob. CQ.E then clamps it between two constants before it is mapped onto the
				// value range.
				XP fraction = XP.D(XP.F(XP.D(ui.PosY), TrackBottom), TrackLength);
				XP clamped = CQ.E(fraction, XP.D(VQ.C(23656)), XP.D(VQ.C(23660)));
				Value = XP.E(minValue, XP.C(ValueRange, clamped));
				if (!ui.IsDown)
				{
					ul = (JE)VQ.C(23664);
				}
				break;
			}
		}

		private void UpdateSprites()
		{
			trackSprite.set_D(get_D());
			knobSprite.set_D(new ZP(get_D().cmr, knobY));
		}
	}
}
