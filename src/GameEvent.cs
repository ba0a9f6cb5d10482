using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A game event and the functions it holds, by name.
/// </summary>
public class GameEvent
{
	public Dictionary<string, Func<object[], object>> Functions = new Dictionary<string, Func<object[], object>>();

	/// <summary>
	/// A missing function, or one that throws, is logged and gives null.
	/// </summary>
	public object SafeCallWithObject(string name, params object[] args)
	{
		try
		{
			return Functions[name](args);
		}
		catch (Exception e)
		{
			Debug.LogError("Event function " + name + " failed: " + e.Message);
			return null;
		}
	}
}
