/*
 * Shows a reward notice: F takes a DJ record and copies its reason, amount and currency into the
 * title, the currency icon and three text labels, widening the background when the reason text
 * needs it. C then lays out the amount row and the confirm button against the panel and the
 * current label sizes. The constructor builds every widget, starts the panel at HiddenPanelPos and
 * runs one C pass so the layout exists before the first F call. SetReward is the public entry
 * point that forwards to F.
 */
using static Global;

namespace A
{
	public sealed class BF : BG
	{
		private readonly TB currencyIcon;

		private readonly WB amountLabel;

		private readonly WB reasonText;

		private readonly WB amountText;

		private readonly UM texts;

		private readonly CommonElements elements;

		/// <summary>
		/// Padding added to reasonText's width when F refits the background width.
		/// </summary>
		private readonly XP textPadding;

		private readonly XP screenMargin;

		private DJ.EReason rewardReason;

		private int reward;

		private ECurrency currency;

		private ZD btnConfirm;

		public DJ.EReason RewardReason
		{
			get
			{
				return rewardReason;
			}
			private set
			{
				rewardReason = value;
			}
		}

		public int Reward
		{
			get
			{
				return reward;
			}
			private set
			{
				reward = value;
			}
		}

		public ECurrency Currency
		{
			get
			{
				return currency;
			}
			private set
			{
				currency = value;
			}
		}

		public ZD BtnConfirm
		{
			get
			{
				return btnConfirm;
			}
			private set
			{
				btnConfirm = value;
			}
		}

