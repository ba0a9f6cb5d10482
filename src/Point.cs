/*
 * A border point of a cell, convertible to a Unity Vector2.
 */
using UnityEngine;

public class Point
{
	public float X;
	public float Y;

	public Vector2 Vector2()
	{
		return new Vector2(X, Y);
	}
}
