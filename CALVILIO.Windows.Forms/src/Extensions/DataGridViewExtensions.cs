/*
 * Wraps an action so that, when invoked, it runs on the grid's selected item as read at that
 * moment, and does nothing when nothing is selected.
 */
using System;

namespace CALVILIO.Windows.Forms.Extensions
{
    public static class DataGridViewExtensions
    {
        public static Action WithSelectedItem<T>(this DataGridView<T> grid, Action<T> action) where T : class
        {
            return () =>
                       {
                           if ( grid.SelectedItem != null )
                           {
                               action( grid.SelectedItem );
                           }
                       };
        }

    }
}
