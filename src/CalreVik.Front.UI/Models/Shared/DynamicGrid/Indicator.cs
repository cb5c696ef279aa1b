/*
 * Plain data shapes for a dynamic grid indicator. A Grid holds column names, values and rows, and
 * each GridRow holds decimal values plus child rows, which forms a tree.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.DynamicGrid
{
	public class FieldAndValue
	{
		public string FiledName { get; set; }
		public string FieldValue { get; set; }
		public string FieldId { get; set; }
	}
	public class Grid
	{
		public List<string> Columns { get; set; }
		public List<string> Values { get; set; }
		/// <summary>
		/// None of these lists is initialized, so any collection that is not set stays null.
		/// </summary>
		public List<GridRow> Rows { get; set; }
	}

	public class GridRow
	{
		public string Label { get; set; }
		public List<decimal> Values { get; set; }
		public List<GridRow> ChildRows { get; set; }
	}

	public class Indicator
	{
		public List<string> Columns { get; set; }
		public Grid Grid { get; set; }
	}
}
