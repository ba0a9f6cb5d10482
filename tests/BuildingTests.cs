/*
 * Exercises BuildingContext in a new game made from the shipped files: the conditions that block a
 * building, how levels are found and advanced, and a construction that is staffed, short of
 * production, paid for and completed.
 */
using System;
using System.Linq;
using Xunit;

public class BuildingTests
{
	private GameContext game;
	private BuildingContext granary;
	private BuildingContext temple;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a new game, with granary
	/// and temple in sorted order.
	/// </summary>
	public BuildingTests()
	{
		GameController.NewGame();
		game = GameController.CurrentGameContext();
		granary = game.Buildings[0];
		temple = game.Buildings[1];
	}

	[Fact]
	public void CanBeBuildedChecksEachCondition()
	{
		Assert.True(granary.CanBeBuilded);
		Assert.False(temple.CanBeBuilded);
		CellContext c1 = game.FindCell("c1");
		c1.IsExplored = false;
		Assert.False(granary.CanBeBuilded);
		c1.IsExplored = true;
		c1.HasCult = true;
		Assert.False(granary.CanBeBuilded);
		c1.HasCult = false;
		game.Techs["masonry"].Explored = false;
		Assert.False(granary.CanBeBuilded);
		game.Techs["masonry"].Explored = true;
		granary.IsRequiredEvent = true;
		Assert.False(granary.CanBeBuilded);
		granary.IsRequiredEvent = false;

		Assert.True(granary.Build());
		Assert.True(granary.IsOnProgress);
		Assert.False(granary.Build());
		granary.Cancel();
		Assert.Null(game.CurrentBuilding);
		// An ID that is not in game.Techs also blocks the building.
		granary.RequiredTechs.Add("unknown");
		Assert.False(granary.CanBeBuilded);
	}

	[Fact]
	public void LevelsAndSettings()
	{
		Assert.Same(granary, BuildingContext.GetBuildingForLevel("granary_2"));
		Assert.Equal(6, BuildingContext.GetLevel("granary_2").Complexity);
		Assert.Null(BuildingContext.GetLevel("nope"));
		Assert.Null(BuildingContext.GetBuildingForLevel("nope"));
		// Two calls leave the index at 1, the second level, and it goes no further.
		granary.NextLevel();
		granary.NextLevel();
		Assert.Equal(1, granary.CurrentLevel);
		granary.Set("gate", 1);
		granary.Set("gate", 2);
		Assert.Equal(2, granary.InitializationMap["gate"]);
	}

	[Fact]
	public void ConstructionIsWorkedPaidForAndBuilt()
	{
		ResourceContext production = game.ResourcesContext["production"];
		granary.Build();
		BuildingTaskContext site = game.CurrentBuilding;
		// A count that is refused leaves 0; with Population 2, three workers are refused and two
		// accepted.
		site.WorkersCount = 4;
		Assert.Equal(0, site.WorkersCount);
		game.Population = 2;
		site.WorkersCount = 3;
		Assert.Equal(0, site.WorkersCount);
		site.WorkersCount = 2;
		// Production is consumed at 1 per worker.
		Assert.Equal(2f, site.Source.Consumption);
		Assert.Equal(2, game.BusyWorkers);

		game.NextTurn();
		// The first turn has no production to cover the 2 consumed, so ResourceContext.Turn locks
		// the source, no progress is made and the event is raised for no model.
		Assert.Equal(0, site.Progress);
		Assert.Contains(GameEventController.Instance.EventsQueue, e => e.First == "NotEnoughProduction" && e.Second == Guid.Empty);
		production.Amount = 10;
		game.NextTurn();
		game.NextTurn();
		// Two paid turns take 2 each, 10 - 2 - 2 = 6, and the first level completes.
		Assert.Equal(6f, production.Amount);
		Assert.Null(game.CurrentBuilding);
		Assert.True(BuildingContext.GetLevel("granary_1").Builded);
		Assert.Equal(1, granary.CurrentLevel);
		Assert.Equal(0, game.BusyWorkers);
		Assert.True(temple.CanBeBuilded);

		granary.Build();
		// Setting the progress to granary_2's complexity of 6 is expected to finish the last level
		// without a turn.
		game.CurrentBuilding.Progress = 6;
		Assert.True(granary.AllLevelsBuilded);
		Assert.False(granary.CanBeBuilded);
	}
}
