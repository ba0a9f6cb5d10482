using System;
using System.Collections.Generic;

/// <summary>
/// Wraps one Resource and the sources that produce or consume it, one source per owner.
/// </summary>
public class ResourceContext : Context
{
	private Resource resource;
	private Dictionary<object, SourceContext> sources = new Dictionary<object, SourceContext>();

	public ResourceContext(Resource r)
	{
		resource = r;
	}

	public static ResourceContext ContextForResource(string id)
	{
		return GameContext.Current.ResourcesContext[id];
	}

	public override Guid ModelID()
	{
		return resource.ModelID;
	}

	public bool IsUnlocked { get { return resource.IsUnlocked; } set { resource.IsUnlocked = value; NotifySubscribers(); } }
	public float Amount { get { return resource.Amount; } set { resource.Amount = value; NotifySubscribers(); } }

	/// <summary>
	/// A second source from the same owner replaces the first.
	/// </summary>
	public void AddSource(object owner, SourceContext source)
	{
		sources[owner] = source;
	}

	public void RemoveSource(object owner)
	{
		sources.Remove(owner);
	}

	/// <summary>
	/// Every source's production is added first. Then each source takes its consumption where the
	/// amount covers it; otherwise it takes nothing and is locked until a turn that covers it.
	/// </summary>
	public void Turn()
	{
		foreach (SourceContext s in sources.Values)
			Amount += s.Production;
		foreach (SourceContext s in sources.Values)
		{
			s.Locked = s.Consumption > Amount;
			if (!s.Locked)
				Amount -= s.Consumption;
		}
	}
}
