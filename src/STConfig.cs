/// <summary>
/// One row of the SourceType registry: ID, description and sort order.
/// </summary>
public class STConfig
{
	public string ID;
	public string Description;
	public int OrderId;
}
