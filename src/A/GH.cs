namespace A
{
	/// <summary>
	/// Open Graph stories (Game.OpenGraph). KH builds the stories on devices and queues them in
	/// SharedState.UnsentOpenGraphMessages, C(JH) sends one; HH does nothing. QM.PM.daq() picks
	/// one.
	/// </summary>
	public interface GH
	{
		void C(JH message);

		void D(EMarketplaceItem item, int count, SharedState state);

		void E(EMarketplaceItem item, int count, SharedState state);

		void F(EMarketplaceItem item, int count, SharedState state);

		void G(EMarketplaceItem item, SharedState state);

		void H(IH upgrade, SharedState state);

		void I(int amount, SharedState state);

		// EndGame calls the stories by their readable names. Which letter builds which story is
		// read from KH's item tables: F's holds 10 items (the buildings), E's 8 (the warriors),
		// D's 16 (the enchantments and spells), G's all 34 (unlocks).

		void PublishTrained(EMarketplaceItem item, int count, SharedState state)
		{
			E(item, count, state);
		}

		void PublishBuilt(EMarketplaceItem item, int count, SharedState state)
		{
			F(item, count, state);
		}

		void PublishCast(EMarketplaceItem item, int count, SharedState state)
		{
			D(item, count, state);
		}

		void PublishStars(int amount, SharedState state)
		{
			I(amount, state);
		}
	}
}
