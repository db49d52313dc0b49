/*
 * Keeps a list of links that make each target K follow changes of its source K. Each MJ records
 * both objects' position and scale when it is created; D() applies every link, and C(K) drops
 * every link whose target is that exact object.
 */
namespace A
{
	public	sealed	class	OJ
	{
		public	sealed	class	MJ
		{
			private	readonly	K		target;
			private	readonly	K		source;

			private	readonly	ZP		targetPosition;
			private	readonly	XP		targetScale;

			private	readonly	ZP		sourcePosition;
			private	readonly	XP		sourceScale;

			public				K		get_C			()		{return target;}

			public						MJ				(K target, K source) {this.target = target; this.source = source; targetPosition = target.get_D(); targetScale = target.get_G(); sourcePosition = source.get_D(); sourceScale = source.get_G();}

			/// <summary>
			/// Works from the snapshot taken in the constructor on every call, so repeated calls do
			/// not compound, and any change made to the target since then is overwritten.
			/// </summary>
			public	void				C				()
			{
				ZP	offset			= ZP		.K(source.get_D(), sourcePosition);
				XP	scaleRatio			= XP		.D(source.get_G(), sourceScale);
				XP	scaleDelta			= XP		.D(XP.F(source.get_G(), sourceScale), sourceScale);
				get_C().set_D	(ZP			.L(ZP.L(targetPosition, offset), ZP.J(ZP.K(targetPosition, sourcePosition), scaleDelta)));
				get_C().set_G	(XP			.C(targetScale, scaleRatio));
			}
		}
		
		private	readonly	System.Collections.Generic.List<MJ>	links				= new System.Collections.Generic.List<MJ>();
		
		public						System.Collections.Generic.IEnumerable<MJ>	get_C	() {return	links;	}

		public				OJ() {}

		public	void			C				(K target, K source)
		{
			MJ	link	= new MJ(target, source);
			links			.Add(link);
		}
		public	void			C				(K target)
		{
			links			.RemoveAll(delegate(MJ link) {return (object) link	.get_C() == (object) target;});
		}
        public  void			D				()
        {
            foreach (MJ link in links)
                link.C();
        }
	}
}
