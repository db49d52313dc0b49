namespace A
{
	/// <summary>
	/// The platform bridge the game talks to through Game.Wrappers (also called
	/// PlatformClientBridge and GameWrappers by its callers). DQ forwards to the Android helper,
	/// JQ is the iPhone bridge and HQ the bridge for every other platform; QM.PM.C() picks one.
	/// </summary>
	public interface FQ
	{
		void C();

		void D();

		void E();

		void F();

		void G(int requestType, string message);

		void H(int requestType, string message);

		void I();

		void J();

		void K();

		void L();

		void M();

		void N();

		void O();

		void P(int status);

		void Q(int achType);

		int R();

		void S(string message);

		void T(string gameStoreId);

		string U();

		string V();

		string W(string extraKey);

		string W(int requestId);

		string Z(int code);

		string AB();

		void BB();

		void CB(string requestId);

		void DB();

		string EB();

		string FB(string requestId, string targetId);

		void GB(string requestId);

		void HB();

		void IB();

		void JB();

		void KB();

		void LB();

		void MB(int alignment, int position, bool adSizeBannerFlag, bool isTesting);

		void NB(string category, string action, XP value, int quantity, bool isFlagged);

		void OB(int position, bool hasTestModeEnabled);

		void PB(int position, bool automatedPlacement);

		void QB(string trackPageScreenName);

		void RB(string url, string referralCode, string customEventString, string itemName);

		void SB();

		void TB(int dispatchTime);

		void UB(string trackingId);

		void VB(bool enabled);

		// The members below are called by their readable names (Game, GameplayGUI, GuiController,
		// Tutorial, UIManager, SharedState, and the letter call sites whose letter means another
		// call here: DQ's letters name their Java methods, and none of them is a log, a message,
		// a price, a path or a currency tracker). None of the three bridges has a native call for
		// these, so on every platform they do nothing, and the ones that answer give the empty
		// string, which callers read as "no data".

		void Initialize()
		{
		}

		// Log lines (Game, UIManager, Global.Log on Android). DQ's CB is removeFacebookAppRequest,
		// not a log.

		void DebugText(string text)
		{
		}

		void AddLog(string text)
		{
		}

		void Flush()
		{
		}

		void TrackAnalyticsEvent(int status, int expectedStatus, bool success, bool isFlagged)
		{
		}

		// Currency and social login tracking (GameplayGUI, SharedState, DG's refund). DQ's OB, PB,
		// HB and IB build and show ads, so these do not go there.

		void TrackIncome(int amount, bool isFlagged)
		{
		}

		void TrackSpending(int amount, bool isFlagged)
		{
		}

		void TrackFacebookLogin()
		{
		}

		void TrackTwitterLogin()
		{
		}

		// SharedState's SetDimensionString and SetGameplayActive (stage entries).

		void SetDimensionString(string name)
		{
		}

		void SetGameplayActive(bool active)
		{
		}

		// A message for the player (AActionServer's connection error, the stores' failed
		// purchase). DQ's QB is trackPage.

		void ShowMessage(string message)
		{
		}

		// SF's location-denied dialog, shown with four texts. DQ's RB is trackSessionEvent.

		void ShowDialog(string title, string message, string firstButton, string secondButton)
		{
		}

		// ResourceMap passes the player id when its info text changes. DQ's UB sets the
		// analytics tracker id.

		void SetPlayerId(string playerId)
		{
		}

		// The screenshot path on Android (QM.C(Game)) and the saved screenshot (HI). DQ's FB and
		// GB complete Facebook app requests.

		string GetFullPath(string directory, string fileName)
		{
			return string.Empty;
		}

		void OnScreenshotSaved(string path)
		{
		}

		// The store's pack prices and labels by index and the name of a currency symbol
		// (PurchasePanel). DQ's Z is gpsCountry, W(int) pendingRequestWithID and W(string)
		// checkIntentForGameRequest.

		string GetPackPrice(int packIndex)
		{
			return string.Empty;
		}

		string GetPackLabel(int packIndex)
		{
			return string.Empty;
		}

		string GetCurrencyName(string symbol)
		{
			return string.Empty;
		}

		void SetLocalNotificationsTexts(int interval, string texts)
		{
		}

		void ClearLocalNotifications()
		{
		}

		void CancelAllLocalNotifications()
		{
		}

		void DispatchLocalNotification(int seconds, string text)
		{
		}

		void CancelNotificationCheckingFlag()
		{
		}

		void RegisterToRemoteServer()
		{
		}

		void OnApplicationExit()
		{
		}

		void CheckIfInJuegosAlmacen()
		{
		}

		void CloseSpecialOfferWindow()
		{
		}

		void OpenAppStorePage()
		{
		}

		string GetCurrentLocale()
		{
			return string.Empty;
		}

		string GetPurchaseResult()
		{
			return string.Empty;
		}
	}
}
