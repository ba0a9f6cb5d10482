/*
 * The loaded map: the cells that a new game wraps in CellContexts.
 */
using System.Collections.Generic;

public class Map
{
	public List<Cell> Cells;
}
