/*
 * Links a CellTask's per-worker needs to the game's resources. The constructor makes one
 * SourceContext per resource ID, registers it with that resource under the task as owner, and
 * makes the cell a dependency. UpdateProductivity then sets each source's consumption from a
 * worker count, and writing Progress also tells the cell.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Wraps a cell's task. Each of its sources, owned by the task, consumes from one resource.
/// </summary>
public class CellTaskContext : Context
{
	public CellTask task;
	/// <summary>
	/// Keyed by the task's resource IDs, the same keys UpdateProductivity looks up.
	/// </summary>
	public Dictionary<string, SourceContext> Sources = new Dictionary<string, SourceContext>();

	public CellTaskContext(CellTask _task, CellContext cell)
	{
		task = _task;
		// Each ID must be in GameContext.Current's resources, or ContextForResource throws
		// KeyNotFoundException, so a game must exist before any task context.
		foreach (string resourceId in task.Sources.Keys)
		{
			SourceContext s = new SourceContext(new Source());
			Sources.Add(resourceId, s);
			// The owner key is the task model, so a second context for the same task replaces this
			// source in the resource.
			ResourceContext.ContextForResource(resourceId).AddSource(task, s);
		}
		// Registers the cell, so each NotifySubscribers here calls the cell's OnDependencyChanged.
		AddDependency(cell);
	}

	public override Guid ModelID()
	{
		return task.ModelID;
	}

	/// <summary>
	/// Each source consumes its per-worker amount times workers.
	/// </summary>
	public void UpdateProductivity(int workers)
	{
		// For example, food at 1 per worker with 2 workers gives consumption 2, which is how food
		// falls from 10 to 8 in CellTests.
		foreach (KeyValuePair<string, float> pair in task.Sources)
			Sources[pair.Key].Consumption = pair.Value * workers;
		NotifySubscribers();
	}

	public int Progress { get { return task.Progress; } set { task.Progress = value; NotifySubscribers(); } }
	public int Complexity { get { return task.Complexity; } }
	public int Capacity { get { return task.Capacity; } }
	public int DeadlineTurn { get { return task.DeadlineTurn; } }
	public bool Endless { get { return task.Endless; } }
	public bool CancelableWhenEmpty { get { return task.CancelableWhenEmpty; } }
	public string FinalEventId { get { return task.FinalEventId; } }
	public string FailEventId { get { return task.FailEventId; } }
	public string CancelEventId { get { return task.CancelEventId; } }
	public string NotEnoughResourcesEventId { get { return task.NotEnoughResourcesEventId; } }
}
