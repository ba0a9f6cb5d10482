/// <summary>
/// The start: creates a new game from the bundled configuration and the city map.
/// </summary>
public class GameController
{
	public static GameContext CurrentGameContext()
	{
		return GameContext.Current;
	}

	public static void NewGame()
	{
		BuildingContext.Flush();
		CellContext.Flush();
		Config.LoadSourceTypes();
		new GameContext(GlobalConfig.Instance, Config.LoadMap(GlobalConfig.Instance.CityMap));
	}
}
