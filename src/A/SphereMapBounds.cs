/*
 * Tests start, end and length against a sphere raised above the owner's map position by a share of
 * the owner's height.
 */
namespace A
{
    public sealed class SphereMapBounds : MapBounds
    {
        public SphereMapBounds(W owner) : base(owner, (EBoundsType)VQ.C(49652))
        {
        }

        public XP Height
        {
            get
            {
                return this.owner.I;
            }
        }

        public override bool IsHit(AQ start, AQ end, XP length)
        {
            XP heightFactor = XP.D(VQ.cte(49648));
            // The centre's height comes from owner.I through Height, scaled by a VQ factor.
            AQ center = new AQ(this.Center.cmr, this.Center.cms, XP.C(this.Height, heightFactor));
            XP distance = XP.D(AQ.L(AQ.T(center, start), AQ.T(center, end)).G(), length);
            // The limit widens Radius by SphereSensitiveAreaAdd.
            XP limit = XP.E(this.Radius, Global.Consts.UI.Map.SphereSensitiveAreaAdd);
            bool isHit = XP.IsLessOrEqual(distance, limit);
            return isHit;
        }
    }
}
