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
		// Tutorial, UIManager). Those that stand for a letter call above forward to it; for the
		// others none of the three bridges has a native call, so on every platform they do
		// nothing, and the ones that answer give the empty string, which callers read as "no data".

		void Initialize()
		{
		}

		// Log lines: Global.Log sends a line to the Android log through CB(string), so Game's
		// DebugText and UIManager's AddLog go the same way.

		void DebugText(string text)
		{
			CB(text);
		}

		void AddLog(string text)
		{
			CB(text);
		}

		void Flush()
		{
		}

		void TrackAnalyticsEvent(int status, int expectedStatus, bool success, bool isFlagged)
		{
		}

		// GameplayGUI's names for the letter calls that CampaignMap, DG and the shop make at the
		// same points: OB(amount, flag) after currency was added (rewards, social login bonuses,
		// refunds), PB(amount, flag) after it was spent, HB() after the Facebook login bonus and
		// IB() after the Twitter one.

		void TrackIncome(int amount, bool isFlagged)
		{
			OB(amount, isFlagged);
		}

		void TrackSpending(int amount, bool isFlagged)
		{
			PB(amount, isFlagged);
		}

		void TrackFacebookLogin()
		{
			HB();
		}

		void TrackTwitterLogin()
		{
			IB();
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
