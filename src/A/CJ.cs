/*
 * Holds up to four kinds of pending order records, each tying a TJ source to a target, item,
 * enchantment or spell. Building any record sets one static flag that all CJ instances share,
 * while the handled flag belongs to each instance.
 */
namespace A
{
	public sealed class CJ
	{
		public sealed class YI
		{
			public readonly TJ C;

			public readonly V bce;

			public ELevelObj bcf;

			public YI(TJ source, V target, ELevelObj levelObj)
			{
				this.C = source;
				this.bce = target;
				this.bcf = levelObj;
				// The flag is static, so creating this record changes Triggered and IsActive on
				// every CJ instance, not only the one that later holds it.
				CJ.triggered = VQ.C(31768) != 0;
			}
		}

		public sealed class ZI
		{
			public readonly TJ C;

			public AQ bcg;

			public readonly V bch;

			public ZI(TJ source, AQ item, V target)
			{
				this.C = source;
				this.bcg = item;
				this.bch = target;
				CJ.triggered = VQ.C(31772) != 0;
			}
		}

		public sealed class AJ
		{
			public readonly TJ C;

			public readonly EEnchantment bci;

			public AQ bcj;

			public AJ(TJ source, EEnchantment enchantment, AQ item)
			{
				this.C = source;
				this.bci = enchantment;
				this.bcj = item;
				CJ.triggered = VQ.C(31776) != 0;
			}
		}

		public sealed class BJ
		{
			public readonly TJ C;

			public readonly ESpell bck;

			public AQ bcl;

			public BJ(TJ source, ESpell spell, AQ item)
			{
				this.C = source;
				this.bck = spell;
				this.bcl = item;
				CJ.triggered = VQ.C(31780) != 0;
			}
		}

		public CJ.YI C;

		public CJ.ZI bca;

		public CJ.AJ bcb;

		public CJ.BJ bcc;

		/// <summary>
		/// One value shared by all CJ instances. Each nested record's constructor writes it, and so
		/// does the Triggered setter.
		/// </summary>
		private static bool triggered;

		protected bool D;

		public bool Triggered
		{
			get
			{
				return CJ.triggered;
			}
			set
			{
				CJ.triggered = value;
			}
		}

		/// <summary>
		/// The battle GUI's name (InputState.IsActive): an order is pending.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return this.Triggered;
			}
		}

		/// <summary>
		/// The battle GUI's name (InputState.Cancelled) for Handled.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				// Cancelled and Handled both read and write the same per-instance field D, so
				// setting either one changes the other.
				return this.Handled;
			}
			set
			{
				this.Handled = value;
			}
		}

		public bool Handled
		{
			get
			{
				return this.D;
			}
			set
			{
				this.D = value;
			}
		}
	}
}
