/// <summary>
/// Ties a turn number to the calendar year it stands for.
/// </summary>
public class CalendarTurn
{
	public int Turn;
	public int Year;
}
