/// <summary>
/// A start bonus from the configuration, identified by its ID.
/// </summary>
public class StartBonus
{
	public string ID;
}
