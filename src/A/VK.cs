/*
 * Shows a title sprite taken from a container's label pool and animates its vertical position
 * while a show timer runs. C(container, texture) must run first, because it creates the timer that
 * C() and D(deltaTime) use. C() sets that timer to OM.bwp, and D moves the sprite each frame until
 * the timer reports done.
 */
using UnityEngine;

namespace A
{
	public sealed class VK
	{
		protected TB titleSprite;

		protected OM showTimer;

		protected XP showDuration;

		[global::System.Runtime.CompilerServices.SpecialName]
		public TB get_C()
		{
			return titleSprite;
		}

		public void C()
		{
			showTimer.set_C(OM.bwp);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public A.XP get_ShowDuration()
		{
			return showDuration;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void set_ShowDuration(A.XP value)
		{
			showDuration = value;
		}

		public void C(DC container, FastTexture texture)
		{
			showTimer = new OM();
			titleSprite = container.LabelPool.C();
			titleSprite.set_L(texture);
			titleSprite.M();
			titleSprite.set_E(VQ.C(46548));
			titleSprite.set_D(new ZP(XP.D(Stage.ScreenWidth / VQ.C(46552)), XP.D(titleSprite.get_I(), XP.D(VQ.C(46556)))));
			showDuration = Global.Consts.UI.Title.ShowAnimationDuration.Default;
		}

		public void D(A.XP deltaTime)
		{
			if (showTimer.D())
			{
				return;
			}

			showTimer.E(deltaTime, showDuration);
			// progress is shaped from the timer value. y is blended by CQ.F between left and
			// right, while x stays fixed.
			XP progress = XP.F(XP.D(VQ.cte(46560)), XP.C(XP.F(XP.D(VQ.cte(46564)), showTimer.get_C()), XP.F(XP.D(VQ.cte(46568)), showTimer.get_C())));
			XP left = XP.F(XP.D(XP.D(titleSprite.get_I()), XP.D(VQ.C(46572))), XP.C(XP.D(VQ.cte(46576)), Stage.FixY));
			XP right = XP.D(titleSprite.get_I(), XP.D(VQ.C(46580)));
			XP y = CQ.F(left, right, progress);
			titleSprite.set_D(new ZP(XP.D(Stage.ScreenWidth / VQ.C(46584)), y));
		}
	}
}
