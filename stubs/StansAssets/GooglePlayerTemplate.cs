// Stands in for the Google Play plugin: a games service player.
public class GooglePlayerTemplate
{
	public string playerId;
	public string name;

	public GooglePlayerTemplate(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
	}
}
