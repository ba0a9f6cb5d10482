/*
 * A construction under way: the level it builds, work done, workers and its own Source.
 */
using System;

public class BuildingTask
{
	public Guid ModelID = Guid.NewGuid();
	public string BuildingLevelId;
	public int Progress;
	public int WorkersCount;
	public Source source = new Source();
}
