/*
 * Builds one achievement row from pooled sprites and text objects and keeps it placed inside an
 * achievements panel. The setup C call first releases anything an earlier setup took. It then
 * chooses the icon, progress and reward parts from the achievement's state and computes each
 * part's offset once. D places every part at the panel's current get_F combined with its stored
 * offset, so it can run again as the panel moves, but only after setup. The parameterless C
 * returns every part to the world's MarkerPool, LabelPool or Hud and clears the fields.
 */
using A;

namespace A
{
    public sealed class ND
    {
		private Game						game;
		private DC							world;

		private BG							panel;

		private TB							icon;
		private WB							nameText;

		private bool						hasReward;
		private TB							rewardIcon;
		private WB							rewardText;

		private WB							progressText;		//progress

		private R							taskText;

		private MB							background;

		/// <summary>
		/// Offsets are fixed at setup and combined with the panel's get_F in D; the icon and
		/// progress offsets are not changed after they are computed.
		/// </summary>
		private ZP							iconOffset;
		private ZP							progressOffset;
		private ZP							nameOffset;

		private ZP							rewardIconOffset;
		private ZP							rewardTextOffset;
		private ZP							taskOffset;
		private ZP							backgroundOffset;

		public void								C(Game game, AchievementsPanel panel, Achievement achievement, ZP offset, XP width, XP height, int layer)
		{
			this.game = game;
			this.world = game.World;
			this.panel = panel;

			// Releasing first lets the same row be set up again without keeping earlier pooled
			// items. On a fresh row every field is null, so this does nothing.
			C();

			this.background = world.MarkerPool.C();
			this.background.set_H(width);
			this.background.set_I(height);
			// Layers within the row: background at layer, icon +2, reward icon +4, progress and
			// name +6, task +8, reward text +12.
			this.background.set_E(layer);
			this.background.set_F(new UnityEngine.Color(255, 255, 255));
			this.background.set_C(XP.D(0));

			this.backgroundOffset = offset;

			// alpha stays 30 for in-progress and empty rows and becomes 40 only for completed
			// ones. It is applied to every part except the background, which gets 0.
			XP alpha = XP.D(30);
			XP textScale = XP.D(80);

			this.hasReward = false;

			//icon
			this.icon = world.LabelPool.C();

			// Completed achievements show their group icon at alpha 40 and a reward; in-progress
			// ones show a percentage; the rest show the empty icon.
			int groupIndex = achievement.C();

			// E() is tested before get_D(), so a completed achievement never gets progress text,
			// even when get_D() is positive.
			if (achievement.E())
			{
				this.icon.set_L(panel.AchievementsElements.m_texGroups[groupIndex]);
				alpha = XP.D(40);

				this.hasReward = true;
			}
			else if (achievement.get_D() > 0)
			{
				this.icon.set_L(panel.AchievementsElements.m_texProgress);

				//progress
				this.progressText = world.Hud.C();
				this.progressText.set_L(panel.CommonElements.FontSmall);
				this.progressText.set_F((this.game.SharedState.Side != ESide.Order) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
				// Math.Max clamps any negative result to 0, so the label never starts with a minus
				// sign.
				int percent = System.Math.Max(0, CQ.E(XP.D(achievement.cvt())));
				// A percent of 45 gives the label "45%".
				this.progressText.set_L(percent + "%");
				this.progressText.Q();
				this.progressText.set_E(layer + 6);
				this.progressText.set_G(XP.D(75));
				this.progressText.set_C(alpha);
			}
			else
			{
				this.icon.set_L(panel.AchievementsElements.m_texEmpty);
			}

			this.icon.N();
			this.icon.set_E(layer + 2);
			this.icon.set_G(XP.D(2));
			this.icon.set_C(alpha);

			// Sizes come from the icon's get_H and get_G after its texture is set and N() has run,
			// so the texture choice above changes this offset.
			this.iconOffset = ZP.L(offset, new ZP(XP.C(XP.D(10), XP.F(XP.C(this.icon.get_H(), this.icon.get_G()), width)), XP.D(0)));

			//progress
			this.progressOffset = ZP.L(this.iconOffset, new ZP(XP.D(2), XP.C(XP.D(-30), Stage.FixY)));

			//texts (name, task, reward)
			XP textLeft = XP.C(XP.C(this.icon.get_H(), this.icon.get_G()), XP.D(20));
			XP textWidth = XP.F(width, textLeft);

			ZP textOrigin = ZP.L(offset, new ZP(XP.E(XP.C(XP.D(445), width), textLeft), XP.D(500)));

			XP lineHeight = XP.D(17);
			// The name takes one line height; the task gets what is left
			// of the row height.
			XP nameHeight = lineHeight;
			XP taskHeight = XP.F(height, nameHeight);

			this.nameText = world.Hud.C();
			this.nameText.set_L(panel.CommonElements.FontSmall);
			this.nameText.set_F((this.game.SharedState.Side != ESide.Order) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			this.nameText.set_L(achievement.Name);
			this.nameText.Q();
			this.nameText.set_E(layer + 6);
			this.nameText.set_G(textScale);
			this.nameText.set_C(alpha);

			//reward
			if (this.hasReward)
			{
				// Only completed achievements reach here. The amount is appended to the name and Q
				// runs again, so later offsets use the longer text's get_H.
				Achievement.Reward reward = achievement.cvu();

				this.nameText.set_L(achievement.Name + " (" + reward.Amount);
				this.nameText.Q();

				// Gold maps to the gold picture; any other currency maps to the premium picture.
				ECurrencyPic currencyPic = (reward.Currency == ECurrencyType.Gold) ? ECurrencyPic.Gold : ECurrencyPic.Premium;
				FastTexture currencyTexture = panel.CommonElements.m_texCurrency[(int)currencyPic];
				this.rewardIcon = world.LabelPool.C();
				this.rewardIcon.set_L(currencyTexture);
				this.rewardIcon.N();
				this.rewardIcon.set_G(XP.C(XP.D(4), textScale));
				this.rewardIcon.set_E(layer + 4);
				this.rewardIcon.set_C(alpha);

				this.rewardText = world.Hud.C();
				this.rewardText.set_L(panel.CommonElements.FontSmall);
				this.rewardText.set_F((this.game.SharedState.Side != ESide.Order) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
				this.rewardText.set_L("...");
				this.rewardText.Q();
				this.rewardText.set_E(layer + 12);
				this.rewardText.set_G(textScale);
				this.rewardText.set_C(alpha);
			}

			//task
			this.taskText = new R(world, panel.CommonElements.FontSmall, XP.D(590), layer + 8, EHorizontalAlignment.Right);
			this.taskText.I(ZP.get_G(), new ZP(textWidth, taskHeight), achievement.Task);
			this.taskText.H(this.nameText.get_F());
			this.taskText.set_J(XP.D(-10));
			this.taskText.K(alpha);

			this.nameOffset = ZP.L(textOrigin, new ZP(XP.C(XP.C(this.nameText.get_H(), this.nameText.get_G()), XP.D(5)), XP.E(XP.C(XP.F(nameHeight, height), XP.D(10)), XP.C(XP.D(8), Stage.FixY))));

			if (this.hasReward)
			{
				this.rewardIconOffset = ZP.L(this.nameOffset, new ZP(XP.E(XP.C(XP.E(XP.C(this.nameText.get_H(), this.nameText.get_G()), XP.C(this.rewardIcon.get_H(), this.rewardIcon.get_G())), XP.D(14)), XP.C(XP.D(3), Stage.FixNoStretch)), XP.C(XP.D(1), Stage.FixNoStretch)));
				this.rewardTextOffset = ZP.L(this.nameOffset, new ZP(XP.E(XP.E(XP.C(XP.E(XP.C(this.nameText.get_H(), this.nameText.get_G()), XP.C(this.rewardText.get_H(), this.rewardText.get_G())), XP.D(28)), XP.C(this.rewardIcon.get_H(), this.rewardIcon.get_G())), XP.C(XP.D(-1), Stage.FixNoStretch)), XP.D(2)));
			}

			this.taskOffset = ZP.L(textOrigin, new ZP(XP.D(5), XP.E(XP.C(XP.F(height, taskHeight), XP.D(15)), XP.C(XP.D(22), Stage.FixY))));

			// When taskText.get_H() is 1, the name offset and, for completed rows, both reward
			// offsets move by the same shift, so they stay aligned with each other. The icon,
			// progress and task offsets keep their values.
			if (this.taskText.get_H() == 1)
			{
				ZP shift = new ZP(XP.D(0), XP.C(XP.D(-16), Stage.FixY));

				this.nameOffset = ZP.L(this.nameOffset, shift);

				if (this.hasReward)
				{
					this.rewardIconOffset = ZP.L(this.rewardIconOffset, shift);
					this.rewardTextOffset = ZP.L(this.rewardTextOffset, shift);
				}
			}
		}
		/// <summary>
		/// Each part goes back to the pool it came from, and the field is nulled, so repeated calls
		/// are harmless. taskText is not pooled and gets its own H() call instead.
		/// </summary>
		public void								C()
		{
			if (this.background != null)
			{
				this.world.MarkerPool.C(this.background);
				this.background = null;
			}
			if (this.icon != null)
			{
				this.world.LabelPool.C(this.icon);
				this.icon = null;
			}
			if (this.nameText != null)
			{
				this.world.Hud.C(this.nameText);
				this.nameText = null;
			}
			if (this.rewardIcon != null)
			{
				this.world.LabelPool.C(this.rewardIcon);
				this.rewardIcon = null;
			}
			if (this.rewardText != null)
			{
				this.world.Hud.C(this.rewardText);
				this.rewardText = null;
			}
			if (this.progressText != null)
			{
				this.world.Hud.C(this.progressText);
				this.progressText = null;
			}
			if (this.taskText != null)
			{
				this.taskText.H();
				this.taskText = null;
			}
		}

		/// <summary>
		/// Expects a prior setup: background, icon, nameText and taskText are used without null
		/// checks. hasReward is true only when that setup also created rewardIcon and rewardText.
		/// </summary>
		public void								D()
		{
			this.background.set_D(ZP.L(this.panel.get_F(), this.backgroundOffset));
			this.icon.set_D(ZP.L(this.panel.get_F(), this.iconOffset));

			if (this.progressText != null)
				this.progressText.set_D(ZP.L(this.panel.get_F(), this.progressOffset));

			if (this.hasReward)
			{
				this.rewardIcon.set_D(ZP.L(this.panel.get_F(), this.rewardIconOffset));
				this.rewardText.set_D(ZP.L(this.panel.get_F(), this.rewardTextOffset));
			}

			this.nameText.set_D(ZP.L(this.panel.get_F(), this.nameOffset));
			this.taskText.set_I(ZP.L(this.panel.get_F(), this.taskOffset));
		}
    }
}