		public BF(Stage stage, CommonElements commonelements, int depth)
			: base(stage, commonelements, XP.C(XP.D(VQ.C(13224)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13228)), Stage.FixNoStretch), UQ.C(3527), commonelements.m_texBtnX, depth)
		{
			texts = stage.Game.SharedState.Texts;
			elements = commonelements;
			DC drawelement = stage.Game.World;
			FastTexture buttontextures = elements.m_texBtnGreat;
			// Disabled-state texture array for the confirm button; only the one slot assigned
			// below is filled, and it holds an m_texBtnEmpty texture.
			FastTexture[] statedisabledgrouptextures = new FastTexture[VQ.C(13232)];
			statedisabledgrouptextures[VQ.C(13236)] = elements.m_texBtnEmpty[VQ.C(13240)];
			I i = new I(drawelement, buttontextures, statedisabledgrouptextures, commonelements.FontMain, stage.Game.SharedState.Side);
			i.set_L(stage.Game.SharedState.Texts.C(UQ.C(8494)));
			i.set_L(XP.D(VQ.cte(13244)));
			i.set_E(depth + VQ.C(13248));
			BtnConfirm = AE.C(i);
			RelatedButtons.C(BtnConfirm);
			currencyIcon = stage.Game.World.LabelPool.C();
			currencyIcon.set_L(commonelements.m_texCurrency[VQ.C(13252)]);
			currencyIcon.N();
			currencyIcon.set_E(depth + VQ.C(13256));
			currencyIcon.set_G(XP.D(VQ.cte(13260)));
			amountLabel = stage.Game.World.Hud.C();
			amountLabel.set_L(commonelements.FontSmall);
			amountLabel.set_E(depth + VQ.C(13264));
			amountLabel.set_F(Consts.UI.FontColour.OrderMoney);
			reasonText = stage.Game.World.Hud.C();
			reasonText.set_L(commonelements.FontSmall);
			reasonText.set_E(depth + VQ.C(13268));
			reasonText.set_F(Consts.UI.FontColour.OrderMoney);
			amountText = stage.Game.World.Hud.C();
			amountText.set_L(commonelements.FontSmall);
			amountText.set_E(depth + VQ.C(13272));
			amountText.set_F(Consts.UI.FontColour.OrderMoney);
			BtnClose.E(XP.D(VQ.C(13276)));
			VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(13280)), XP.C(XP.D(VQ.C(13284)), Stage.FixY));
			HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(13288)), XP.C(XP.D(VQ.C(13292)), Stage.FixY));
			Fragile = VQ.C(13296) != 0;
			// F starts equal to HiddenPanelPos, and the C call that follows lays the widgets out
			// from that starting value.
			set_F(HiddenPanelPos);
			C(XP.D(VQ.cte(13300)));
		}

		public void F(DJ sc)
		{
			RewardReason = sc.C;
			Reward = sc.bcm;
			Currency = sc.bcn;
			// The currency's integer value is compared with one constant to choose which of two
			// m_texCurrency entries to show.
			currencyIcon.set_L(elements.m_texCurrency[((int)Currency != VQ.C(13140)) ? VQ.C(13148) : VQ.C(13144)]);
			// The reason's enum name is passed to texts.C to get the title text.
			set_F(texts.C(sc.C.ToString()));
			amountLabel.set_L(texts.C(UQ.C(8377)));
			amountLabel.Q();
			amountText.set_L(sc.bcm.ToString());
			amountText.Q();
			// Gift shows the sender-supplied sc.bco text as is, while Purchase and SpecialOffer
			// use entries from texts; any other reason leaves reasonText showing whatever text it
			// had before.
			switch (sc.C)
			{
			case DJ.EReason.Gift:
				reasonText.set_L(sc.bco);
				break;
			case DJ.EReason.Purchase:
				reasonText.set_L(texts.C(UQ.C(8408)));
				break;
			case DJ.EReason.SpecialOffer:
				reasonText.set_L(texts.C(UQ.C(8447)));
				break;
			}
			reasonText.Q();
			// When XP.H holds for the padded text width and the background width, reasonText's
			// width is rebuilt through CQ.D from the screen width, screenMargin and textPadding.
			// The background width is then rebuilt from that new width and textPadding, so the
			// panel follows the text.
			if (XP.H(XP.E(reasonText.get_H(), textPadding), SpritePanelBackground.get_H()))
			{
				reasonText.set_H(CQ.D(reasonText.get_H(), XP.F(XP.F(XP.D(Stage.ScreenWidth), screenMargin), textPadding)));
				SpritePanelBackground.set_H(XP.E(reasonText.get_H(), textPadding));
			}
		}

		/// <summary>
		/// EndGame's name for F(DJ): shows a pending reward.
		/// </summary>
		public void SetReward(DJ reward)
		{
			F(reward);
		}

		public override void C(XP elementsz)
		{
			base.C(elementsz);
			// The order of these three lines matters: amountLabel is placed from get_F() and the
			// widths of the icon and amount text, the icon from amountLabel's new position, and
			// amountText from the icon's. Reordering them would use positions left over from the
			// previous call.
			amountLabel.set_D(ZP.L(get_F(), new ZP(XP.F(XP.F(XP.C(XP.D(VQ.C(13152)), Stage.FixNoStretch), XP.D(XP.C(currencyIcon.get_H(), currencyIcon.get_G()), XP.D(VQ.C(13156)))), XP.D(XP.C(amountText.get_H(), amountText.get_G()), XP.D(VQ.C(13160)))), XP.C(XP.D(VQ.C(13164)), Stage.FixNoStretch))));
			currencyIcon.set_D(ZP.L(amountLabel.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(13168)), Stage.FixNoStretch), XP.D(XP.C(amountLabel.get_H(), amountLabel.get_G()), XP.D(VQ.C(13172)))), XP.C(XP.D(VQ.C(13176)), Stage.FixNoStretch))));
			amountText.set_D(ZP.L(currencyIcon.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(13180)), Stage.FixNoStretch), XP.D(XP.C(amountText.get_H(), amountText.get_G()), XP.D(VQ.C(13184)))), XP.C(XP.D(VQ.C(13188)), Stage.FixNoStretch))));
			reasonText.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(13192)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13196)), Stage.FixNoStretch))));
			BtnConfirm.C(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(13200)), Stage.FixNoStretch), XP.E(XP.F(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(13204))), XP.D(BtnConfirm.Entity.get_I(), XP.D(VQ.C(13208)))), XP.C(XP.D(VQ.C(13212)), Stage.FixNoStretch)))));
			BtnConfirm.D();
		}
	}
}
