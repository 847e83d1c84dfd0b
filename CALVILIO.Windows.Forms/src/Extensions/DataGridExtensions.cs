/*
 * Wraps an item action into a parameterless Action that reads SelectedItem when invoked and skips
 * null.
 */
using System;

namespace CALVILIO.Windows.Forms.Extensions
{
	public static class DataGridExtensions
	{
		public static Action WithSelectedItem<T>(this DataGrid<T> grid, Action<T> action) where T : class
		{
			return () =>
			{
			    if (grid.SelectedItem != null) 
				    action(grid.SelectedItem);
			};
		}
	}
}
