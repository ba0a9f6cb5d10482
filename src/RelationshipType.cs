/// <summary>
/// The relationship a cell's cult has: neutral, friendly or hostile.
/// </summary>
public enum RelationshipType
{
	Neutral,
	Friendly,
	Hostile
}
