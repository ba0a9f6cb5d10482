using System;
using System.Collections.Generic;

/// <summary>
/// Base of every context. A context added with AddDependency is told through OnDependencyChanged
/// each time this one calls NotifySubscribers.
/// </summary>
public abstract class Context
{
	private List<Context> dependencies = new List<Context>();

	public void AddDependency(Context c)
	{
		dependencies.Add(c);
	}

	public void NotifySubscribers()
	{
		foreach (Context c in dependencies)
			c.OnDependencyChanged();
	}

	public virtual void OnDependencyChanged()
	{
	}

	public abstract Guid ModelID();
}
