/// <summary>
/// A cult from the configuration, identified by its ID.
/// </summary>
public class Cult
{
	public string ID;
}
