using System;

/// <summary>
/// One producer or consumer of a resource, added to its ResourceContext by its owner.
/// </summary>
public class SourceContext : Context
{
	private Source source;

	public SourceContext(Source s)
	{
		source = s;
	}

	public override Guid ModelID()
	{
		return source.ModelID;
	}

	public float Production { get { return source.Production; } set { source.Production = value; NotifySubscribers(); } }
	public float Consumption { get { return source.Consumption; } set { source.Consumption = value; NotifySubscribers(); } }
	public bool Locked { get { return source.Locked; } set { source.Locked = value; NotifySubscribers(); } }
}
