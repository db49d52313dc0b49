/*
 * Keeps country and city score tables for the current side, stored as serialized strings in
 * SharedState and rebuilt from them on construction. GlobalScores asks the EO service for fresh
 * scores only when a table is empty or its cache is older than the configured duration; otherwise
 * it raises its updated event at once. Service replies for the other side are ignored, and
 * failures still raise the event so listeners read the cached data. PlayerContributionScores uses
 * the same ScoreStore but only adds and saves. ScoreStore holds one sorted ScoreTable for
 * countries and one per country for cities, and Save writes changes back to state.
 */
using static Global;
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class GlobalScores : ScoresBase
	{
		/// <summary>
		/// Remote source of scores; its four events are subscribed in the constructor, and its
		/// requests are sent from the two Refresh methods.
		/// </summary>
		private readonly EO service;

		/// <summary>
		/// Time of the last all-country reply, persisted with ToBinary; Save writes it back even
		/// when only a city table changed.
		/// </summary>
		private DateTime lastRefreshForAllCountries;

		/// <summary>
		/// Per-country time of the last city reply; a country added by EnsureRefreshTime starts at
		/// MinValue, so it counts as expired.
		/// </summary>
		private readonly Dictionary<string, DateTime> lastRefreshByCountry;

		/// <summary>
		/// Identity converter for the dictionary keys, created on the first construction and reused
		/// after that.
		/// </summary>
		private static Converter<string, string> keyConverter;

		/// <summary>
		/// Raised after a reply, after a failure, or at once when the cache is still fresh, so a
		/// handler can read the tables in each case.
		/// </summary>
		public event EventHandler AllCountriesUpdated;

		public event EventHandler<CountryEventArgs> CountryUpdated;

		/// <summary>
		/// The base constructor parses the stored country and city strings before this body runs.
		/// </summary>
		public GlobalScores(SharedState state, EO service) : base(state, state.CurrentSideLastKnownCountriesWithScores, state.CurrentSideLastKnownCountryCitiesWithScores)
		{
			ScoresBase.Log.C(UQ.C(267606));
			this.service = service;
			this.service.add_C(new EventHandler<HO>(this.OnCountryReceived));
			this.service.add_C(new EventHandler<IO>(this.OnCountryFailed));
			this.service.add_C(new EventHandler<FO>(this.OnAllCountriesReceived));
			this.service.add_C(new EventHandler<GO>(this.OnAllCountriesFailed));
			// The stored value must be in DateTime.ToBinary form, as Save writes it.
			this.lastRefreshForAllCountries = DateTime.FromBinary(this.state.CurrentSideLastRefreshTimeForAllCountries);
			string refreshTimesByCountries = this.state.CurrentSideLastRefreshTimesByCountries;
			if (GlobalScores.keyConverter == null)
			{
				GlobalScores.keyConverter = new Converter<string, string>(GlobalScores.Identity);
			}
			// Rebuilds the per-country refresh times from their stored string, keeping keys as
			// written and reading values with BinaryStringToDateTime.
			RM.C<string, DateTime>(refreshTimesByCountries, GlobalScores.keyConverter, new Converter<string, DateTime>(Global.Helper.BinaryStringToDateTime), out this.lastRefreshByCountry);
		}

		public void RefreshAllCountries()
		{
			// An empty table or a stale stamp sends a request for this side; a fresh cache skips
			// the request and raises the event directly.
			if (!this.HasCountryScores() || this.IsExpired(this.lastRefreshForAllCountries))
			{
				this.service.C(this.state.Side);
			}
			else
			{
				this.RaiseAllCountriesUpdated();
			}
		}

		public void RefreshCountry(string country)
		{
			// Must run before the indexer below, which would throw for a country with no entry; a
			// new country gets MinValue and is therefore fetched.
			this.EnsureRefreshTime(country);
			if (!this.HasCityScores(country) || this.IsExpired(this.lastRefreshByCountry[country]))
			{
				this.service.D(country, this.state.Side);
			}
			else
			{
				this.RaiseCountryUpdated(country);
			}
		}

		private bool IsExpired(DateTime lastRefresh)
		{
			// Compares local times like the stored stamps; e.g. with a ten-minute duration, a
			// refresh twelve minutes ago is expired, and a MinValue stamp gives an age spanning
			// nearly the whole calendar range.
			TimeSpan age = DateTime.Now - lastRefresh;
			bool expired = age >= Consts.Multiplayer.GlobalGame.ScoreDataCachingDuration;
			return expired;
		}

		private void OnAllCountriesReceived(object sender, FO e)
		{
			ScoresBase.Log.C(UQ.C(267250));
			// Replies for the other side are dropped so they cannot overwrite this side's tables.
			if (e.Side == this.state.Side)
			{
				// Clears the country table and replaces it with the reply, sorted.
				this.store.SetCountries(e.Names, e.Scores);
				this.lastRefreshForAllCountries = DateTime.Now;
				this.Save();
				this.RaiseAllCountriesUpdated();
			}
		}

		private void OnAllCountriesFailed(object sender, GO e)
		{
			// The failure is logged; for this side the event still fires, so listeners fall back
			// to the cached scores.
			ScoresBase.Log.C(UQ.C(267311) + e.get_C() + UQ.C(7540));
			if (e.get_C() == this.state.Side)
			{
				this.RaiseAllCountriesUpdated();
			}
		}

		private void OnCountryReceived(object sender, HO e)
		{
			ScoresBase.Log.C(UQ.C(267420));
			if (e.Side == this.state.Side)
			{
				// Replaces that country's city table, creating it when missing, and stamps only
				// that country.
				this.store.SetCities(e.Country, e.Names, e.Scores);
				this.lastRefreshByCountry[e.Country] = DateTime.Now;
				this.Save();
				this.RaiseCountryUpdated(e.Country);
			}
		}

		private void OnCountryFailed(object sender, IO e)
		{
			ScoresBase.Log.C(UQ.C(267489) + e.get_C() + UQ.C(7540));
			if (e.get_C() == this.state.Side)
			{
				// The event carries the country taken from the failure args, so the listener for
				// that country can redraw from the cache.
				this.RaiseCountryUpdated(e.get_D());
			}
		}

		private void RaiseAllCountriesUpdated()
		{
			CM.C(this.AllCountriesUpdated, this);
		}

		private void RaiseCountryUpdated(string country)
		{
			CM.C<CountryEventArgs>(this.CountryUpdated, this, new CountryEventArgs(country));
		}

		public void EnsureCountry(string country)
		{
			// Adds the country with a VQ.C amount and saves only when the store reports a new
			// entry; the refresh time is ensured either way.
			bool added = this.store.AddCountryScore(country, VQ.C(64218));
			if (added)
			{
				this.Save();
			}
			this.EnsureRefreshTime(country);
		}

		public void EnsureCity(string country, string city)
		{
			// Adds both the country and the city entry; the store runs both adds even when the
			// first reports no new row.
			bool added = this.store.AddScore(country, city, VQ.C(64222));
			if (added)
			{
				this.Save();
			}
			this.EnsureRefreshTime(country);
		}

		private void EnsureRefreshTime(string country)
		{
			if (!this.lastRefreshByCountry.ContainsKey(country))
			{
				// MinValue marks the country as never refreshed, so IsExpired treats it as stale.
				this.lastRefreshByCountry.Add(country, DateTime.MinValue);
			}
		}

		public void AddScore(string country, string city, int amount)
		{
			// Adds to both the country total and its city, then saves at once.
			this.store.AddScore(country, city, amount);
			this.Save();
		}

		/// <summary>
		/// Writes both tables and all refresh times back to state, so the next construction
		/// restores the same cache.
		/// </summary>
		private void Save()
		{
			string countries;
			string cities;
			this.store.Serialize(out countries, out cities);
			this.state.CurrentSideLastKnownCountriesWithScores = countries;
			this.state.CurrentSideLastKnownCountryCitiesWithScores = cities;
			this.state.CurrentSideLastRefreshTimeForAllCountries = this.lastRefreshForAllCountries.ToBinary();
			this.state.CurrentSideLastRefreshTimesByCountries = RM.C<string, DateTime>(this.lastRefreshByCountry, new Converter<DateTime, string>(Global.Helper.DateTimeToBinaryString));
		}

		public bool HasCountryScores()
		{
			return this.store.CountryCount() > VQ.C(64226);
		}

		public bool HasCityScores(string country)
		{
			return this.store.CityCount(country) > VQ.C(64230);
		}

		/// <summary>
		/// Returns the store's own list, already sorted by score, not a copy.
		/// </summary>
		public List<ScoreEntry> GetCountryScores()
		{
			return this.store.GetCountryEntries();
		}

		public List<ScoreEntry> GetCityScores(string country)
		{
			return this.store.GetCityEntries(country);
		}

		public int GetCountryScore(string country)
		{
			return this.store.GetCountryScore(country);
		}

		public int GetCityScore(string country, string city)
		{
			return this.store.GetCityScore(country, city);
		}

		/// <summary>
		/// Key converter for RM.C that leaves country names unchanged.
		/// </summary>
		private static string Identity(string value)
		{
			return value;
		}

		// Letter names (QF, SF, CampaignMap call this class WO or GlobalScoreTracker):
		// C() = RefreshAllCountries, C(country) = RefreshCountry, C(country, city) =
		// GetCityScore, ddc/dde = Has*Scores, ddd/ddf = Get*Scores, ddg = GetCountryScore,
		// E = Ensure*.

		public void C()
		{
			this.RefreshAllCountries();
		}

		public void C(string country)
		{
			this.RefreshCountry(country);
		}

		public int C(string country, string city)
		{
			return this.GetCityScore(country, city);
		}

		public bool ddc()
		{
			return this.HasCountryScores();
		}

		public bool dde(string country)
		{
			return this.HasCityScores(country);
		}

		public List<ScoreEntry> ddd()
		{
			return this.GetCountryScores();
		}

		public List<ScoreEntry> ddf(string country)
		{
			return this.GetCityScores(country);
		}

		public int ddg(string country)
		{
			return this.GetCountryScore(country);
		}

		public void E(string country)
		{
			this.EnsureCountry(country);
		}

		public void E(string country, string city)
		{
			this.EnsureCity(country, city);
		}

		/// <summary>
		/// EndGame, after an online victory, with the device's country and city and an amount of
		/// 0: the two entries exist (and are saved) before the results panel reads them.
		/// </summary>
		public void Initialize(string country, string city, int amount)
		{
			this.AddScore(country, city, amount);
		}

		/// <summary>
		/// EndGame calls it when the player leaves the results to play again. The requests run in
		/// the service (EO), which keeps no pending score request this class could withdraw, so
		/// there is nothing to cancel here.
		/// </summary>
		public void Cancel()
		{
		}
	}

	/// <summary>
	/// Event payload naming the country whose city scores were refreshed or whose request failed.
	/// </summary>
	public sealed class CountryEventArgs : EventArgs
	{
		private readonly string country;

		public CountryEventArgs(string country)
		{
			this.country = country;
		}

		public string Country
		{
			get
			{
				return this.country;
			}
		}

		/// <summary>
		/// SF's name for Country.
		/// </summary>
		public string C
		{
			get
			{
				return this.country;
			}
		}
	}

	/// <summary>
	/// A name and its running score; Add accepts any amount, negative included, and does not
	/// re-sort the table holding the entry, so changes should go through ScoreTable.Add.
	/// </summary>
	public sealed class ScoreEntry
	{
		private readonly string name;

		private int score;

		public ScoreEntry(string name, int score)
		{
			this.name = name;
			this.score = score;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public int Score
		{
			get
			{
				return this.score;
			}
		}

		public void Add(int amount)
		{
			this.score = this.score + amount;
		}
	}

	/// <summary>
	/// One shared instance, created by the static constructor; the private constructor keeps others
	/// from being made.
	/// </summary>
	public sealed class ScoreEntryComparer : IComparer<ScoreEntry>
	{
		public readonly static ScoreEntryComparer Instance;

		static ScoreEntryComparer()
		{
			ScoreEntryComparer.Instance = new ScoreEntryComparer();
		}

		private ScoreEntryComparer()
		{
		}

		public int Compare(ScoreEntry x, ScoreEntry y)
		{
			// Negates the score comparison so the highest score comes first, then breaks ties by
			// name; e.g. (B,5), (A,5), (C,9) sort as C, A, B.
			int num = -x.Score.CompareTo(y.Score);
			if (num == 0)
			{
				num = x.Name.CompareTo(y.Name);
			}
			return num;
		}
	}

	/// <summary>
	/// A list of entries kept sorted by ScoreEntryComparer after every SetAll and Add.
	/// </summary>
	public sealed class ScoreTable
	{
		private readonly List<ScoreEntry> entries;

		public List<ScoreEntry> Entries
		{
			get
			{
				return this.entries;
			}
		}

		public int Count
		{
			get
			{
				return this.entries.Count;
			}
		}

		public ScoreTable()
		{
			this.entries = new List<ScoreEntry>();
		}

		public ScoreTable(string[] names, int[] scores) : this()
		{
			this.SetAll(names, scores);
		}

		public int GetScore(string name)
		{
			ScoreEntry entry = this.Find(name);
			// A name not in the table returns a VQ.C constant instead of throwing.
			return (entry == null ? VQ.C(64234) : entry.Score);
		}

		/// <summary>
		/// A linear scan that returns the first entry with an equal name.
		/// </summary>
		private ScoreEntry Find(string name)
		{
			foreach (ScoreEntry entry in this.entries)
			{
				if (entry.Name == name)
				{
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// Pairs names and scores by index, so scores must be at least as long as names; duplicate
		/// names are kept as separate entries.
		/// </summary>
		public void SetAll(string[] names, int[] scores)
		{
			this.Clear();
			for (int i = VQ.C(64238); i < names.Length; i += VQ.C(64242))
			{
				this.entries.Add(new ScoreEntry(names[i], scores[i]));
			}
			this.Sort();
		}

		/// <summary>
		/// An unknown name gets a new entry and the flag from the new-entry path, while a known
		/// name is increased in place. Sorting follows either way, since the change can move the
		/// entry.
		/// </summary>
		public bool Add(string name, int amount)
		{
			bool added = VQ.C(64246) != 0;
			ScoreEntry entry = this.Find(name);
			if (entry == null)
			{
				entry = new ScoreEntry(name, amount);
				this.entries.Add(entry);
				added = VQ.C(64250) != 0;
			}
			else
			{
				entry.Add(amount);
			}
			this.Sort();
			return added;
		}

		private void Sort()
		{
			this.entries.Sort(ScoreEntryComparer.Instance);
		}

		private void Clear()
		{
			this.entries.Clear();
		}

		public string[] GetNames()
		{
			string[] names = new string[this.entries.Count];
			for (int i = VQ.C(64254); i < this.entries.Count; i += VQ.C(64258))
			{
				names[i] = this.entries[i].Name;
			}
			return names;
		}

		public int[] GetScores()
		{
			int[] scores = new int[this.entries.Count];
			for (int i = VQ.C(64262); i < this.entries.Count; i += VQ.C(64266))
			{
				scores[i] = this.entries[i].Score;
			}
			return scores;
		}
	}

	/// <summary>
	/// The player's own contributions per country and city, kept in separate state fields, with no
	/// service, events or refresh times.
	/// </summary>
	public sealed class PlayerContributionScores : ScoresBase
	{
		/// <summary>
		/// Reads the player-contribution fields, not the last-known fields GlobalScores uses.
		/// </summary>
		public PlayerContributionScores(SharedState state) : base(state, state.CurrentSidePlayerContributionCountriesWithScores, state.CurrentSidePlayerContributionCountryCitiesWithScores)
		{
		}

		public void AddScore(string country, string city, int amount)
		{
			this.store.AddScore(country, city, amount);
			this.Save();
		}

		/// <summary>
		/// Unlike GlobalScores.Save, it writes no refresh times.
		/// </summary>
		private void Save()
		{
			string countries;
			string cities;
			this.store.Serialize(out countries, out cities);
			this.state.CurrentSidePlayerContributionCountriesWithScores = countries;
			this.state.CurrentSidePlayerContributionCountryCitiesWithScores = cities;
		}

		public int GetCountryScore(string country)
		{
			return this.store.GetCountryScore(country);
		}

		public int GetCityScore(string country, string city)
		{
			return this.store.GetCityScore(country, city);
		}

		// Letter names (QF calls this class BP, EndGame PlayersScoreTracker).

		public int C(string country)
		{
			return this.GetCountryScore(country);
		}

		public int C(string country, string city)
		{
			return this.GetCityScore(country, city);
		}

		/// <summary>
		/// EndGame, after an online victory, with the device's country and city and an amount of
		/// 0: the two entries exist (and are saved) before the results panel reads them.
		/// </summary>
		public void Initialize(string country, string city, int amount)
		{
			this.AddScore(country, city, amount);
		}
	}

	/// <summary>
	/// Holds the shared state and builds the store from the two strings each subclass passes, so
	/// parsing happens inside the base constructor.
	/// </summary>
	public abstract class ScoresBase
	{
		protected readonly SharedState state;

		protected readonly ScoreStore store;

		protected readonly static HM Log;

		static ScoresBase()
		{
			ScoresBase.Log = MM.C;
		}

		protected ScoresBase(SharedState state, string countries, string cities)
		{
			this.state = state;
			this.store = new ScoreStore(countries, cities);
		}
	}

	/// <summary>
	/// One country table plus a city table per country, with conversion to and from the two stored
	/// strings.
	/// </summary>
	public sealed class ScoreStore
	{
		private readonly ScoreTable countries;

		private readonly Dictionary<string, ScoreTable> cities;

		/// <summary>
		/// Shared empty results for countries with no city table; the same list object is handed to
		/// every caller for such countries.
		/// </summary>
		private static readonly List<ScoreEntry> EmptyEntries;

		private static readonly string[] EmptyNames;

		private static readonly int[] EmptyScores;

		static ScoreStore()
		{
			ScoreStore.EmptyEntries = new List<ScoreEntry>();
			ScoreStore.EmptyNames = new string[VQ.C(64298)];
			ScoreStore.EmptyScores = new int[VQ.C(64302)];
		}

		public ScoreStore(string countries, string cities)
		{
			this.countries = this.ParseTable(countries);
			this.cities = this.ParseCityTables(cities);
		}

		/// <summary>
		/// RM.C splits the text into parallel name and score arrays, reading each score with
		/// Int32.Parse.
		/// </summary>
		private ScoreTable ParseTable(string text)
		{
			string[] names;
			int[] scores;
			RM.C<int>(text, new Converter<string, int>(Int32.Parse), out names, out scores);
			return new ScoreTable(names, scores);
		}

		private Dictionary<string, ScoreTable> ParseCityTables(string text)
		{
			Dictionary<string, ScoreTable> tables = new Dictionary<string, ScoreTable>();
			string[] countryNames;
			string[] tableTexts;
			// The city text is first split on a UQ.C separator into country names and per-country
			// texts, each parsed like the country table; a repeated country name makes Add throw.
			RM.C(text, UQ.C(267667), out countryNames, out tableTexts);
			int length = countryNames.Length;
			for (int i = VQ.C(64270); i < length; i += VQ.C(64274))
			{
				string country = countryNames[i];
				string tableText = tableTexts[i];
				string[] names;
				int[] scores;
				RM.C<int>(tableText, new Converter<string, int>(Int32.Parse), out names, out scores);
				tables.Add(country, new ScoreTable(names, scores));
			}
			return tables;
		}

		public void Serialize(out string countries, out string cities)
		{
			countries = this.SerializeCountries();
			cities = this.SerializeCities();
		}

		private string SerializeCountries()
		{
			string[] names = this.countries.GetNames();
			int[] scores = this.countries.GetScores();
			return RM.C<string, int>(names, scores);
		}

		/// <summary>
		/// City tables are written in the order of the country table, one for each country name in
		/// it, with empty arrays for a country that has none; parsing uses the same separator.
		/// </summary>
		private string SerializeCities()
		{
			string[] countryNames = this.countries.GetNames();
			string[] tableTexts = new string[countryNames.Length];
			for (int i = VQ.C(64278); i < countryNames.Length; i += VQ.C(64282))
			{
				string country = countryNames[i];
				string[] names = this.GetCityNames(country);
				int[] scores = this.GetCityScores(country);
				string tableText = RM.C<string, int>(names, scores);
				tableTexts[i] = tableText;
			}
			return RM.C<string, string>(UQ.C(267667), countryNames, tableTexts);
		}

		private string[] GetCityNames(string country)
		{
			return (!this.cities.ContainsKey(country) ? ScoreStore.EmptyNames : this.cities[country].GetNames());
		}

		private int[] GetCityScores(string country)
		{
			return (!this.cities.ContainsKey(country) ? ScoreStore.EmptyScores : this.cities[country].GetScores());
		}

		public void SetCountries(string[] names, int[] scores)
		{
			this.countries.SetAll(names, scores);
		}

		public bool AddScore(string country, string city, int amount)
		{
			// Both adds run because & does not short-circuit; the result combines the starting
			// flag with both outcomes.
			bool added = VQ.C(64286) != 0;
			added = added & this.AddCountryScore(country, amount);
			added = added & this.AddCityScore(country, city, amount);
			return added;
		}

		public bool AddCountryScore(string country, int amount)
		{
			return this.countries.Add(country, amount);
		}

		private bool AddCityScore(string country, string city, int amount)
		{
			ScoreTable table = this.GetOrCreateCities(country);
			return table.Add(city, amount);
		}

		public void SetCities(string country, string[] names, int[] scores)
		{
			ScoreTable table = this.GetOrCreateCities(country);
			table.SetAll(names, scores);
		}

		/// <summary>
		/// Creates an empty city table on first use, so adds and SetCities never meet a missing
		/// key.
		/// </summary>
		private ScoreTable GetOrCreateCities(string country)
		{
			if (!this.cities.ContainsKey(country))
			{
				this.cities.Add(country, new ScoreTable());
			}
			return this.cities[country];
		}

		public int GetCountryScore(string country)
		{
			return this.countries.GetScore(country);
		}

		public int GetCityScore(string country, string city)
		{
			// A country with no city table yields a VQ.C constant instead of a lookup error;
			// CityCount and GetCityEntries follow the same rule.
			return (!this.cities.ContainsKey(country) ? VQ.C(64290) : this.cities[country].GetScore(city));
		}

		public int CountryCount()
		{
			return this.countries.Count;
		}

		public int CityCount(string country)
		{
			return (!this.cities.ContainsKey(country) ? VQ.C(64294) : this.cities[country].Count);
		}

		public List<ScoreEntry> GetCountryEntries()
		{
			return this.countries.Entries;
		}

		public List<ScoreEntry> GetCityEntries(string country)
		{
			return (!this.cities.ContainsKey(country) ? ScoreStore.EmptyEntries : this.cities[country].Entries);
		}
	}
}
