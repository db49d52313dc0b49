/*
 * Shows a share icon for one of two networks, with a checkbox beside it, that slides into place
 * next to its parent menu after a delay. The constructor takes both sprites from the world's label
 * pool, adds the checkbox to the menu's RelatedButtons and fixes three offsets from the icon's
 * size. C(XP) re-arms it by restoring the saved checked state and resetting both timers. D(XP)
 * then runs each frame, and clicks write the new state back to SharedState for the next C(XP).
 */
using System;
using UnityEngine;

namespace A
{
	public sealed class BH
	{
		/// <summary>
		/// Network selector; the constructor compares its integer value with a constant to set
		/// isFacebook.
		/// </summary>
		public enum AH
		{
			C,
			D
		}

		private readonly SharedState sharedState;

		private readonly bool isFacebook;

		private readonly BG menu;

		private readonly ZP menuOffset;

		private readonly ZP shownOffset;

		private readonly ZP hiddenOffset;

		private readonly ZP checkboxOffset;

		private readonly OM delayTimer;

		/// <summary>
		/// Wait passed to delayTimer each frame; each C(XP) call replaces it.
		/// </summary>
		private XP delay;

		private readonly OM appearTimer;

		private readonly TB icon;

		private readonly TB checkboxSprite;

		private readonly ZD checkbox;

		private bool isChecked;

		public OM AppearTimer
		{
			get
			{
				return appearTimer;
			}
		}

		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				// Calls checkbox.E only when the value really changes, so assigning the same value
				// leaves the checkbox visual untouched.
				if (isChecked != value)
				{
					isChecked = value;
					checkbox.E(XP.D((!isChecked) ? VQ.C(23404) : VQ.C(23400)));
				}
			}
		}

		/// <summary>
		/// EndGame's name for IsChecked.
		/// </summary>
		public bool Checked
		{
			get
			{
				return IsChecked;
			}
		}

		public BH(SharedState state, DC world, BG parentMenu, FastTexture[] textures, AH network, ZP offset, int layer)
		{
			delayTimer = new OM();
			delay = XP.cmm;
			appearTimer = new OM();
			// The field is set directly, bypassing the setter, so the setter call further down
			// updates the checkbox only if it assigns a different value.
			isChecked = (VQ.C(23432) != 0);
			sharedState = state;
			isFacebook = ((int)network == VQ.C(23436));
			icon = world.LabelPool.C();
			// isFacebook picks which of two texture indices becomes the icon, so textures must be
			// long enough for every constant index used here.
			icon.set_L(textures[(!isFacebook) ? VQ.C(23444) : VQ.C(23440)]);
			icon.N();
			icon.set_E(layer);
			checkboxSprite = world.LabelPool.C();
			checkboxSprite.set_L(textures[VQ.C(23448)]);
			checkboxSprite.N();
			checkboxSprite.set_E(layer + VQ.C(23452));
			checkbox = AE.C((K)checkboxSprite);
			checkbox.add_C((EventHandler)OnCheckboxClicked);
			checkbox.set_D(XP.D(VQ.cte(23456)));
			checkbox.F(XP.D(VQ.cte(23460)));
			checkbox.set_C(VQ.C(23464) != 0);
			parentMenu.RelatedButtons.C(checkbox);
			menu = parentMenu;
			menuOffset = offset;
			// Offsets are built from the icon's width and height (get_H, get_I), read after N(),
			// so they follow the texture's size.
			shownOffset = new ZP(XP.C(icon.get_H(), XP.D(VQ.cte(23468))), XP.D(VQ.C(23472)));
			hiddenOffset = new ZP(XP.C(icon.get_H(), XP.D(VQ.cte(23476))), XP.D(VQ.C(23480)));
			checkboxOffset = (isFacebook ? new ZP(XP.C(icon.get_H(), XP.D(VQ.cte(23484))), XP.C(icon.get_I(), XP.D(VQ.cte(23488)))) : new ZP(XP.C(icon.get_H(), XP.D(VQ.cte(23492))), XP.C(icon.get_I(), XP.D(VQ.cte(23496)))));
			IsChecked = (VQ.C(23500) != 0);
			// One update at construction places icon and checkbox before any frame runs.
			D(XP.D(VQ.C(23504)));
		}

		private void OnCheckboxClicked(object sender, EventArgs e)
		{
			// The new state comes from comparing the current state, as 0 or 1, with a constant.
			IsChecked = ((isChecked ? 1 : 0) == VQ.C(23408));
			if (isFacebook)
			{
				// Stored per network so that C(XP) restores this choice the next time the icon is
				// shown.
				sharedState.LastFacebookBoxChecked = IsChecked;
			}
			else
			{
				sharedState.LastTwitterBoxChecked = IsChecked;
			}
			sharedState.ShowShareWithFriends = (VQ.C(23412) != 0);
		}

		public void C(XP showDelay)
		{
			// Replaces whatever state the checkbox had with the value last saved for this network.
			IsChecked = (isFacebook ? sharedState.LastFacebookBoxChecked : sharedState.LastTwitterBoxChecked);
			delay = showDelay;
			delayTimer.set_C(XP.D(VQ.cte(23416)));
			appearTimer.set_C(XP.D(VQ.cte(23420)));
			checkbox.set_C(VQ.C(23424) != 0);
		}

		public void D(XP deltaTime)
		{
			// appearTimer moves only once delayTimer.D() reports true; until then the icon stays
			// where appearTimer's current value puts it.
			delayTimer.E(deltaTime, delay);
			if (delayTimer.D())
			{
				appearTimer.E(deltaTime, XP.D(VQ.cte(23428)));
			}
			UpdatePosition();
		}

		private void UpdatePosition()
		{
			// progress is built from appearTimer's two values and from CQ.G of CQ.cnb times the
			// timer value squared. It is the only varying input between hiddenOffset and
			// shownOffset.
			XP progress = XP.E(appearTimer.get_C(), XP.C(appearTimer.get_D(), CQ.G(XP.C(CQ.cnb, XP.C(appearTimer.get_C(), appearTimer.get_C())))));
			ZP position = ZP.L(hiddenOffset, ZP.J(ZP.K(shownOffset, hiddenOffset), progress));
			// menu.get_F() is read at this moment, so a menu moved later in the same frame shows
			// up only on the next update; the checkbox then follows the icon by checkboxOffset.
			icon.set_D(ZP.L(ZP.L(menu.get_F(), menuOffset), position));
			checkbox.C(ZP.L(icon.get_D(), checkboxOffset));
			checkbox.D();
		}
	}
}
