using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One game: its turn, population, resources, cells, buildings and the construction under way.
/// </summary>
public class GameContext
{
	public static GameContext Current;

	public int Turn;
	public int Population;
	public Dictionary<string, ResourceContext> ResourcesContext = new Dictionary<string, ResourceContext>();
	public Dictionary<string, CellType> CellTypes;
	public Dictionary<string, Tech> Techs;
	public Dictionary<string, GameEvent> Events = new Dictionary<string, GameEvent>();
	public List<CellContext> Cells = new List<CellContext>();
	public List<BuildingContext> Buildings = new List<BuildingContext>();
	public BuildingTaskContext CurrentBuilding;

	/// <summary>
	/// Becomes Current at once, since the contexts it creates look it up.
	/// </summary>
	public GameContext(GlobalConfig config, Map map)
	{
		Current = this;
		Turn = config.StartTurn;
		Population = config.Population;
		foreach (Resource r in Config.LoadResources())
			ResourcesContext.Add(r.ID, new ResourceContext(r));
		CellTypes = Config.LoadCellTypes().ToDictionary(t => t.ID);
		Techs = Config.LoadTechs().ToDictionary(t => t.ID);
		foreach (Cell c in map.Cells)
			Cells.Add(new CellContext(c));
		foreach (Building b in Config.LoadBuildings())
			Buildings.Add(new BuildingContext(b));
		Buildings.Sort();
	}

	public int BusyWorkers
	{
		get { return Cells.Sum(c => c.WorkersCount) + (CurrentBuilding == null ? 0 : CurrentBuilding.WorkersCount); }
	}

	public CellContext FindCell(string id)
	{
		return Cells.Find(c => c.ID == id);
	}

	/// <summary>
	/// A null or empty ID raises nothing.
	/// </summary>
	public void RunEvent(string eventId, Context context)
	{
		if (string.IsNullOrEmpty(eventId))
			return;
		GameEventController.Instance.AddEventToQueue(eventId, context == null ? Guid.Empty : context.ModelID());
	}

	public void StartBuilding(BuildingLevel level)
	{
		BuildingTask task = new BuildingTask();
		task.BuildingLevelId = level.ID;
		CurrentBuilding = new BuildingTaskContext(task);
		ResourcesContext["production"].AddSource(CurrentBuilding, CurrentBuilding.Source);
	}

	public void CancelCurrentBuilding()
	{
		if (CurrentBuilding != null)
			ResourcesContext["production"].RemoveSource(CurrentBuilding);
		CurrentBuilding = null;
	}

	/// <summary>
	/// Once the progress reaches the complexity, the level is built, the building moves to its next
	/// level and the construction's workers are free.
	/// </summary>
	public void CheckCurrentBuilding()
	{
		if (CurrentBuilding == null || CurrentBuilding.Progress < CurrentBuilding.Complexity)
			return;
		CurrentBuilding.BuildingLevel.Builded = true;
		CurrentBuilding.Building.NextLevel();
		CancelCurrentBuilding();
	}

	/// <summary>
	/// Ends the turn: resources, then cells, then the construction, then the cells' tasks.
	/// </summary>
	public void NextTurn()
	{
		foreach (ResourceContext r in ResourcesContext.Values)
			r.Turn();
		foreach (CellContext c in Cells)
			c.Turn();
		if (CurrentBuilding != null)
		{
			CurrentBuilding.Turn();
			CheckCurrentBuilding();
		}
		foreach (CellContext c in Cells)
			c.TryToFinishTask();
		Turn++;
	}
}
