/*
 * One source's production and consumption per turn; ResourceContext.Turn sets Locked.
 */
using System;

public class Source
{
	public Guid ModelID = Guid.NewGuid();
	public float Production;
	public float Consumption;
	public bool Locked;
}
