/// <summary>
/// The run's events. Both runners call GameOver when they die and ItemCollected for coins; the
/// coins go into DataCenter.totalCoinsGain before the listeners hear of them.
/// </summary>
public class MyEventDelegate
{
	public delegate void GameOverDelegate();
	public delegate void ItemCollectedDelegate(int Coins);

	public static event GameOverDelegate OnGameOver;
	public static event ItemCollectedDelegate OnItemCollected;

	public static void GameOver()
	{
		if (OnGameOver != null)
			OnGameOver();
	}

	public static void ItemCollected(int Coins)
	{
		DataCenter.totalCoinsGain += Coins;
		if (OnItemCollected != null)
			OnItemCollected(Coins);
	}
}
