/*
 * Matches an item when any grid column, formatted the way the grid formats it, contains
 * SearchText, ignoring case under the current culture; an empty SearchText matches every item. The
 * formatters are built once, from the columns present at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Specification;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
	public class FreeTextSearchSpecification<T> : ISpecification<T> where T : class
	{
		private readonly IList<Func<object, string>> formatDelegates;

		public FreeTextSearchSpecification(DataGridView<T> grid)
		{
			formatDelegates = new List<Func<object, string>>();
			Initialize( grid );
		}

		private void Initialize(DataGridView<T> grid)
		{
			foreach ( DataGridViewColumn column in grid.Columns )
			{
				// Each formatter reads DataPropertyName from T and applies the column's format, so
				// "ana" matches a cell formatted as "Mariana".
				var accessor = PropertyNavigator.Create( typeof( T ), column.DataPropertyName );
				var format = grid.GetColumnFormat( column );
				Func<object, string> del = x =>
				                           format( accessor.GetValue( x ) );
				formatDelegates.Add( del );
			}
		}

		public string SearchText { get; set; }

		public bool IsSatisfiedBy(T t)
		{
			return string.IsNullOrEmpty( SearchText ) || formatDelegates.Any( format => format( t ).IndexOf( SearchText, StringComparison.CurrentCultureIgnoreCase ) >= 0 );
		}
	}
}
