/*
 * Per-column options for a column that is already bound: width, fill weight, alignment, auto-size
 * and wrap go straight onto the column or its DefaultCellStyle. Formats become
 * DataGridViewFormatDelegate functions registered with the owning DataGridView<T>. Each method
 * returns this, and And, inherited from the termination base, leads back to the grid
 * configuration.
 */
using System;
using System.Windows.Forms;
using CALVILIO.Common.DBC;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewColumnFormatExpression<T> : DataGridViewTerminationExpression<T> where T : class
	{
		private readonly DataGridViewColumn column;

		public DataGridViewColumnFormatExpression(DataGridViewColumn column, DataGridViewConfigurationExpression<T> parentExpresion) : base(parentExpresion)
		{
			this.column = column;
		}

		public DataGridViewColumnFormatExpression<T> WithFormatFor<R>(Func<R, string> formatFunc)
		{
			// Each value is cast to R before formatFunc sees it, so R must match the bound value's
			// runtime type; a null value cast to a value type R also throws.
			return WithFormat( x => formatFunc((R) x) );
		}

		public DataGridViewColumnFormatExpression<T> WithFormat(string format)
		{
			DataGridViewFormatDelegate function = delegate(object x) 
			{ 
				// A null cell shows the column's NullValue as text, or an empty string when
				// NullValue is null too.
				if (x == null)
				{
					return ((column.DefaultCellStyle.NullValue ?? string.Empty)).ToString();
				}
				// Finds a public ToString(string) overload by reflection, e.g. a DateTime
				// formatted with "dd/MM/yyyy"; a string value has no such overload and fails the
				// Check.Require condition below.
				var method = x.GetType().GetMethod("ToString", new Type[] { typeof(string) });
				Check.Require(method != null, string.Format("No se puede aplicar el formato {0} al tipo {1} porque no tiene un método ToString(string)", format, x.GetType().Name)); //Comprobar que el Objeto tiene ToString con este parametro
				return (string)method.Invoke(x, new object[]{format});
			};

			return WithFormat(function);
		}

		/// <summary>
		/// The cast needs the column to belong to a DataGridView&lt;T&gt; already, which is the
		/// case for columns made by CreateColumn.
		/// </summary>
		public DataGridViewColumnFormatExpression<T> WithFormat(DataGridViewFormatDelegate formatFunction)
		{
			((DataGridView<T>) column.DataGridView).AddColumnFormat(column, formatFunction);
			return this;
		}

		public DataGridViewColumnFormatExpression<T> WithFillWeight(float fillWeight)
		{
			column.FillWeight = fillWeight;
			return this;
		}

		public DataGridViewColumnFormatExpression<T> WithAlignment(DataGridViewContentAlignment alignment)
		{
			column.DefaultCellStyle.Alignment = alignment;
			return this;
		}

		public DataGridViewColumnFormatExpression<T> WithAutoSizeMode(DataGridViewAutoSizeColumnMode mode)
		{
			column.AutoSizeMode = mode;
			return this;
		}

		public DataGridViewColumnFormatExpression<T> WithWidth(int width)
		{
			column.Width = width;
			return this;
		}

		public DataGridViewColumnFormatExpression<T> WithMinimumWidth(int minimumWidth)
		{
			column.MinimumWidth = minimumWidth;
			return this;
		}
		public DataGridViewColumnFormatExpression<T> WrapText()
		{
			column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			return this;
		}
	}
}
