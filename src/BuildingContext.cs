/*
 * Wraps a Building model for the game's rules and UI, forwarding its fields and the fields of
 * whichever level CurrentLevel points at, and calling NotifySubscribers after each change. Each
 * constructed context registers all its levels in a static map keyed by level ID, so other code
 * can turn a level ID into the level and its owning building. Flush empties that map and has to
 * run before contexts are rebuilt, because a repeated level ID makes Dictionary.Add throw.
 * CanBeBuilded combines the global build slot, the level's requirements and the cell states, and
 * Build hands the current level to GameContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildingContext : Context, IComparable<BuildingContext>
{
    Building _building;
    /// <summary>
    /// Shared by all instances: level ID to the pair of level and owning context. Only the
    /// constructor fills it and only Flush empties it.
    /// </summary>
    private static Dictionary<string,Tuple<BuildingLevel,BuildingContext> > levels_map = new Dictionary<string, Tuple<BuildingLevel,BuildingContext> >();
    public List<Tuple<CellTaskContext, CellContext>> ActiveCellTasks;

    public BuildingContext(Building b)
    {
        ActiveCellTasks = new List<Tuple<CellTaskContext, CellContext>>();

        _building = b;
        foreach (BuildingLevel level in b.Levels)
        {
            levels_map.Add(level.ID, new Tuple<BuildingLevel, BuildingContext>(level, this));
        }
    }

    /// <summary>
    /// Asks the scripted "functions" event object to create a build task for a level and cell, then
    /// casts the result to CellTask, so a result of any other type throws InvalidCastException.
    /// </summary>
    private static CellTask GenerateTaskFor(BuildingLevel level, string cellId)
    {
        return (CellTask)GameContext.Current.Events["functions"].SafeCallWithObject("GenerateBuildTaskFor", level , cellId);
    }

    /// <summary>
    /// Logs an error and returns null instead of throwing when the ID is not registered, because
    /// the catch swallows the lookup's exception.
    /// </summary>
    public static BuildingLevel GetLevel(string id)
    {
        BuildingLevel result = null;
        try
        {
            result = levels_map[id].First;
        }
        catch
        {
            Debug.LogError("No building level with ID: " + id);
        }
        return result;
    }

    public static void Flush() {
        levels_map.Clear();
    }

    public static BuildingContext GetBuildingForLevel(string id) {
        BuildingContext result = null;
        try
        {
            result = levels_map[id].Second;
        }
        catch
        {
            Debug.LogError("No building for level with ID: " + id);
        }
        return result;
    }

    public string ID { get { return _building.ID;}}

    public int X { get { return _building.X;}}

    public int Y { get { return _building.Y;}}

    /// <summary>
    /// Zero-based slot from one-based coordinates, three per column: X=2, Y=3 gives 2 + 1*3 = 5,
    /// and X=1, Y=1 gives 0. CompareTo orders buildings by this value.
    /// </summary>
    public int Index { get { return Y - 1 + (X - 1) * 3; }}

    public string ImageId { get { return _building.ImageId;}}

    public string Name { get { return _building.Name;}}

    public string Description { get { return _building.Description;}}

    public List<String> Arrows { get { return _building.Arrows;}}

    /// <summary>
    /// The setter does no range check, but every level-dependent property below indexes Levels with
    /// this value, so it must stay within 0..LevelsCount-1 or those reads throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int CurrentLevel { 
        get { 
            return _building.CurrentLevel;
        }
        set { 
            _building.CurrentLevel = value;
            NotifySubscribers();
        }
    }

    public int LevelsCount { get { return _building.Levels.Count;}}

    public List<BuildingLevel> Levels { 
        get { 
            NotifySubscribers();
            return _building.Levels;
        } 
    }

    public void Cancel()
    {
        GameContext.Current.CancelCurrentBuilding();
        NotifySubscribers();
    }

    /// <summary>
    /// Returns false without side effects when CanBeBuilded is false; otherwise passes the current
    /// level to GameContext.StartBuilding.
    /// </summary>
    public bool Build() // true, if build started
    {
        if (!CanBeBuilded)
            return false;

        GameContext.Current.StartBuilding(Levels[CurrentLevel]);
        NotifySubscribers();
        return true;
    }

    public int CompareTo(BuildingContext other)
    {
        return this.Index.CompareTo(other.Index);
    }

    // OTHER PARAMETERS APIs

    public Dictionary<string,object> InitializationMap {get{ return _building.InitializationMap;}}

    /// <summary>
    /// Adds the key or overwrites its value, writing straight into the Building model's map.
    /// </summary>
    public void Set(string key, object value)
    {
        if(InitializationMap.ContainsKey(key))
            InitializationMap[key] = value;
        else
            InitializationMap.Add(key, value);
    }

    // properties of current level
    public string BuildingLevelID {get{return _building.Levels[CurrentLevel].ID;}}
    public bool IsRequiredEvent { get { return _building.Levels[CurrentLevel].IsRequiredEvent; }   set { _building.Levels[CurrentLevel].IsRequiredEvent = value; NotifySubscribers(); } }
    public string RequiredText { get { return _building.Levels[CurrentLevel].RequiredText; }   set { _building.Levels[CurrentLevel].RequiredText = value; NotifySubscribers(); } }
    /// <summary>
    /// Advances at most to the last index, so on the final level it does nothing; the CurrentLevel
    /// setter notifies subscribers.
    /// </summary>
    public void NextLevel() {
        if(CurrentLevel < LevelsCount-1)
        CurrentLevel++;
    }
    public override System.Guid ModelID()
    {
        return _building.ModelID;
    }
    public string Animation { get { return _building.Levels[CurrentLevel].Animation; }}
    public int Capacity {get { return _building.Levels[CurrentLevel].Capacity;}    set { _building.Levels[CurrentLevel].Capacity = value; NotifySubscribers();}}
    public int Complexity {get { return _building.Levels[CurrentLevel].Complexity;}    set { _building.Levels[CurrentLevel].Complexity = value; NotifySubscribers();}}
    public float Price {get { return _building.Levels[CurrentLevel].Price;}    set { _building.Levels[CurrentLevel].Price = value; NotifySubscribers();}}
    public string BonusDescription { get { return _building.Levels[CurrentLevel].BonusDescription;}    set { _building.Levels[CurrentLevel].BonusDescription = value; NotifySubscribers();}}
    public bool Builded { get { return _building.Levels[CurrentLevel].Builded;}    set { _building.Levels[CurrentLevel].Builded = value; NotifySubscribers();}}
    public string EventId { get { return _building.Levels[CurrentLevel].EventId; }}
    public List<string> Cells { get { return _building.Levels[CurrentLevel].Cells ; } }
    public List<string> BuildedCells { get { return _building.Levels[CurrentLevel].BuildedCells; } }
    public List<string> RequiredBuildings { get { return _building.Levels[CurrentLevel].RequiredBuildings; } }
    public List<string> RequiredTechs { get { return _building.Levels[CurrentLevel].RequiredTechs; } }

    /// <summary>
    /// True only when no building is under way, the last level is not yet built, every cell of the
    /// level is explored and has no cult, every required tech is explored, every required level is
    /// built, no required event is pending and this building is not the one in progress.
    /// </summary>
    public bool CanBeBuilded { get { return (GameContext.Current.CurrentBuilding == null && !AllLevelsBuilded && AllCellsExplored && AllTechsExplored && AllBuildingsBuilded && AllCellsUnderControl && !IsRequiredEvent && !IsOnProgress); }}

    // all levels built
    public bool AllLevelsBuilded { 
        get { 
            // Example: with 3 levels, this is true only when CurrentLevel is 2 and that level's
            // Builded flag is set.
            return this.Builded && this.CurrentLevel == _building.Levels.Count - 1;
        } 
    }

    public bool AllCellsExplored
    {
        get
        {
            // A cell ID that GameContext cannot find counts as unexplored; an empty Cells list
            // gives true.
            foreach (string id in this.Cells)
            {
                CellContext cell = GameContext.Current.FindCell(id);
                if (cell == null || !cell.IsExplored)
                    return false;
            }
            return true;
        }
    }

    public bool AllTechsExplored
    {
        get
        {
            foreach (string id in this.RequiredTechs)
            {
                // An unknown tech ID logs a warning and blocks building instead of being skipped.
                if (!GameContext.Current.Techs.ContainsKey(id))
                {
                    Debug.LogWarning("No such tech in GameContext: " + id);
                    return false;
                }
                else if (!GameContext.Current.Techs[id].Explored)
                    return false;
            }
            return true;
        }
    }

    public bool AllBuildingsBuilded
    {
        get
        {
            // Entries are level IDs resolved through the static map, so the contexts owning those
            // levels must already be constructed.
            foreach (string id in this.RequiredBuildings)
            {
                if (!GetLevel(id).Builded)
                    return false;
            }
            return true;
        }
    }

    public bool AllCellsUnderControl
    {
        get
        {
            foreach (string id in this.Cells)
            {
                CellContext cell = GameContext.Current.FindCell(id);
                if (cell == null || cell.HasCult)
                    return false;
            }
            return true;
        }
    }

    public bool IsOnProgress
    {
        get
        {
            // Compares by reference, so it is true only for this very context instance.
            return (GameContext.Current.CurrentBuilding != null && GameContext.Current.CurrentBuilding.Building == this);
        }
    }
}
