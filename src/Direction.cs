/// <summary>
/// A map direction from the configuration, identified by its ID.
/// </summary>
public class Direction
{
	public string ID;
}
