/*
 * The saved state of one map cell: borders and position, exploration and visibility, any cult and
 * tribe on it, its workers, capacity, tasks and the resources it yields.
 */
using System;
using System.Collections.Generic;

public class Cell
{
	public Guid ModelID = Guid.NewGuid();
	public string ID;
	public string Direction;
	public List<Point> Borders = new List<Point>();
	public bool IsExplored;
	public bool IsVisible;
	public bool HasCult;
	public string CultId;
	public string CultResourceId;
	public RelationshipType CultRelationship;
	public int Army;
	public int CultLevel;
	public int WorkersCount;
	public int BaseCapacity;
	public List<CellTask> Tasks = new List<CellTask>();
	public string CellTypeId;
	public string TribeId;
	public int TribeNumber;
	public string TooltipText;
	public bool IsTooltipLocked;
	public float X;
	public float Y;
	/// <summary>
	/// Going by CellTests, each productivity is the yield of one worker in a turn.
	/// </summary>
	public List<CellResource> CellResources = new List<CellResource>();
}
