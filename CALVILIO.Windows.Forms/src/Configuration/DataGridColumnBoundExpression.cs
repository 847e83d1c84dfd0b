/*
 * Fluent step for one column created by AddColumn. Each method sets a property on that column
 * style and returns the same object, so calls chain, while the inherited And returns to grid-level
 * configuration.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridColumnBoundExpression<T> : DataGridTerminationExpression<T> where T : class 
	{
		private readonly DataGridColumnStyle columnStyle;
		private readonly DataGrid<T> dataGrid;
		
		public DataGridColumnBoundExpression(DataGrid<T> dataGrid, DataGridColumnStyle columnStyle,
		                                     DataGridConfigurationExpression<T> parentExpression) 
            : base(parentExpression)
		{
			this.dataGrid = dataGrid;
			this.columnStyle = columnStyle;
		}
		
		public DataGridColumnBoundExpression<T> BoundTo(string property)
		{
			columnStyle.MappingName = property;
			return this;
		}
		
		public DataGridColumnBoundExpression<T> WithNullText(string text)
		{
			columnStyle.NullText = text;
			return this;
		}
		
		public DataGridColumnBoundExpression<T> WithFormat(string format)
		{
			// Columns made by AddColumn derive from DataGridTextBoxColumn, so they take the
			// format; other column styles are left unchanged.
			var textStyle = columnStyle as DataGridTextBoxColumn;
			if (textStyle != null) 
				textStyle.Format = format;
			
			return this;
		}
		
		public DataGridColumnBoundExpression<T> ApplyColumnStyleWith(Action<T, DataGridTextBoxStyleColumn<T>> configureStyle)
		{
			// Expects the column style type that AddColumn creates; the handler receives the
			// painted row's item and this column, so it can set BackgroundColor before the cell is
			// drawn.
			var textStyle = columnStyle as DataGridTextBoxStyleColumn<T>;
			textStyle.ApplyColumnStyle += (sender, e) => configureStyle(e.SelectedValue, textStyle);
			
			return this;
		}
		
		public DataGridColumnBoundExpression<T> WithWidth(int width)
		{
			// Turning auto sizing off keeps FillWith from overwriting this width.
			dataGrid.AutoSizeColumns = false;
			columnStyle.Width = width;
			return this;
		}
	}
}
