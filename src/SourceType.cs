using System.Collections.Generic;

/// <summary>
/// The registry of source types, keyed by ID. Adding an ID again replaces its row.
/// </summary>
public class SourceType
{
	public static Dictionary<string, STConfig> Types = new Dictionary<string, STConfig>();

	public static void Add(string id, string description, int orderId)
	{
		Types[id] = new STConfig { ID = id, Description = description, OrderId = orderId };
	}
}
