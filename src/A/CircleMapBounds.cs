/*
 * Tests a map point against a circle around the owner, widened by CircleSensitiveAreaAdd.
 */
namespace A
{
    public sealed class CircleMapBounds : MapBounds
    {
        public CircleMapBounds(W owner) : base(owner, (EBoundsType)VQ.C(49644))
        {
        }

        public override bool IsHit(AQ start, AQ end, XP length)
        {
            // Only the first two components of end are read; start and length do not affect the
            // result.
            ZP offset = ZP.K(this.Center, new ZP(end.cmu, end.cmv));
            XP distance = offset.G();
            XP limit = XP.E(this.Radius, Global.Consts.UI.Map.CircleSensitiveAreaAdd);
            bool isHit = XP.IsLessOrEqual(distance, limit);
            return isHit;
        }
    }
}
