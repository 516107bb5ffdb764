/// <summary>
/// Plain record pairing a player ID, -1 by default, with a costume.
/// </summary>
public class PlayerData
{
	public GM_GameManager.Costumes character;
	public int playerID = -1;
}
