/// <summary>
/// EndGame's string holder: text keys (read through SharedState.Texts), stage names, statistics
/// words and addresses. Like StringPool and the other hidden string holders, its fields keep
/// their defaults and nothing is put in their place.
/// </summary>
public static class Texts
{
	// Text keys of the hints and the analytics dimension.
	public static readonly string BI_DimensionEndGame;
	public static readonly string BI_SpriteLeftFactionsHint;
	public static readonly string BI_SpriteModeHint;
	public static readonly string BI_SpritePlayHint;
	public static readonly string BI_SpriteRightFactionsHint;

	// Text keys of the results panel titles.
	public static readonly string EG_ChaosDefeatTitle;
	public static readonly string EG_ChaosVictoryTitle;
	public static readonly string EG_OrderDefeatTitle;
	public static readonly string EG_OrderVictoryTitle;

	// Text keys and parameters of the Facebook and Twitter share messages.
	public static readonly string ET_FBActionMission;
	public static readonly string ET_FBGameURL;
	public static readonly string ET_FBIAmActionChaos;
	public static readonly string ET_FBIAmActionOrder;
	public static readonly string ET_IMessageFacebook1;
	public static readonly string ET_IMessageFacebook2;
	public static readonly string ET_IMessageFacebook3;
	public static readonly string ET_IMessageFacebook4;
	public static readonly string ET_IMessageFacebook5;
	public static readonly string ET_IMessageFacebook6;
	public static readonly string ET_IMessageFacebook7;
	public static readonly string ET_KParameterMessageMap;
	public static readonly string ET_KParameterMessagePoints;

	// Stage name prefixes (the side is appended).
	public static readonly string SN_BattleStage;
	public static readonly string SN_EndingStage;
	public static readonly string SN_MainMenuStage;

	// Text keys of the rate-the-game panels.
	public static readonly string SP_DisplayProgression;
	public static readonly string SP_DisplayProgressionPressed;
	public static readonly string SP_Okay;
	public static readonly string SP_RateNow;
	public static readonly string SP_RateTheGame;
	public static readonly string SP_RateTheGamePressed;
	public static readonly string SP_RemindAgainLater;
	public static readonly string SP_SendFeedback;
	public static readonly string SP_SendFeedbackMessage;

	// Words of the server statistics and event log entries.
	public static readonly string ST_Battle;
	public static readonly string ST_Campaign;
	public static readonly string ST_Diamonds;
	public static readonly string ST_EndGameReached;
	public static readonly string ST_FacebookProgress;
	public static readonly string ST_FacebookReward;
	public static readonly string ST_Gold;
	public static readonly string ST_Login;
	public static readonly string ST_Online;
	public static readonly string ST_Private;
	public static readonly string ST_Reward;
	public static readonly string ST_TwitterProgress;
	public static readonly string ST_TwitterReward;
	public static readonly string ST_Victory;
	public static readonly string ST_White;

	// Store addresses for rating and feedback.
	public static readonly string URL_IOSRateItNow;
	public static readonly string URL_IOSSendYourFeedBack;
}
