/*
 * Drives the construction of one building level turn by turn: each Turn charges Price per worker
 * to a production source and, unless that source is locked for lack of resources, adds one point
 * of progress per worker. The level and its building are looked up again by ID through
 * BuildingContext's static map on every access, so that map must contain the level.
 */
using System;
using UnityEngine;

public class BuildingTaskContext : Context
{
    BuildingTask buildingTask;
    public SourceContext Source { get; private set; }
    public BuildingTaskContext(BuildingTask bTask)
    {
        buildingTask = bTask;
        this.Source = new SourceContext(bTask.source);
        Building.AddDependency(this);
    }

    public override System.Guid ModelID()
    {
        return buildingTask.ModelID;
    }

    /// <summary>
    /// Example: Price 2.5 with 4 workers sets consumption to 10 and adds 4 progress. Progress is
    /// written on the model directly, so CheckCurrentBuilding is not called here, unlike through
    /// the Progress setter.
    /// </summary>
    public void Turn() {
        Source.Consumption = Price * WorkersCount;
        ResourceContext.ContextForResource("production").NotifySubscribers();

        if (Source.Locked)
         {
         	GameContext.Current.RunEvent(GlobalConfig.Instance.CurrentBuildingNotEnoughResourcesEventId, null);
         	return;
         }
        
        buildingTask.Progress += WorkersCount;
        NotifySubscribers();
    }

    public int Complexity { get { return BuildingLevel.Complexity; } }
    
    public int Capacity { get { return BuildingLevel.Capacity; } }
    
    public int Progress { 
        get { 
            return buildingTask.Progress;
        }
        set { 
            buildingTask.Progress = value;
            GameContext.Current.CheckCurrentBuilding();
            NotifySubscribers();
        }
    }
    
    public int WorkersCount { 
        get {return buildingTask.WorkersCount; }
        set {
            // Requests above Capacity are ignored; an increase is ignored when the added workers
            // plus BusyWorkers exceed Population, e.g. 8 busy, population 10, going from 2 to 5
            // adds 3 and is rejected. Decreases always pass.
            if(value > Capacity) return;
            if(buildingTask.WorkersCount < value)
            {
                int newWorkers = value - buildingTask.WorkersCount;
                if(newWorkers+GameContext.Current.BusyWorkers > GameContext.Current.Population)
                    return;
            }
            Source.Consumption = value * Price;
            buildingTask.WorkersCount = value;
            NotifySubscribers();
        }
    }

    public float Price {
        get { return BuildingLevel.Price; }
    }

    public BuildingContext Building 
    {
        get { return BuildingContext.GetBuildingForLevel(BuildingLevel.ID); }
    }

    public BuildingLevel BuildingLevel
    {
        get { return BuildingContext.GetLevel(buildingTask.BuildingLevelId); }
    }
}
