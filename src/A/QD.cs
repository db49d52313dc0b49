/*
 * Draws a battle clock from three pooled labels: a current pic, a next pic and a side-dependent
 * frame. The choices depend on battle.BattleTime. C(ZP), also reachable as SetPosition, picks the
 * textures again, moves all three labels to one position, and sets their values from the battle
 * timer. The display therefore changes only when that method runs again.
 */
using A;

namespace A
{
    public sealed class QD
    {
		protected Battle			battle;

		protected TB				currentPic;
		protected TB				nextPic;

		protected TB				frame;

		public					QD(DC world, Battle battle)
		{
			this.battle = battle;

			this.currentPic = world.LabelPool.C();
			this.currentPic.set_L(C(this.battle.BattleTime));
			this.currentPic.N();
			this.currentPic.set_E(0);

			this.nextPic = world.LabelPool.C();
			this.nextPic.set_L(D(this.battle.BattleTime));
			this.nextPic.N();
			this.nextPic.set_E(1);

			this.frame = world.LabelPool.C();
			// Order gets the frame at index 1 and any other side gets index 0. currentPic, nextPic
			// and frame use layers 0, 1 and 2.
			this.frame.set_L((this.battle.Game.SharedState.Side == ESide.Order) ? this.battle.m_texAllGUIPics[1] : this.battle.m_texAllGUIPics[0]);
			this.frame.N();
			this.frame.set_E(2);
		}

		protected FastTexture			C(JI time)
		{
			EDayTime dayTime = time.DayTime;

			if (!XP.H(time.Timer.get_C(), XP.D(22)))
			{
				if (dayTime == EDayTime.Evening)
					dayTime = EDayTime.Night;
				else
					dayTime = (EDayTime)((int)dayTime - 1);
			}

			return C(dayTime);
		}
		protected FastTexture			D(JI time)
		{
			EDayTime dayTime = time.DayTime;

			if (XP.H(time.Timer.get_C(), XP.D(23)))
			{
				if (dayTime == EDayTime.Evening)
					dayTime = EDayTime.Night;
				else
					dayTime = (EDayTime)((int)dayTime + 1);
			}

			return C(dayTime);
		}
		protected FastTexture			C(EDayTime dayTime)
		{
			ESide side = this.battle.Game.SharedState.Side;
			int picIndex = (side == ESide.Order) ? 8 : 16;

			FastTexture texture = this.battle.m_texAllGUIPics[picIndex];
			return texture;
		}

		public void				SetPosition(ZP position)
		{
			C(position);
		}

		public void				C(ZP position)
		{
			this.currentPic.set_L(C(this.battle.BattleTime));
			this.currentPic.N();

			this.nextPic.set_L(D(this.battle.BattleTime));
			this.nextPic.N();

			this.currentPic.set_D(position);
			this.nextPic.set_D(position);
			this.frame.set_D(position);

			XP hour = this.battle.BattleTime.Timer.get_C();
			bool afterNoon = XP.H(hour, XP.D(12));

			// Both branches keep a gap of 48 between the two pics' values: 126 against 78 past the
			// XP.H test with 12, and 198 against 150 otherwise.
			if (afterNoon)
			{
				this.currentPic.set_C(XP.D(126));
				this.nextPic.set_C(XP.D(78));
			}
			else
			{
				this.currentPic.set_C(XP.D(198));
				this.nextPic.set_C(XP.D(150));
			}

			XP offsetX = XP.C(XP.C(XP.E(this.battle.BattleTime.cwl().get_C(), XP.D(130)), XP.D(430)), XP.D(30));
			this.currentPic.set_J(offsetX);
			this.nextPic.set_J(offsetX);
		}
    }
}
