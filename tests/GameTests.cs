/*
 * Checks that a new game takes its turn, population, cells, buildings, resources and techs from
 * the shipped files, and that FindCell gives null for an unknown ID.
 */
using Xunit;

public class GameTests
{
	[Fact]
	public void NewGameCreatesTheContextsFromTheShippedFiles()
	{
		GameController.NewGame();
		GameContext game = GameController.CurrentGameContext();
		Assert.Equal(1, game.Turn);
		Assert.Equal(10, game.Population);
		Assert.Equal(new[] { "c1", "c2", "c3" }, game.Cells.ConvertAll(c => c.ID));
		Assert.Equal(new[] { "granary", "temple" }, game.Buildings.ConvertAll(b => b.ID));
		Assert.Equal(10f, game.ResourcesContext["food"].Amount);
		Assert.True(game.Techs["masonry"].Explored);
		Assert.Equal("field", game.FindCell("c1").CellType.ID);
		Assert.Null(game.FindCell("nowhere"));
	}
}
