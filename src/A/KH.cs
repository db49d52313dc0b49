using System.Collections.Generic;
using Prime31;

namespace A
{
	public sealed class KH : GH
	{
		/// <summary>
		/// Every queue method indexes this with the current locale, so a locale missing here makes
		/// the indexer throw KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<EGameLocale, string> localeSuffixes;

		/// <summary>
		/// Read only by C(JH), to pick the request path for a message's aggregation.
		/// </summary>
		protected static Dictionary<EAggregation, string> graphPaths;

		/// <summary>
		/// Each queue method reads its own item table, so an item must be present in the table that
		/// the method uses.
		/// </summary>
		private static readonly Dictionary<EMarketplaceItem, string> itemUrls;

		private static readonly Dictionary<EMarketplaceItem, string> itemUrlsForF;

		private static readonly Dictionary<EMarketplaceItem, string> itemUrlsForE;

		private static readonly Dictionary<EMarketplaceItem, string> itemUrlsForD;

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so a duplicate constant here would make the
		/// type initializer fail and leave KH unusable.
		/// </summary>
		static KH()
		{
			Dictionary<EGameLocale, string> dictionary = new Dictionary<EGameLocale, string>();
			dictionary.Add((EGameLocale)VQ.C(23736), UQ.C(13942));
			dictionary.Add((EGameLocale)VQ.C(23740), UQ.C(13975));
			dictionary.Add((EGameLocale)VQ.C(23744), UQ.C(14008));
			dictionary.Add((EGameLocale)VQ.C(23748), UQ.C(14041));
			dictionary.Add((EGameLocale)VQ.C(23752), UQ.C(14074));
			dictionary.Add((EGameLocale)VQ.C(23756), UQ.C(14107));
			dictionary.Add((EGameLocale)VQ.C(23760), UQ.C(14140));
			localeSuffixes = dictionary;
			Dictionary<EAggregation, string> dictionary2 = new Dictionary<EAggregation, string>();
			dictionary2.Add((EAggregation)VQ.C(23764), UQ.C(14173));
			dictionary2.Add((EAggregation)VQ.C(23768), UQ.C(14212));
			dictionary2.Add((EAggregation)VQ.C(23772), UQ.C(14259));
			dictionary2.Add((EAggregation)VQ.C(23776), UQ.C(14310));
			dictionary2.Add((EAggregation)VQ.C(23780), UQ.C(14355));
			dictionary2.Add((EAggregation)VQ.C(23784), UQ.C(14402));
			graphPaths = dictionary2;
			Dictionary<EMarketplaceItem, string> dictionary3 = new Dictionary<EMarketplaceItem, string>();
			dictionary3.Add((EMarketplaceItem)VQ.C(23788), UQ.C(14449));
			dictionary3.Add((EMarketplaceItem)VQ.C(23792), UQ.C(14554));
			dictionary3.Add((EMarketplaceItem)VQ.C(23796), UQ.C(14663));
			dictionary3.Add((EMarketplaceItem)VQ.C(23800), UQ.C(14770));
			dictionary3.Add((EMarketplaceItem)VQ.C(23804), UQ.C(14885));
			dictionary3.Add((EMarketplaceItem)VQ.C(23808), UQ.C(15002));
			dictionary3.Add((EMarketplaceItem)VQ.C(23812), UQ.C(15117));
			dictionary3.Add((EMarketplaceItem)VQ.C(23816), UQ.C(15224));
			dictionary3.Add((EMarketplaceItem)VQ.C(23820), UQ.C(15333));
			dictionary3.Add((EMarketplaceItem)VQ.C(23824), UQ.C(15436));
			dictionary3.Add((EMarketplaceItem)VQ.C(23828), UQ.C(15541));
			dictionary3.Add((EMarketplaceItem)VQ.C(23832), UQ.C(15654));
			dictionary3.Add((EMarketplaceItem)VQ.C(23836), UQ.C(15771));
			dictionary3.Add((EMarketplaceItem)VQ.C(23840), UQ.C(15872));
			dictionary3.Add((EMarketplaceItem)VQ.C(23844), UQ.C(15977));
			dictionary3.Add((EMarketplaceItem)VQ.C(23848), UQ.C(16080));
			dictionary3.Add((EMarketplaceItem)VQ.C(23852), UQ.C(16191));
			dictionary3.Add((EMarketplaceItem)VQ.C(23856), UQ.C(16300));
			dictionary3.Add((EMarketplaceItem)VQ.C(23860), UQ.C(16413));
			dictionary3.Add((EMarketplaceItem)VQ.C(23864), UQ.C(16516));
			dictionary3.Add((EMarketplaceItem)VQ.C(23868), UQ.C(16631));
			dictionary3.Add((EMarketplaceItem)VQ.C(23872), UQ.C(16748));
			dictionary3.Add((EMarketplaceItem)VQ.C(23876), UQ.C(16855));
			dictionary3.Add((EMarketplaceItem)VQ.C(23880), UQ.C(16956));
			dictionary3.Add((EMarketplaceItem)VQ.C(23884), UQ.C(17063));
			dictionary3.Add((EMarketplaceItem)VQ.C(23888), UQ.C(17170));
			dictionary3.Add((EMarketplaceItem)VQ.C(23892), UQ.C(17271));
			dictionary3.Add((EMarketplaceItem)VQ.C(23896), UQ.C(17380));
			dictionary3.Add((EMarketplaceItem)VQ.C(23900), UQ.C(17485));
			dictionary3.Add((EMarketplaceItem)VQ.C(23904), UQ.C(17592));
			dictionary3.Add((EMarketplaceItem)VQ.C(23908), UQ.C(17703));
			dictionary3.Add((EMarketplaceItem)VQ.C(23912), UQ.C(17814));
			dictionary3.Add((EMarketplaceItem)VQ.C(23916), UQ.C(17931));
			dictionary3.Add((EMarketplaceItem)VQ.C(23920), UQ.C(18050));
			itemUrls = dictionary3;
			dictionary3 = new Dictionary<EMarketplaceItem, string>();
			dictionary3.Add((EMarketplaceItem)VQ.C(23924), UQ.C(18167));
			dictionary3.Add((EMarketplaceItem)VQ.C(23928), UQ.C(18282));
			dictionary3.Add((EMarketplaceItem)VQ.C(23932), UQ.C(18401));
			dictionary3.Add((EMarketplaceItem)VQ.C(23936), UQ.C(18518));
			dictionary3.Add((EMarketplaceItem)VQ.C(23940), UQ.C(18643));
			dictionary3.Add((EMarketplaceItem)VQ.C(23944), UQ.C(18770));
			dictionary3.Add((EMarketplaceItem)VQ.C(23948), UQ.C(18889));
			dictionary3.Add((EMarketplaceItem)VQ.C(23952), UQ.C(19012));
			dictionary3.Add((EMarketplaceItem)VQ.C(23956), UQ.C(19125));
			dictionary3.Add((EMarketplaceItem)VQ.C(23960), UQ.C(19250));
			itemUrlsForF = dictionary3;
			dictionary3 = new Dictionary<EMarketplaceItem, string>();
			dictionary3.Add((EMarketplaceItem)VQ.C(23964), UQ.C(19377));
			dictionary3.Add((EMarketplaceItem)VQ.C(23968), UQ.C(19500));
			dictionary3.Add((EMarketplaceItem)VQ.C(23972), UQ.C(19615));
			dictionary3.Add((EMarketplaceItem)VQ.C(23976), UQ.C(19732));
			dictionary3.Add((EMarketplaceItem)VQ.C(23980), UQ.C(19859));
			dictionary3.Add((EMarketplaceItem)VQ.C(23984), UQ.C(19974));
			dictionary3.Add((EMarketplaceItem)VQ.C(23988), UQ.C(20083));
			dictionary3.Add((EMarketplaceItem)VQ.C(23992), UQ.C(20198));
			itemUrlsForE = dictionary3;
			dictionary3 = new Dictionary<EMarketplaceItem, string>();
			dictionary3.Add((EMarketplaceItem)VQ.C(23996), UQ.C(20323));
			dictionary3.Add((EMarketplaceItem)VQ.C(24000), UQ.C(20428));
			dictionary3.Add((EMarketplaceItem)VQ.C(24004), UQ.C(20537));
			dictionary3.Add((EMarketplaceItem)VQ.C(24008), UQ.C(20644));
			dictionary3.Add((EMarketplaceItem)VQ.C(24012), UQ.C(20759));
			dictionary3.Add((EMarketplaceItem)VQ.C(24016), UQ.C(20866));
			dictionary3.Add((EMarketplaceItem)VQ.C(24020), UQ.C(20975));
			dictionary3.Add((EMarketplaceItem)VQ.C(24024), UQ.C(21092));
			dictionary3.Add((EMarketplaceItem)VQ.C(24028), UQ.C(21213));
			dictionary3.Add((EMarketplaceItem)VQ.C(24032), UQ.C(21324));
			dictionary3.Add((EMarketplaceItem)VQ.C(24036), UQ.C(21429));
			dictionary3.Add((EMarketplaceItem)VQ.C(24040), UQ.C(21542));
			dictionary3.Add((EMarketplaceItem)VQ.C(24044), UQ.C(21651));
			dictionary3.Add((EMarketplaceItem)VQ.C(24048), UQ.C(21762));
			dictionary3.Add((EMarketplaceItem)VQ.C(24052), UQ.C(21877));
			dictionary3.Add((EMarketplaceItem)VQ.C(24056), UQ.C(21992));
			itemUrlsForD = dictionary3;
		}

