using System;

/// <summary>
/// The host's part: starts a new game, puts workers on a cell and on a building, and ends three
/// turns, printing what each turn did.
/// </summary>
public class Program
{
	public static void Main()
	{
		GameController.NewGame();
		GameContext game = GameController.CurrentGameContext();

		CellContext cell = game.FindCell("c1");
		cell.AddWorker();
		cell.AddWorker();

		BuildingContext building = game.Buildings[0];
		building.Build();
		game.CurrentBuilding.WorkersCount = 2;

		for (int i = 0; i < 3; i++)
		{
			game.NextTurn();
			Console.WriteLine("Turn " + game.Turn);
			foreach (var pair in game.ResourcesContext)
				Console.WriteLine("  " + pair.Key + ": " + pair.Value.Amount);
			if (game.CurrentBuilding != null)
				Console.WriteLine("  building " + building.Name + ": " + game.CurrentBuilding.Progress + " of " + game.CurrentBuilding.Complexity);
			else
				Console.WriteLine("  building " + building.Name + ": at " + building.BuildingLevelID + ", nothing under construction");
			while (GameEventController.Instance.EventsQueue.Count > 0)
				Console.WriteLine("  event: " + GameEventController.Instance.EventsQueue.Dequeue().First);
		}
	}
}
