using System;

/// <summary>
/// One resource of a cell. Its Source, owned by the CellResource, carries the cell's production.
/// </summary>
public class CellResourceContext : Context
{
	private CellResource cellResource;
	public SourceContext Source { get; private set; }

	public CellResourceContext(CellResource cr, CellContext cell)
	{
		cellResource = cr;
		Source = new SourceContext(new Source());
		Resource.AddSource(cr, Source);
	}

	public override Guid ModelID()
	{
		return cellResource.ModelID;
	}

	public float Productivity { get { return cellResource.Productivity; } }

	public ResourceContext Resource { get { return ResourceContext.ContextForResource(cellResource.ResourceId); } }
}
