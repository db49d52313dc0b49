/*
 * Base for map hit areas tied to an owner W. Subclasses supply IsHit, while Center and Radius are
 * read from the owner on every access, so they follow the owner as it moves.
 */
namespace A
{
    public abstract class MapBounds
    {
        protected EBoundsType boundsType;
        protected W owner;

        public MapBounds(W owner, EBoundsType boundsType)
        {
            this.owner = owner;
            this.boundsType = boundsType;
        }

        public EBoundsType BoundsType
        {
            get
            {
                return this.boundsType;
            }
        }

        public ZP Center
        {
            get
            {
                // The cast requires owner to be an L; otherwise it throws InvalidCastException.
                return ZP.D(((L)this.owner).Position);
            }
        }

        public XP Radius
        {
            get
            {
                return this.owner.Radius;
            }
        }

        public abstract bool IsHit(AQ start, AQ end, XP length);
    }
}
