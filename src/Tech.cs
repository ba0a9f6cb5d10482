/// <summary>
/// A technology; until Explored, BuildingTests expects levels requiring it unbuildable.
/// </summary>
public class Tech
{
	public string ID;
	public bool Explored;
}