		/// <summary>
		/// Finds the stat's index in stats and reads base, growth and step from the three parallel
		/// arrays at that index.
		/// </summary>
		private XP StatValue(GJ stats, EStatType stat, int level)
		{
			int index = stats.C(stat);
			XP baseValue = stats.bdf[index];
			XP growth = stats.bdg[index];
			XP step = stats.bdh[index];
			return StatValue(baseValue, growth, step, level);
		}

		private XP StatValue(XP baseValue, XP growth, XP step, int level)
		{
			// The multiplier comes from growth and level through CQ.E. The result combines
			// baseValue scaled by it with a bonus built from step and level.
			XP multiplier = CQ.E(growth, XP.D(level));
			XP bonus = XP.C(step, XP.D(level));
			return XP.E(XP.C(baseValue, multiplier), bonus);
		}

		public void C(JH message)
		{
			// The message's aggregation must have an entry in graphPaths. Its parameters go out as
			// they are, with an HTTP verb cast from a constant.
			Facebook.instance.graphRequest(graphPaths[message.C], (HTTPVerb)VQ.C(23704), message.atb, OnGraphRequestCompleted);
		}

		private void OnGraphRequestCompleted(string error, object result)
		{
			// The callback reads neither error nor result; it only sets EO.cag from a constant.
			EO.cag = (VQ.C(23708) != 0);
		}

