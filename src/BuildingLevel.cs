/*
 * One level of a building: what it requires, its cost, capacity, the work it takes and whether it
 * is built.
 */
using System.Collections.Generic;

public class BuildingLevel
{
	public string ID;
	public bool IsRequiredEvent;
	public string RequiredText;
	public string Animation;
	public int Capacity;
	public int Complexity;
	public float Price;
	public string BonusDescription;
	/// <summary>
	/// GameContext.CheckCurrentBuilding sets this once the level's construction completes.
	/// </summary>
	public bool Builded;
	public string EventId;
	public List<string> Cells = new List<string>();
	public List<string> BuildedCells = new List<string>();
	public List<string> RequiredBuildings = new List<string>();
	public List<string> RequiredTechs = new List<string>();
}
