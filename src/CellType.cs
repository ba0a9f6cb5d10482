/// <summary>
/// A type of cell, keyed by ID in GameContext.CellTypes.
/// </summary>
public class CellType
{
	public string ID;
}
