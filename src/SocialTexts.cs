/// <summary>
/// Closing words of EndGame's progress tweet. Like the other hidden string holders, the value
/// belongs to data that is not part of this source and keeps its default.
/// </summary>
public static class SocialTexts
{
	public static readonly string MessageFinished;

	public static string GetMessageFinished()
	{
		return MessageFinished;
	}
}
