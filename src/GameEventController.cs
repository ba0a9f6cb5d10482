using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the raised events in order, each an event ID and the model it concerns, for the screens
/// to show.
/// </summary>
public class GameEventController
{
	public static GameEventController Instance = new GameEventController();

	public Queue<Tuple<string, Guid>> EventsQueue = new Queue<Tuple<string, Guid>>();

	public void AddEventToQueue(string eventId, Guid modelId)
	{
		EventsQueue.Enqueue(new Tuple<string, Guid>(eventId, modelId));
	}
}
