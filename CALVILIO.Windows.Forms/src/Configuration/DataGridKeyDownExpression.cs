/*
 * Key binding step: Do runs the action on each KeyDown of the grid whose key matches. It then
 * returns the grid configuration directly, so no And is needed.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridKeyDownExpression<T> where T : class 
	{
	    private readonly DataGrid<T> dataGrid;
	    private readonly Keys key;
		private readonly DataGridConfigurationExpression<T> parentExpression;

        public DataGridKeyDownExpression(DataGrid<T> dataGrid, Keys key, DataGridConfigurationExpression<T> parentExpression)
		{
		    this.dataGrid = dataGrid;
		    this.key = key;
		    this.parentExpression = parentExpression;
		}
		
		public DataGridConfigurationExpression<T> Do(Action action)
		{
		    dataGrid.KeyDown += (sender, args) =>
                                {
                                    // KeyData includes modifiers, so Keys.Enter does not match
                                    // Shift+Enter.
                                    if (args.KeyData == key)
                                    {
                                        action();
                                    }
                                };

		    return parentExpression;
		}
	}
}
