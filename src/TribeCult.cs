/// <summary>
/// A tribe's cult from the configuration, identified by its ID.
/// </summary>
public class TribeCult
{
	public string ID;
}
