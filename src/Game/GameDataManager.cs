/// <summary>
/// Holds the current distribution channel in a static field that callers may set.
/// </summary>
public enum GameChannel
{
	DEFAULT,
	GOOGLE_PLAY
}

public class GameDataManager
{
	public static GameChannel currentChannel = GameChannel.DEFAULT;

	public static GameChannel getCurrentChannel()
	{
		return currentChannel;
	}
}
