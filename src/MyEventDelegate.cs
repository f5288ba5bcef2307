/// <summary>
/// The run's events. Both runners call GameOver when they die and ItemCollected for coins, which
/// go into DataCenter.totalCoinsGain.
/// </summary>
public class MyEventDelegate
{
	public static event System.Action OnGameOver;

	public static void GameOver()
	{
		if (OnGameOver != null)
			OnGameOver();
	}

	public static void ItemCollected(int Coins)
	{
		DataCenter.totalCoinsGain += Coins;
	}
}
