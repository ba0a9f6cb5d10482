/// <summary>
/// A cult resource from the configuration, identified by its ID.
/// </summary>
public class CultResource
{
	public string ID;
}
