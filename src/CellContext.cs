/*
 * Wraps a Cell model: it keeps a context per cell resource, assigns workers within capacity and
 * the population limit, and advances the cell's task each turn. The model's task list is used
 * front first, and element 0 is the current task; while a task exists, workers push its progress
 * and the cell's resources produce nothing, and without one, production is resource productivity
 * times workers. A static registry maps each Cell to its context; the constructor adds to it, so
 * Flush must clear it before cells are rebuilt. Most setters write to the model and then call
 * NotifySubscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class CellContext : Context
{
	public Dictionary<string, CellResourceContext> CellResources;

	private Cell cell;

	private Vector2[] m_borders;
	public bool AnimateExploring;
    
    private CellTaskContext _currentCellTask;
    private Vector3 m_position;

    public event Action WorkerKilled;
    public void InvokeKilled()
    {
        if(WorkerKilled != null)
            WorkerKilled();
    }

	private static Dictionary<Cell, CellContext> liveCells = new Dictionary<Cell, CellContext>();
	public CellContext(Cell _cell)
	{
        this.cell = _cell;

        CellResources = new Dictionary<string, CellResourceContext>();
        // Resource IDs must be unique within the cell, since CellResources.Add throws on a
        // repeated key; this cell is also added as a dependency of each resource context.
        foreach (CellResource cr in cell.CellResources)
        {
            CellResourceContext crContext = new CellResourceContext(cr, this);
            CellResources.Add(cr.ResourceId, crContext);
            crContext.AddDependency(this);
        }

        liveCells.Add(_cell, this);
        m_position = new Vector3(cell.X, cell.Y);
    }

    public static void Flush()
    {
        liveCells.Clear();
    }
    
    /// <summary>
    /// Throws KeyNotFoundException for a Cell that has no constructed context.
    /// </summary>
    public static CellContext ContextForCell(Cell c)
    {
        return liveCells[c];
    }

    public override System.Guid ModelID()
    {
        return cell.ModelID;
    }

    public string ID { get { return cell.ID; } }
	public Guid ModelId { get { return this.cell.ModelID; } }
    public string Direction { get { return cell.Direction; } }

    /// <summary>
    /// Converted once from the model's points and cached, so later changes to the model's border
    /// list are not reflected.
    /// </summary>
    public Vector2[] Borders {
        get {
            if (m_borders == null)
            {
                List<Vector2> borders = new List<Vector2>();
                foreach (Point p in cell.Borders)
                    borders.Add(p.Vector2());
                m_borders = borders.ToArray();
            }
            return m_borders;
        }
    }
    public bool IsExplored { get { return cell.IsExplored; }   set { cell.IsExplored = value; NotifySubscribers(); } }

    public event UnityAction OnExplored;

    /// <summary>
    /// AnimateExploring is set only when a handler is attached to OnExplored; exploring also makes
    /// the cell visible.
    /// </summary>
    public void Explore()
    {
        IsExplored = true;
        if (OnExplored != null)
        {
            AnimateExploring = true;
            OnExplored();
        }
        IsVisible = true;
        NotifySubscribers();
    }

    public bool IsVisible { get { return cell.IsVisible; } set { cell.IsVisible = value; NotifySubscribers(); } }
    public bool HasCult { get { return cell.HasCult; } set { cell.HasCult = value; NotifySubscribers(); } }
    public string CultId { get { return cell.CultId; } set { cell.CultId = value; NotifySubscribers(); } }
    public string CultResourceId { get { return cell.CultResourceId; } set { cell.CultResourceId = value; NotifySubscribers(); } }
    public RelationshipType TribeRelationship {get{ return cell.CultRelationship;} set{ cell.CultRelationship=value; NotifySubscribers();}}
    public int Army { get { return cell.Army; } set { cell.Army = value; NotifySubscribers(); } }
    public int TribeLevel { get { return cell.CultLevel; } set { cell.CultLevel = value; NotifySubscribers(); } }
    public int WorkersCount { 
        get { 
            return cell.WorkersCount;
        }
        // Clamps the request to 0..Capacity, then ignores an increase that would push BusyWorkers
        // past Population. Example: Capacity 4, request 6 becomes 4; with 2 current workers, 9
        // busy and population 10, 9 + 4 - 2 = 11 exceeds 10 and nothing changes. A successful
        // write recomputes productivity.
        private set {
            if (value <= 0)
                value = 0;
            if (value > this.Capacity)
                value = this.Capacity;

            if (cell.WorkersCount < value && (GameController.CurrentGameContext().BusyWorkers + value - cell.WorkersCount > GameContext.Current.Population))
                return;

            cell.WorkersCount = value;
            UpdateProductivity();
            NotifySubscribers();
        }
    }
	/// <summary>
	/// While a task exists, its capacity replaces the cell's BaseCapacity.
	/// </summary>
	public int Capacity { get { 
			if (TasksCount > 0)
            {
                return CurrentCellTask.Capacity;
            }
            else
            {
                return this.BaseCapacity;
            }
        }
    }
    
    public int BaseCapacity { 
        get { return cell.BaseCapacity;}
        set { cell.BaseCapacity = value; NotifySubscribers();}
    }
    public int TasksCount { get { return cell.Tasks.Count; }  }
    public CellType CellType { get { return GameContext.Current.CellTypes[cell.CellTypeId]; } set { cell.CellTypeId = value.ID; NotifySubscribers(); } }
    public string TribeType { get { return cell.TribeId; } set { cell.TribeId = value; NotifySubscribers(); } }
    public int TribeID { get { return cell.TribeNumber; } set { cell.TribeNumber = value; NotifySubscribers(); } }
    public Vector3 Position { get { return m_position; } }
    public string TooltipText { get { return cell.TooltipText; } set { cell.TooltipText = value; NotifySubscribers(); } }
    public bool IsTooltipLocked { get { return cell.IsTooltipLocked; } set { cell.IsTooltipLocked = value; NotifySubscribers(); } }

    /// <summary>
    /// The current task is the front of the model's list. The wrapper is cached and reused as long
    /// as it wraps that same task object; a different front task gets a new wrapper.
    /// </summary>
    public CellTaskContext CurrentCellTask {
        get {
            if (this.TasksCount == 0)
                return null;

			if (this._currentCellTask != null && this._currentCellTask.task == this.cell.Tasks[0])
				return this._currentCellTask;
			
            this._currentCellTask = new CellTaskContext(this.cell.Tasks[0], this);
            return this._currentCellTask;
        }
    }
    
    /// <summary>
    /// With no task, any non-zero productivity, negative included, is enough.
    /// </summary>
    public bool CanPlaceWorker {
        get {
            if (!this.IsVisible)
                return false;

            if (this.TasksCount > 0)
                return true;

            foreach (CellResourceContext crContext in this.CellResources.Values)
            {
                if (crContext.Productivity != 0f)
                    return true;
            }
            return false;
        }
    }
    
    /**
     * Removes one worker and works out if the worker count actually changed
     */
    public bool RemoveWorker()
    {
        bool changed = false;
        int originalWorkerCount = this.WorkersCount;

        this.WorkersCount--;

        if (originalWorkerCount > this.WorkersCount) {
            changed = true;
        }

        // When the last worker leaves a task marked CancelableWhenEmpty, the task is cancelled. At
        // zero workers the clamp keeps the count at 0, so the method returns false.
        if (WorkersCount == 0 && TasksCount > 0 && CurrentCellTask.CancelableWhenEmpty)
        {
            CancelTask();
        }

        return changed;
    }

    /**
     * Adds one worker and works out if the worker count actually changed
     */
    public bool AddWorker()
    {
        bool changed = false;
        int originalWorkerCount = this.WorkersCount;

        this.WorkersCount++;

        // The finish check below runs even when the count did not change, for example when the
        // cell is already at capacity.
        if (originalWorkerCount < this.WorkersCount) {
            changed = true;
        }

        // See if we can finish a task
        TryToFinishTask();

        return changed;
    }

	public void AddResource(string resourceId, int productivity)
	{
        CellResource cr = new CellResource(resourceId, productivity);
		cell.CellResources.Add(cr);
        CellResourceContext crContext = new CellResourceContext(cr, this);
        CellResources.Add(resourceId, crContext);
        crContext.AddDependency(this);
        NotifySubscribers();
    }

    /// <summary>
    /// Does nothing for a null or unknown ID; otherwise removes the resource from the context map
    /// and from the model, and detaches the model entry from its resource's sources.
    /// </summary>
    public void DeleteResource(string resourceId)
    {
        CellResourceContext crContext;
        if (resourceId == null || !CellResources.TryGetValue(resourceId, out crContext) || crContext == null)
            return;
        CellResources.Remove(resourceId);
        CellResource cr = cell.CellResources.Find(r => r.ResourceId.Equals(resourceId));
        cell.CellResources.Remove(cr);
        crContext.Resource.RemoveSource(cr);
        NotifySubscribers();
    }

	public void UpdateProductivity()
	{
		if (TasksCount > 0) {
			UpdateTaskProductivity();
		}

        bool productivityExists = false;

		foreach (CellResourceContext rc in this.CellResources.Values) 
		{
            if (rc.Resource.IsUnlocked && rc.Productivity > 0.0f)
                productivityExists = true;
            // Only unlocked resources on a cell without a task produce: productivity 1.5 with 3
            // workers gives 4.5. With a task, every resource's production is 0 because the workers
            // go to the task.
            rc.Source.Production = (TasksCount == 0 && rc.Resource.IsUnlocked) ? rc.Productivity * this.WorkersCount :  0f; // only for empty tasks
            rc.Resource.NotifySubscribers();
		}

        // Without a task and with no unlocked resource of positive productivity, all workers are
        // removed. Each RemoveWorker passes through the WorkersCount setter, which calls this
        // method again; the count still drops by one each time, so the loop ends at zero.
        if ((!productivityExists) && (TasksCount == 0))
        {
            while(WorkersCount > 0)
                RemoveWorker();
        }
        
	}

	// Turn the cell, making all actions described
	public void Turn() {
		// Cells without workers skip both task progress and the production update.
		if (WorkersCount == 0) return;

		if (TasksCount > 0)
			ProcessTask();

		UpdateProductivity ();
    }

    /// <summary>
    /// Endless tasks never finish or fail here. Finishing takes priority: progress at or above
    /// complexity finishes even past the deadline; otherwise a DeadlineTurn above 0 fails the task
    /// once the game turn reaches it, e.g. deadline 12 fails on turn 12.
    /// </summary>
    public void TryToFinishTask()
    {
        if (CurrentCellTask == null)
            return;
        if (CurrentCellTask.Endless)
            return;
        
        NotifySubscribers();

        if (CurrentCellTask.Progress >= CurrentCellTask.Complexity) {
			FinishTask();
		} else if(CurrentCellTask.DeadlineTurn > 0 && CurrentCellTask.DeadlineTurn <= (GameController.CurrentGameContext().Turn))
        {
            FailTask();
        }
    }

    /// <summary>
    /// When any source is locked, the not-enough-resources event runs once and the progress added
    /// is 0, because UpdateTaskProductivity returned 0 in that case.
    /// </summary>
    private void ProcessTask() {
        int contextProductivity = UpdateTaskProductivity ();

        foreach (var keypair in this.CurrentCellTask.Sources) {
            if (keypair.Value.Locked)
            {
                GameContext.Current.RunEvent(CurrentCellTask.NotEnoughResourcesEventId, this);
                break;
            }
        }

        this.CurrentCellTask.Progress += contextProductivity;
        NotifySubscribers();
    }

    /// <summary>
    /// One locked source locks all of the task's sources, and the task then gains nothing;
    /// otherwise each worker adds one point, e.g. 3 workers give 3.
    /// </summary>
    private int UpdateTaskProductivity() {
        this.CurrentCellTask.UpdateProductivity(this.WorkersCount);
        bool locked = false;
        foreach (SourceContext s in this.CurrentCellTask.Sources.Values)
        {
            if(s.Locked)
            {
                locked = true;
                break;
            }
        }
        if(locked) {
            foreach (SourceContext s in this.CurrentCellTask.Sources.Values)
            {
                s.Locked = true;
            }
        }
        return locked ? 0 : this.WorkersCount;
    }
    
    /// <summary>
    /// Queues the final event only when one is set, then removes the task; CancelTask skips the
    /// cancel event because progress has reached complexity.
    /// </summary>
    private void FinishTask()
    {
        if (CurrentCellTask.FinalEventId != null && !CurrentCellTask.FinalEventId.Equals(string.Empty))
        {
            GameEventController.Instance.AddEventToQueue(CurrentCellTask.FinalEventId, this.cell.ModelID);
        }
        CancelTask();
    }

    /// <summary>
    /// The task is unfinished here, so besides the queued fail event, CancelTask also runs the
    /// task's cancel event when one is set.
    /// </summary>
    private void FailTask()
    {
        if (CurrentCellTask.FailEventId != null && !CurrentCellTask.FailEventId.Equals(string.Empty))
        {
            GameEventController.Instance.AddEventToQueue(CurrentCellTask.FailEventId, this.cell.ModelID);
        }
        CancelTask();
    }
    

    /// <summary>
    /// Inserts at the front, so the new task becomes current and its capacity applies; workers
    /// above that capacity are removed before productivity is recomputed.
    /// </summary>
    public void AddTask(CellTask task)
    {
        cell.Tasks.Insert(0, task);
        CheckWorkersCount();
        UpdateProductivity ();
        NotifySubscribers();
    }
    
    public void AddCultDefaultTask() {
        CellTask task = new CellTask();
        task.FinalEventId = "Trade";
        this.AddTask(task);
    }

    public void CancelTask() {
        if (CurrentCellTask == null) return;
        CancelTask (_currentCellTask.task);
        this._currentCellTask = null;
    }

    /// <summary>
    /// Fires the cancel event only for a task that has not reached its complexity, detaches the
    /// task from each resource it draws on, removes it from the model and releases all workers.
    /// </summary>
    public void CancelTask(CellTask task) {
        if (task.CancelEventId != null && !task.CancelEventId.Equals(string.Empty) && task.Progress < task.Complexity) 
        {
            GameContext.Current.RunEvent(task.CancelEventId, this);
        }

        foreach (var pair in task.Sources) {
            GameContext.Current.ResourcesContext[pair.Key].RemoveSource (task);
        }
        cell.Tasks.Remove (task);

        while (WorkersCount > 0)
            RemoveWorker();

        NotifySubscribers();
    }

    public override void OnDependencyChanged()
    {
        base.OnDependencyChanged();
        NotifySubscribers();
    }

    /// <summary>
    /// Removes workers one at a time until the count fits the current Capacity.
    /// </summary>
    private void CheckWorkersCount()
    {
        while (this.WorkersCount > this.Capacity)
            RemoveWorker();        
    }
    
}
