/*
 * One resource a cell yields, with its productivity and its own ModelID.
 */
using System;

public class CellResource
{
	public string ResourceId;
	public float Productivity;
	public Guid ModelID = Guid.NewGuid();

	public CellResource(string resourceId, float productivity)
	{
		ResourceId = resourceId;
		Productivity = productivity;
	}
}
