/// <summary>
/// One author entry from the configuration, with the name to show.
/// </summary>
public class AuthorsElement
{
	public string Name;
}