		public void D(EMarketplaceItem item, int count, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// The URL is the item's base string followed by the current locale's suffix, fixed
			// when the message is queued rather than when it is sent.
			dictionary.Add(UQ.C(13586), itemUrlsForD[item] + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			// The count is stored as a string, like every other generated value in these
			// dictionaries.
			dictionary.Add(UQ.C(13597), count.ToString());
			// Only queues; C(JH) sends it later.
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23712), dictionary));
		}

		public void E(EMarketplaceItem item, int count, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// Same shape as D, but reads itemUrlsForE and uses its own parameter names and
			// aggregation.
			dictionary.Add(UQ.C(13620), itemUrlsForE[item] + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			dictionary.Add(UQ.C(13635), count.ToString());
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23716), dictionary));
		}

		public void F(EMarketplaceItem item, int count, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// Same shape again, using itemUrlsForF.
			dictionary.Add(UQ.C(13662), itemUrlsForF[item] + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			dictionary.Add(UQ.C(13679), count.ToString());
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23720), dictionary));
		}

		public void G(EMarketplaceItem item, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// Only the item entry is sent, under the same key the upgrade message uses for its
			// item.
			dictionary.Add(UQ.C(13708), itemUrls[item] + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23724), dictionary));
		}

		public void H(IH upgrade, SharedState state)
		{
			// Unpacks the IH fields, in order, into the builder below.
			QueueUpgradeMessage(upgrade.C, upgrade.asx, upgrade.asy, upgrade.D, upgrade.asz, upgrade.ata, state);
		}

		private void QueueUpgradeMessage(EMarketplaceItem item, EStatType stat, int level, int amount, bool alternative, ZK character, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// alternative picks which of two localized texts from state.Texts goes into the
			// message.
			string value = (!alternative) ? state.Texts.C(UQ.C(7931)) : state.Texts.C(UQ.C(7922));
			int characterValue = character.E();
			// A GJ built for the item gives the stat's index and its name entry in bcy; StatValue
			// looks the index up again on its own.
			GJ stats = new GJ(state.Texts, item);
			int statIndex = stats.C(stat);
			// The value at the upgraded level comes from the item's tables, not from the
			// character.
			XP statValue = StatValue(stats, stat, level);
			// Seven parameters: the item URL with locale suffix, amount, the chosen text, the
			// stat's bcy entry, level, the computed stat value and the character's E() value.
			dictionary.Add(UQ.C(13708), itemUrls[item] + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			dictionary.Add(UQ.C(13717), amount.ToString());
			dictionary.Add(UQ.C(13728), value);
			dictionary.Add(UQ.C(13745), stats.bcy[statIndex]);
			dictionary.Add(UQ.C(13756), level.ToString());
			dictionary.Add(UQ.C(13771), statValue.ToString());
			dictionary.Add(UQ.C(13792), characterValue.ToString());
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23728), dictionary));
		}

		public void I(int amount, SharedState state)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// No item here: a fixed UQ base string plus the locale suffix, with the amount as the
			// second parameter.
			dictionary.Add(UQ.C(13819), UQ.C(13830) + localeSuffixes[Global.Helper.GetCurrentGameLocale()]);
			dictionary.Add(UQ.C(13921), amount.ToString());
			state.UnsentOpenGraphMessages.Add(new JH((EAggregation)VQ.C(23732), dictionary));
		}
	}
}
