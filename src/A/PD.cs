/*
 * Hands out textures at random without repeats until each has been drawn; a drawn texture can be
 * put back to be drawn again.
 */
using A;

namespace A
{
	public sealed class PD
	{
		protected int						count;
		protected System.Collections.Generic.List<int>	indices;
		protected FastTexture[]					textures;
		protected System.Collections.Generic.Dictionary<FastTexture, int>	lookup;

		public						PD(FastTexture[] textures)
		{
			this.indices = new System.Collections.Generic.List<int>(textures.Length);
			this.lookup = new System.Collections.Generic.Dictionary<FastTexture, int>(textures.Length);

			FastTexture[] source = textures;
			int i = 0;

			while (i < source.Length)
			{
				FastTexture texture = source[i];

				int index = this.count;
				this.count += 1;
				this.indices.Add(index);
				this.lookup.Add(texture, index);

				this.textures = textures;

				i += 1;
			}
		}
		public FastTexture			C()
		{
			if (this.count == 0)
				return null;

			// With three textures, indices [0,1,2] and count 3, a pick of 0 returns texture 0.
			// count becomes 2 and the last active index moves into the picked slot, giving
			// [2,1,2], of which only the first two are active.
			int pick = UnityEngine.Random.Range(0, this.count);
			FastTexture texture = this.textures[this.indices[pick]];

			this.count -= 1;

			if (pick < this.count)
				this.indices[pick] = this.indices[this.count];

			return texture;
		}
		public void				C(FastTexture texture)
		{
			int index = this.lookup[texture];

			this.indices[this.count] = index;
			this.count += 1;
		}
	}
}
