/*
 * Saved state of one resource: its ID, amount, whether unlocked, and ModelID.
 */
using System;

public class Resource
{
	public string ID;
	public float Amount;
	public bool IsUnlocked;
	public Guid ModelID = Guid.NewGuid();
}
