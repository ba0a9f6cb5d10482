/// <summary>
/// How often the game autosaves: never, or every one, five or ten turns.
/// </summary>
public enum AutosaveFreq
{
	Never,
	EveryTurn,
	EveryFiveTurns,
	EveryTenTurns
}
