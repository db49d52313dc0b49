/*
 * Builds and runs a panel for the global game, with two score lists, a price row, a status line
 * and a play button. The constructor creates every label and list and subscribes to six
 * device-location events and two score-tracker events. Those handlers only change shared fields
 * (location, selectedRegion and several flags) and label texts. Each call to C then reads those
 * fields in a fixed order: a possible location-denied dialog, a default region, score requests,
 * and finally a layout pass that places every control and sets the play button's texture and text
 * from cvb.
 */
using UnityEngine;
namespace A
{
	public sealed partial class SF : BG
	{
		/// <summary>
		/// Kept so LayoutControls can switch the play button between m_texBtnEmpty and
		/// m_texBtnEmptyDisabled on every layout pass.
		/// </summary>
		private readonly CommonElements commonElements;
		private readonly TB shopIcon;
		private readonly UB playButton;
		private readonly WB alertsEmptyLabel;
		private readonly WB pubsEmptyLabel;
		private readonly WB statusLabel;
		private readonly TB missionIcon;
		private readonly WB infoLabel;
		private readonly NB priceRow;
		/// <summary>
		/// This and secondLocationLabel are labels returned by AddPriceText inside priceRow.
		/// SetLocationNames later rewrites their text with the found location's C and D.
		/// </summary>
		private readonly WB firstLocationLabel;
		private readonly WB secondLocationLabel;
		private readonly WB alertsTitleLabel;
		private readonly WB pubsTitleLabel;
		private readonly EF alertsList;
		private readonly EF pubsList;
		private readonly AudioClip clickSound;
		private readonly WO scoreTracker;
		/// <summary>
		/// In this class it is assigned only in OnScoresUpdated and read only in RequestScores,
		/// together with location.
		/// </summary>
		private bool scoresUpdated;
		/// <summary>
		/// Assigned only when a country event's key equals location.C; RequestScores uses it to
		/// choose the extra two-name request.
		/// </summary>
		private bool scoreMatched;
		/// <summary>
		/// Null until OnLocationFound runs. OnLocationLookupStarted sets it back to null, so cvb is
		/// false again for every new lookup until a result arrives.
		/// </summary>
		private UL location;
		/// <summary>
		/// Starts empty. SelectDefaultRegion treats an empty value as no region chosen yet.
		/// </summary>
		private string selectedRegion;
		private bool panelActive;
		/// <summary>
		/// Set in OnLocationFailed by comparing the error code with a constant, and read with
		/// panelActive in ShowLocationDeniedDialog.
		/// </summary>
		private bool locationDenied;
		private static readonly HM Log;
		private ZD btnPlay;
		/// <summary>
		/// GetSideText is static because it runs in the base-constructor argument list, where
		/// instance members are not yet available. For that reason it takes stage.Game as a
		/// parameter instead of using SharedState.
		/// </summary>
		public SF(Stage stage, CommonElements elements, ShopElements shopElements, MissionsPanelElements missionsElements, int depth, AudioClip buttonSound) : base(stage, elements, XP.C(XP.D(VQ.C(15084)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(15088)), Stage.FixNoStretch), GetSideText(stage.Game, UQ.C(10318), UQ.C(10341)), elements.m_texBtnX, depth)
		{
			commonElements = elements;
			shopIcon = World.LabelPool.C();
			shopIcon.set_L(shopElements.m_texShopTextures[VQ.C(15092)]);
			shopIcon.N();
			shopIcon.set_E(depth + VQ.C(15096));
			TB shopTile = shopIcon;
			shopTile.Height = XP.C(shopTile.Height, XP.D(VQ.cte(15100)));
			playButton = new UB(World, elements.m_texBtnEmptyDisabled[VQ.C(15104)], elements.FontMain);
			// location still holds its default null here, so cvb is false and the first text comes
			// from the unavailable branch of GetPlayButtonText.
			playButton.set_L(GetPlayButtonText(ahp));
			playButton.set_L(XP.D(VQ.cte(15108)));
			playButton.set_E(depth + VQ.C(15112));
			UB button = playButton;
			button.set_F(GetTitleColour());
			button.set_C(XP.D(VQ.C(15116)));
			alertsTitleLabel = World.Hud.C();
			alertsTitleLabel.set_L(elements.FontSmall);
			alertsTitleLabel.set_L(UQ.C(10364));
			alertsTitleLabel.Q();
			alertsTitleLabel.set_E(depth + VQ.C(15120));
			alertsTitleLabel.set_G(XP.D(VQ.cte(15124)));
			alertsTitleLabel.set_F(GetInfoColour());
			pubsTitleLabel = World.Hud.C();
			pubsTitleLabel.set_L(elements.FontSmall);
			pubsTitleLabel.set_E(depth + VQ.C(15128));
			pubsTitleLabel.set_G(XP.D(VQ.cte(15132)));
			pubsTitleLabel.set_F(GetInfoColour());
			alertsEmptyLabel = World.Hud.C();
			alertsEmptyLabel.set_L(elements.FontSmall);
			alertsEmptyLabel.set_L(SharedState.Texts.C(UQ.C(10377)));
			alertsEmptyLabel.Q();
			alertsEmptyLabel.set_E(depth + VQ.C(15136));
			alertsEmptyLabel.set_G(XP.D(VQ.cte(15140)));
			alertsEmptyLabel.set_F(GetInfoColour());
			pubsEmptyLabel = World.Hud.C();
			pubsEmptyLabel.set_L(elements.FontSmall);
			pubsEmptyLabel.set_L(SharedState.Texts.C(UQ.C(10377)));
			pubsEmptyLabel.Q();
			pubsEmptyLabel.set_E(depth + VQ.C(15144));
			pubsEmptyLabel.set_G(XP.D(VQ.cte(15148)));
			pubsEmptyLabel.set_F(GetInfoColour());
			statusLabel = World.Hud.C();
			statusLabel.set_L(elements.FontSmall);
			statusLabel.set_L(string.Empty);
			statusLabel.Q();
			statusLabel.set_E(depth + VQ.C(15152));
			statusLabel.set_G(XP.D(VQ.cte(15156)));
			statusLabel.set_F(GetInfoColour());
			infoLabel = World.Hud.C();
			infoLabel.set_L(elements.FontSmall);
			infoLabel.set_L(SharedState.Texts.C(UQ.C(10392)));
			infoLabel.Q();
			infoLabel.set_E(depth + VQ.C(15160));
			infoLabel.set_G(XP.D(VQ.cte(15164)));
			infoLabel.set_F(GetInfoColour());
			missionIcon = World.LabelPool.C();
			missionIcon.set_L(missionsElements.m_texMissionsPanelPics[VQ.C(15168)]);
			missionIcon.N();
			TB missionTile = missionIcon;
			missionTile.Width = XP.C(missionTile.Width, XP.D(VQ.cte(15172)));
			missionIcon.set_E(depth + VQ.C(15176));
			priceRow = new NB();
			// Insertion order fixes the row: a translated heading plus suffix, a diamond amount, a
			// repeated piece of text, the first location label, a second amount, the same text
			// again, the second location label, and a last amount.
			AddPriceText(elements, SharedState.Texts.C(UQ.C(10427)) + UQ.C(8297));
			AddDiamondText(elements, VQ.C(15180));
			AddPriceText(elements, UQ.C(10434));
			firstLocationLabel = AddPriceText(elements, UQ.C(10441));
			AddDiamondText(elements, VQ.C(15184));
			AddPriceText(elements, UQ.C(10434));
			secondLocationLabel = AddPriceText(elements, UQ.C(10460));
			AddDiamondText(elements, VQ.C(15188));
			priceRow.set_D(depth + VQ.C(15192));
			// Only alertsList gets a click handler, so clicking a region in it calls SelectRegion;
			// pubsList has none here.
			alertsList = new EF(ahp, elements, GetAlertsListPosition(), XP.C(XP.D(VQ.C(15196)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(15200)), Stage.FixNoStretch), depth + VQ.C(15204), XP.C(XP.D(VQ.C(15208)), Stage.FixNoStretch), XP.D(VQ.C(15212)), XP.D(VQ.C(15216)), VQ.C(15220) != 0);
			alertsList.add_D(OnRegionClicked);
			pubsList = new EF(ahp, elements, GetPubsListPosition(), XP.C(XP.D(VQ.C(15224)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(15228)), Stage.FixNoStretch), depth + VQ.C(15232), XP.C(XP.D(VQ.C(15236)), Stage.FixNoStretch), XP.D(VQ.C(15240)), XP.D(VQ.C(15244)), VQ.C(15248) != 0);
			// The hidden position scales with Stage.ScreenWidth by a multiplier, and the visible
			// one divides it, so both adapt to screen width.
			HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(15252)), XP.C(XP.D(VQ.C(15256)), Stage.FixY));
			VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(15260)), XP.C(XP.D(VQ.C(15264)), Stage.FixY));
			BtnPlay = AE.C(playButton);
			BtnPlay.set_C((VQ.C(15268) != 0));
			RelatedButtons.C(BtnPlay);
			BtnClose.ClickSound = buttonSound;
			BtnPlay.ClickSound = buttonSound;
			clickSound = buttonSound;
			// Lookup and retry start/progress events show a countdown, found clears the status and
			// stores the location, and failed shows an error and schedules another refresh.
			NL deviceLocationRefresher = ahp.DeviceLocationRefresher;
			deviceLocationRefresher.C += OnLocationLookupStarted;
			deviceLocationRefresher.D += OnLocationLookupProgress;
			deviceLocationRefresher.E += OnLocationRetryStarted;
			deviceLocationRefresher.F += OnLocationRetryProgress;
			deviceLocationRefresher.G += OnLocationFound;
			deviceLocationRefresher.H += OnLocationFailed;
			scoreTracker = ahp.GlobalScoreTracker;
			// One handler is on the all-countries event and sets the general update flag; the
			// other is on the country event and checks the result against the current location.
			scoreTracker.AllCountriesUpdated += OnScoresUpdated;
			scoreTracker.CountryUpdated += OnScoreReceived;
			// Empty rather than null; every check here uses string.IsNullOrEmpty, so the two
			// behave the same.
			selectedRegion = string.Empty;
		}
		public ZD BtnPlay
		{
			get
			{
				return btnPlay;
			}
			private set
			{
				btnPlay = value;
			}
		}
		/// <summary>
		/// Called at construction and again on every UpdateAlertsList, so the list is re-anchored
		/// to get_F() plus a fixed offset each frame.
		/// </summary>
		private ZP GetAlertsListPosition()
		{
			return ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14852)), Stage.FixNoStretch), XP.D(XP.C(XP.D(VQ.C(14856)), Stage.FixNoStretch))));
		}
		private ZP GetPubsListPosition()
		{
			return ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14860)), Stage.FixNoStretch), XP.D(XP.C(XP.D(VQ.C(14864)), Stage.FixNoStretch))));
		}
		/// <summary>
		/// Appends a gold-coloured label to priceRow and returns it, so the constructor can keep
		/// the two location labels.
		/// </summary>
		private WB AddPriceText(CommonElements elements, string text)
		{
			WB label = World.Hud.C();
			label.set_L(elements.FontSmall);
			label.set_G(XP.D(VQ.cte(14868)));
			label.set_L(text);
			label.Q();
			label.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
			priceRow.D(label);
			return label;
		}
		/// <summary>
		/// Formats the amount through UM.C and appends the label in diamond colour; it is not
		/// returned because it is never updated.
		/// </summary>
		private void AddDiamondText(CommonElements elements, int amount)
		{
			WB label = World.Hud.C();
			label.set_L(elements.FontSmall);
			label.set_G(XP.D(VQ.cte(14872)));
			label.set_L(UM.C(UQ.C(9510), amount));
			label.Q();
			label.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
			priceRow.D(label);
		}
		/// <summary>
		/// When Side equals the constant, orderKey is translated; any other side gets chaosKey. The
		/// constructor passes text keys 10318 and 10341 this way.
		/// </summary>
		private static string GetSideText(Game game, string orderKey, string chaosKey)
		{
			string key = ((VQ.C(14876) == (int)game.SharedState.Side) ? orderKey : chaosKey);
			return game.SharedState.Texts.C(key);
		}
		private Color GetTitleColour()
		{
			// Same side test as GetSideText: the matching side gets the Order title colour, and
			// any other side the Chaos one.
			return (VQ.C(14880) != (int)SharedState.Side) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour;
		}
		private Color GetInfoColour()
		{
			return (VQ.C(14884) != (int)SharedState.Side) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney;
		}
		/// <summary>
		/// Whether a global game can be started: the device location is known (the
		/// play button's texture, text and enabled state follow it).
		/// </summary>
		private bool cvb()
		{
			return location != null;
		}
		/// <summary>
		/// The first part is chosen by cvb and then combined by UM.D with a numeric constant and a
		/// translated text, so the label changes as soon as a location is stored.
		/// </summary>
		private string GetPlayButtonText(Game game)
		{
			string value = cvb() ? UQ.C(9676) : UQ.C(9683);
			return UM.D(UQ.C(9690), value, VQ.C(14888), game.SharedState.Texts.C(UQ.C(9547)));
		}
		private void OnScoresUpdated(object sender, System.EventArgs e)
		{
			scoresUpdated = (VQ.C(14892) != 0);
		}
		private void OnScoreReceived(object sender, XO e)
		{
			// Events come in for many countries. Only the one whose key equals the current
			// location's C counts, and none count while location is null.
			if (location != null && e.C == location.C)
			{
				scoreMatched = (VQ.C(14896) != 0);
			}
		}
		/// <summary>
		/// Both names get the same suffix as the row heading and have their H adjusted through
		/// CQ.D. missionIcon's H is then derived from priceRow.get_E(), read only after
		/// priceRow.D() runs on the new texts.
		/// </summary>
		private void SetLocationNames(string first, string second)
		{
			firstLocationLabel.set_L(first + UQ.C(8297));
			firstLocationLabel.Q();
			firstLocationLabel.set_H(CQ.D(firstLocationLabel.get_H(), XP.C(XP.D(VQ.C(14900)), Stage.FixNoStretch)));
			secondLocationLabel.set_L(second + UQ.C(8297));
			secondLocationLabel.Q();
			secondLocationLabel.set_H(CQ.D(secondLocationLabel.get_H(), XP.C(XP.D(VQ.C(14904)), Stage.FixNoStretch)));
			priceRow.D();
			missionIcon.set_H(XP.E(priceRow.get_E(), XP.C(XP.D(VQ.C(14908)), Stage.FixNoStretch)));
		}
		private void OnRegionClicked(string region)
		{
			ahp.SoundPlayer.PlayOneShot(clickSound);
			SelectRegion(region);
		}
		/// <summary>
		/// Shared by clicks and SelectDefaultRegion. It stores the region, passes it to
		/// scoreTracker.C, calls pubsList.D(), and retitles the pubs label as region plus suffix.
		/// </summary>
		private void SelectRegion(string region)
		{
			selectedRegion = region;
			scoreTracker.C(region);
			pubsList.D();
			pubsTitleLabel.set_L(selectedRegion + UQ.C(9592));
			pubsTitleLabel.Q();
		}
		private void OnLocationLookupStarted(XP seconds)
		{
			ShowCountdownMessage(UQ.C(9711), seconds);
			// The countdown is shown first and then location is cleared, so the next
			// LayoutControls pass uses the disabled texture.
			location = null;
		}
		private void OnLocationLookupProgress(XP seconds)
		{
			ShowCountdownMessage(UQ.C(9711), seconds);
		}
		private void OnLocationRetryStarted(XP seconds)
		{
			ShowCountdownMessage(UQ.C(9768), seconds);
		}
		private void OnLocationRetryProgress(XP seconds)
		{
			ShowCountdownMessage(UQ.C(9768), seconds);
		}
		private void OnLocationFound(UL foundLocation, SL source)
		{
			// Clearing the status goes through SetStatusMessage, which switches the info label,
			// mission icon and price row back. location is stored last, after the names are in
			// place.
			SetStatusMessage(string.Empty);
			SetLocationNames(foundLocation.C, foundLocation.D);
			location = foundLocation;
		}
		protected override void E()
		{
			// Copies Visible so ShowLocationDeniedDialog acts only when the panel's visibility was
			// recorded here.
			panelActive = Visible;
		}
		private void OnLocationFailed(QL error, string reason)
		{
			string message = SharedState.Texts.C(UQ.C(9815));
			SetStatusMessage(message);
			locationDenied = (VQ.C(14912) == (int)error);
			Log.D(UQ.C(9874) + error + UQ.C(9993) + reason + UQ.C(7540));
			// Each failure schedules a new Refresh after the retry delay, which leads back into
			// the retry start and progress handlers.
			ahp.DeviceLocationRefresher.Refresh(Global.Consts.Multiplayer.GlobalGame.DelayBeforeLocationRefreshRetry);
		}
		private void ShowCountdownMessage(string key, XP seconds)
		{
			string text = SharedState.Texts.C(key);
			// The placeholder in the translated text is replaced by seconds.C() as a string. Four
			// handlers share this method with two text keys.
			string message = text.Replace(UQ.C(10034), seconds.C().ToString());
			SetStatusMessage(message);
		}
		private void SetStatusMessage(string message)
		{
			statusLabel.set_L(message);
			statusLabel.Q();
			// The flag comes from whether the message is empty, compared with a constant. Empty
			// and non-empty messages therefore give opposite values for statusLabel, infoLabel,
			// missionIcon and priceRow.
			bool flag = (string.IsNullOrEmpty(message) ? 1 : 0) == VQ.C(14940);
			statusLabel.set_C(XP.D(flag ? VQ.C(14944) : VQ.C(14948)));
			infoLabel.set_C(XP.D(flag ? VQ.C(14952) : VQ.C(14956)));
			missionIcon.set_C(XP.D(flag ? VQ.C(14960) : VQ.C(14964)));
			priceRow.set_E(XP.D(flag ? VQ.C(14968) : VQ.C(14972)));
		}
		private bool HasAlerts()
		{
			return scoreTracker.ddc();
		}
		private bool HasPubs()
		{
			return scoreTracker.dde(selectedRegion);
		}
		public override void C(XP deltaTime)
		{
			// The order matters: the region picked by SelectDefaultRegion is used by RequestScores
			// and by the list updates in LayoutControls during the same call.
			base.C(deltaTime);
			ShowLocationDeniedDialog();
			SelectDefaultRegion();
			RequestScores();
			LayoutControls(deltaTime);
		}
		private void ShowLocationDeniedDialog()
		{
			if (panelActive && locationDenied)
			{
				Log.C(UQ.C(10053));
				Game.Wrappers.ShowDialog(SharedState.Texts.C(UQ.C(10178)), SharedState.Texts.C(UQ.C(10227)), SharedState.Texts.C(UQ.C(10288)), SharedState.Texts.C(UQ.C(10301)));
				// Both flags are reassigned from constants right after the dialog is shown.
				panelActive = (VQ.C(14976) != 0);
				locationDenied = (VQ.C(14980) != 0);
			}
		}
		private void SelectDefaultRegion()
		{
			// Needs all three: no region yet, a true result from scoreTracker.ddc() (the same test
			// as HasAlerts), and a known location, whose C becomes the region.
			if (string.IsNullOrEmpty(selectedRegion) && scoreTracker.ddc() && location != null)
			{
				SelectRegion(location.C);
			}
		}
		private void RequestScores()
		{
			// Neither flag is cleared here, so while both hold, the requests repeat on every call
			// to C.
			if (location != null && scoresUpdated)
			{
				scoreTracker.E(location.C);
				if (scoreMatched)
				{
					scoreTracker.E(location.C, location.D);
				}
			}
		}
		private void LayoutControls(XP deltaTime)
		{
			shopIcon.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(14984)), XP.C(XP.D(VQ.C(14988)), Stage.FixNoStretch))));
			// halfWidth and bottomY come from the background sprite, so the empty labels and
			// bottom controls follow its size.
			XP halfWidth = XP.D(SpritePanelBackground.get_H(), XP.D(VQ.C(14992)));
			alertsEmptyLabel.set_D(ZP.L(get_F(), new ZP(XP.D(halfWidth), XP.C(XP.D(VQ.C(14996)), Stage.FixNoStretch))));
			pubsEmptyLabel.set_D(ZP.L(get_F(), new ZP(XP.F(halfWidth), XP.C(XP.D(VQ.C(15000)), Stage.FixNoStretch))));
			// Each empty label takes one of two values depending on whether the tracker reports
			// entries.
			alertsEmptyLabel.set_C(XP.D(HasAlerts() ? VQ.C(15004) : VQ.C(15008)));
			pubsEmptyLabel.set_C(XP.D(HasPubs() ? VQ.C(15012) : VQ.C(15016)));
			XP bottomY = XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(15020)));
			infoLabel.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(15024)), XP.F(bottomY, XP.C(XP.D(VQ.C(15028)), Stage.FixNoStretch)))));
			missionIcon.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(15032)), XP.F(bottomY, XP.C(XP.D(VQ.C(15036)), Stage.FixNoStretch)))));
			priceRow.set_C(ZP.L(get_F(), new ZP(XP.D(VQ.C(15040)), XP.F(bottomY, XP.C(XP.D(VQ.C(15044)), Stage.FixNoStretch)))));
			// Derived from the positions of infoLabel and missionIcon set just above, so it must
			// stay after those two lines.
			statusLabel.set_D(ZP.K(ZP.L(infoLabel.get_D(), missionIcon.get_D()), XP.D(VQ.C(15048))));
			UpdateAlertsList(deltaTime);
			UpdatePubsList(deltaTime);
			ZP pos = ZP.L(get_F(), new ZP(XP.D(VQ.C(15052)), bottomY));
			BtnPlay.C(pos);
			BtnPlay.D();
			// cvb is checked once here and drives the texture, the text and BtnPlay.set_C
			// together.
			bool flag = cvb();
			playButton.set_L((flag ? commonElements.m_texBtnEmpty[VQ.C(15056)] : commonElements.m_texBtnEmptyDisabled[VQ.C(15060)]));
			playButton.set_L(GetPlayButtonText(ahp));
			BtnPlay.set_C(flag);
		}
		private void UpdateAlertsList(XP deltaTime)
		{
			System.Collections.Generic.List<YO> emAlerts = scoreTracker.ddd();
			// alertsList is given selectedRegion along with the entries from ddd(). The title is
			// placed from the list's get_D after the update.
			alertsList.D(deltaTime, GetAlertsListPosition(), emAlerts, selectedRegion);
			alertsTitleLabel.set_D(ZP.K(alertsList.get_D(), new ZP(XP.D(VQ.C(15068)), XP.C(XP.D(VQ.C(15072)), Stage.FixNoStretch))));
		}
		private void UpdatePubsList(XP deltaTime)
		{
			// The pubs come from ddf for selectedRegion, which is empty until a region is chosen.
			// The title follows the list after the update.
			System.Collections.Generic.List<YO> pubs = scoreTracker.ddf(selectedRegion);
			pubsList.D(deltaTime, GetPubsListPosition(), pubs);
			pubsTitleLabel.set_D(ZP.K(pubsList.get_D(), new ZP(XP.D(VQ.C(15076)), XP.C(XP.D(VQ.C(15080)), Stage.FixNoStretch))));
		}
		static SF()
		{
			// Log is used by OnLocationFailed and ShowLocationDeniedDialog.
			Log = MM.C;
		}
	}
}
