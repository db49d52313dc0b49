/*
 * Moves one picture from fromPosition to toPosition. Each C(elapsed) advances the timer against
 * ItemConsumptionTime, passes it the two positions and two pairs of end values, and writes each
 * result onto the picture. C() returns timer.D() for the caller to poll.
 */
namespace A
{
    public sealed class KI
    {
        public KI(TB picture, ZP from, ZP to)
        {
            this.picture = picture;
            this.fromPosition = from;
            this.toPosition = to;
        }

        public void C(DC renderer)
        {
            renderer.LabelPool.Release(this.picture);
            // Once released, the picture field is null, so C(elapsed) must not run again on this
            // instance.
            this.picture = null;
        }

        public void C(XP elapsed)
        {
            this.timer.E(elapsed, Global.Consts.UI.Marketplace.ItemConsumptionTime);
            this.picture.set_D(this.timer.C(this.fromPosition, this.toPosition));
            this.picture.set_G(this.timer.dao(XP.D(A.VQ.cte(29936)), Global.Consts.UI.Marketplace.ItemPicConsumedScale));
            TB tb = this.picture;
            tb.set_G(XP.C(tb.get_G(), this.picture.get_G()));
            this.picture.set_C(this.timer.dao(XP.D(A.VQ.cte(29940)), XP.D(A.VQ.cte(29944))));
        }

        public bool C()
        {
            return this.timer.D();
        }

        protected TB picture;

        protected OM timer = new OM(OM.bwp);

        protected ZP fromPosition;

        protected ZP toPosition;
    }
}
