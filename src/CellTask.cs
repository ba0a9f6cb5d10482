using System;
using System.Collections.Generic;

public class CellTask
{
	public Guid ModelID = Guid.NewGuid();
	public int Progress;
	public int Complexity;
	public int Capacity;
	public int DeadlineTurn;
	public bool Endless;
	public bool CancelableWhenEmpty;
	public string FinalEventId;
	public string FailEventId;
	public string CancelEventId;
	public string NotEnoughResourcesEventId;
	// Resource ID to the amount that one worker consumes in a turn.
	public Dictionary<string, float> Sources = new Dictionary<string, float>();
}
