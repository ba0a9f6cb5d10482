/*
 * Exercises CellContext in a new game made from the shipped files: workers producing, the limits
 * on placing them, tasks that finish, fail, are cancelled or lack resources, exploring, and
 * editing a cell's resources. Events are checked in the shared queue by ID and by the model they
 * were raised for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CellTests
{
	private GameContext game;
	private CellContext c1;

	public CellTests()
	{
		GameController.NewGame();
		game = GameController.CurrentGameContext();
		c1 = game.FindCell("c1");
	}

	private static bool Raised(string eventId, Guid modelId)
	{
		return GameEventController.Instance.EventsQueue.Any(e => e.First == eventId && e.Second == modelId);
	}

	[Fact]
	public void WorkersProduceTheCellsResources()
	{
		Assert.True(c1.AddWorker());
		Assert.True(c1.AddWorker());
		game.NextTurn();
		// Food goes from the 10 of a new game to 13, 1.5 per worker, the productivity ConfigTests
		// reads for the first cell's second resource.
		Assert.Equal(4f, game.ResourcesContext["production"].Amount);
		Assert.Equal(13f, game.ResourcesContext["food"].Amount);
		Assert.True(c1.RemoveWorker());
		Assert.Equal(1, c1.WorkersCount);
	}

	[Fact]
	public void WorkersAreRefusedPastCapacityPopulationAndWhereNothingIsProductive()
	{
		for (int i = 0; i < 3; i++)
			c1.AddWorker();
		// c1 holds at most three workers.
		Assert.False(c1.AddWorker());
		CellContext c2 = game.FindCell("c2");
		Assert.False(c2.CanPlaceWorker);
		c2.Explore();
		// With c1's 3 workers, Population 4 leaves one free, so c2 takes one and refuses the next.
		game.Population = 4;
		Assert.True(c2.AddWorker());
		Assert.False(c2.AddWorker());
		CellContext c3 = game.FindCell("c3");
		Assert.False(c3.CanPlaceWorker);
		Assert.False(c3.RemoveWorker());

		// Locking production stops c1's yield of it; once food is locked too, nothing on c1 is
		// productive and it drops its workers.
		game.ResourcesContext["production"].IsUnlocked = false;
		c1.UpdateProductivity();
		game.NextTurn();
		Assert.Equal(0f, game.ResourcesContext["production"].Amount);
		game.ResourcesContext["food"].IsUnlocked = false;
		c1.UpdateProductivity();
		Assert.Equal(0, c1.WorkersCount);
	}

	[Fact]
	public void TaskTakesTheWorkersConsumesAndFinishes()
	{
		for (int i = 0; i < 3; i++)
			c1.AddWorker();
		CellTask task = new CellTask { Capacity = 2, Complexity = 4, FinalEventId = "Done", Sources = { { "food", 1 } } };
		c1.AddTask(task);
		// The task's capacity of 2 cuts the cell's three workers to 2.
		Assert.Equal(2, c1.WorkersCount);
		game.NextTurn();
		Assert.Equal(2, task.Progress);
		// One turn gives progress 2, one per worker, and food 10 - 2 × 1 = 8; the workers yield
		// nothing while on the task.
		Assert.Equal(8f, game.ResourcesContext["food"].Amount);
		Assert.Equal(0f, game.ResourcesContext["production"].Amount);
		game.NextTurn();
		// Progress reaches the complexity of 4, so the task ends with its final event and frees
		// the workers.
		Assert.True(Raised("Done", c1.ModelId));
		Assert.Equal(0, c1.TasksCount);
		Assert.Equal(0, c1.WorkersCount);
	}

	[Fact]
	public void TaskFailsIsCancelledOrLacksResources()
	{
		c1.AddTask(new CellTask { Capacity = 3, Complexity = 9, DeadlineTurn = 2, FailEventId = "Late" });
		c1.AddWorker();
		game.NextTurn();
		// A new game starts on turn 1 and TryToFinishTask runs before Turn++, so the deadline of 2
		// is missed on the first check and met on the second.
		Assert.False(Raised("Late", c1.ModelId));
		game.NextTurn();
		Assert.True(Raised("Late", c1.ModelId));
		Assert.Equal(0, c1.TasksCount);

		c1.AddTask(new CellTask { Capacity = 3, Complexity = 9, CancelEventId = "Cancelled", Sources = { { "food", 1 } } });
		c1.AddWorker();
		c1.CancelTask();
		Assert.True(Raised("Cancelled", c1.ModelId));
		Assert.Equal(0, c1.WorkersCount);
		float food = game.ResourcesContext["food"].Amount;
		// The cancelled task's food source no longer draws, so the amount stays.
		game.NextTurn();
		Assert.Equal(food, game.ResourcesContext["food"].Amount);

		c1.AddTask(new CellTask { Capacity = 3, Complexity = 9, CancelableWhenEmpty = true });
		c1.AddWorker();
		c1.RemoveWorker();
		Assert.Equal(0, c1.TasksCount);

		game.ResourcesContext["food"].Amount = 0;
		CellTask hungry = new CellTask { Capacity = 3, Complexity = 9, NotEnoughResourcesEventId = "Hungry", Sources = { { "food", 5 } } };
		c1.AddTask(hungry);
		c1.AddWorker();
		// Consumption 5 exceeds 0 food, so the source is locked and the task makes no progress.
		game.NextTurn();
		Assert.True(Raised("Hungry", c1.ModelId));
		Assert.Equal(0, hungry.Progress);

		CellContext c3 = game.FindCell("c3");
		c3.AddCultDefaultTask();
		game.NextTurn();
		// The cult task of c3 is expected to raise Trade after one turn.
		Assert.True(Raised("Trade", c3.ModelId));

		int count = GameEventController.Instance.EventsQueue.Count;
		game.RunEvent(null, c1);
		game.RunEvent("", c1);
		Assert.Equal(count, GameEventController.Instance.EventsQueue.Count);
	}

	[Fact]
	public void ExploringAndEditingACell()
	{
		CellContext c2 = game.FindCell("c2");
		bool visibleInHandler = true;
		c2.OnExplored += () => visibleInHandler = c2.IsVisible;
		// The handler is expected to run before IsVisible is set, so it sees false.
		c2.Explore();
		Assert.False(visibleInHandler);
		Assert.True(c2.AnimateExploring && c2.IsExplored && c2.IsVisible);

		c2.AddResource("production", 3);
		c2.AddWorker();
		game.NextTurn();
		// One worker at productivity 3 adds 3 production.
		Assert.Equal(3f, game.ResourcesContext["production"].Amount);
		c2.DeleteResource("production");
		game.NextTurn();
		// With the resource deleted, the next turn adds nothing.
		Assert.Equal(3f, game.ResourcesContext["production"].Amount);
		Assert.False(c2.CellResources.ContainsKey("production"));

		Assert.Equal(2f, c1.Borders[1].x);
		Assert.Equal(1f, c1.Position.x);
		Cell cell = new Cell();
		// Constructing a CellContext registers it for its Cell; a Cell never wrapped throws.
		Assert.Same(new CellContext(cell), CellContext.ContextForCell(cell));
		Assert.Throws<KeyNotFoundException>(() => CellContext.ContextForCell(new Cell()));
	}
}
