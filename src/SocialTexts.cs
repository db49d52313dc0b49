/// <summary>
/// Closing words of EndGame's progress tweet. Like the other hidden string holders, it keeps
/// its default.
/// </summary>
public static class SocialTexts
{
	public static readonly string MessageFinished;

	public static string GetMessageFinished()
	{
		return MessageFinished;
	}
}
