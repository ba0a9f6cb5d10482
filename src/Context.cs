using System;
using System.Collections.Generic;

/// <summary>
/// Base of every context. A context added with AddDependecy is told through OnDependencyChanded
/// each time this one calls NotifySubscribers.
/// </summary>
public abstract class Context
{
	private List<Context> dependencies = new List<Context>();

	public void AddDependecy(Context c)
	{
		dependencies.Add(c);
	}

	public void NotifySubscribers()
	{
		foreach (Context c in dependencies)
			c.OnDependencyChanded();
	}

	public virtual void OnDependencyChanded()
	{
	}

	public abstract Guid ModelID();
}
