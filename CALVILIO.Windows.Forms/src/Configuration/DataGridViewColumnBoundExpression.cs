/*
 * Second step in adding a grid column: it takes the column built by
 * DataGridViewConfigurationExpression and sets its DataPropertyName from a string or from a
 * lambda.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewColumnBoundExpression<T> where T : class
	{
		private readonly DataGridViewColumn column;
		private readonly DataGridViewConfigurationExpression<T> parentExpression;

		public DataGridViewColumnBoundExpression(DataGridViewColumn column, DataGridViewConfigurationExpression<T> parentExpression)
		{
			this.column = column;
			this.parentExpression = parentExpression;
		}

		public DataGridViewColumnFormatExpression<T> BoundTo(string property)
		{
			column.DataPropertyName = property;
			return new DataGridViewColumnFormatExpression<T>(column, parentExpression);
		}

        public DataGridViewColumnFormatExpression<T> BoundTo(Expression<Func<T, object>> expression)
        {
            // The lambda is turned into a path string by ToPropertyPath, so both overloads store a
            // string and hand the same column on to the format step.
            column.DataPropertyName = expression.ToPropertyPath<T>();
            return new DataGridViewColumnFormatExpression<T>(column, parentExpression);
        }
	}
}
