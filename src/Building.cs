/*
 * Plain data for a building: its position, texts, levels, current level number and named settings,
 * each instance with a new ModelID.
 */
using System;
using System.Collections.Generic;

public class Building
{
	public Guid ModelID = Guid.NewGuid();
	public string ID;
	public int X;
	public int Y;
	public string ImageId;
	public string Name;
	public string Description;
	public List<string> Arrows;
	public int CurrentLevel;
	public List<BuildingLevel> Levels;
	public Dictionary<string, object> InitializationMap = new Dictionary<string, object>();
}
