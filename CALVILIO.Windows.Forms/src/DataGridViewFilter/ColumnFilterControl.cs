/*
 * Builds one filter row for a DataGridView<T> from three combo boxes: a column, a condition suited
 * to that column's value type, and a value that is typed in or picked from the column's existing
 * values. AttachTo must run first, because it fills the column list and then, through
 * OnColumnChanged, fills the condition and value lists. IsValidFilter reports any problem with the
 * row, and GetSpecification and GetFilterDescription turn the row into a predicate or into
 * readable text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static CALVILIO.Common.Loc;
using CALVILIO.Common.Specification;
using CALVILIO.Windows.Forms.Extensions;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
	public class ColumnFilterControl<T> : UserControl where T : class
	{
		// Informs to remove this filter
		public event Action<ColumnFilterControl<T>> RemoveFilter;

		/// <summary>
		/// Every validation message is put on cmbValue, whichever combo box caused it.
		/// </summary>
		private readonly IErrorProvider errorProvider = new DefaultErrorProvider();

		private DataGridView<T> dataGridView;

		private IContainer components;
		private ComboBox cmbColumn;
		private ComboBox cmbCondition;
		private ComboBox cmbValue;
		private LinkLabel lnkRemove;

		public ColumnFilterControl()
		{
			InitializeComponent();

			// This runs after InitializeComponent, so the localized text replaces the fixed link
			// text set there.
			lnkRemove.Text = MSG.UI_RemoveFilter;
		}

		/// <summary>
		/// Reading this property changes the UI: it clears the error on cmbValue and then sets a
		/// message at the first failure. A condition that needs no value passes without parsing.
		/// Otherwise the text must parse to the column's value type through FilterValueParser, and
		/// any exception from that is reported as an invalid value.
		/// </summary>
		public bool IsValidFilter
		{
			get
			{
				errorProvider.SetError( cmbValue, string.Empty );

				var column = cmbColumn.SelectedValue as ColumnWithHeaderText;
				if ( column == null )
				{
					errorProvider.SetError( cmbValue, MSG.Err_MustSelectTheFilterColumn );
					return false;
				}

				if ( cmbCondition.SelectedValue == null )
				{
					errorProvider.SetError( cmbValue, MSG.Err_MustSelectTheFilterCondition );
					return false;
				}

				try
				{
					var currentCondition = cmbCondition.SelectedValue as FilterCondition;
					if ( !currentCondition.RequiresConditionValue )
					{
						return true;
					}

					FilterValueParser.Parse( cmbValue.Text, column.Column.ValueType );
				}
				catch
				{
					errorProvider.SetError( cmbValue, MSG.Err_InvalidValue );
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// UpdateColumns reads dataGridView, so this must be called before the lists are used.
		/// </summary>
		public void AttachTo(DataGridView<T> dataGridView)
		{
			this.dataGridView = dataGridView;
			UpdateColumns();
		}

		/// <summary>
		/// With header H, a condition described as D and value text V, this gives "H D V". For a
		/// condition without a value it gives "H D".
		/// </summary>
		public string GetFilterDescription()
		{
			if ( cmbCondition.SelectedValue == null )
			{
				return string.Empty;
			}

			var column = (ColumnWithHeaderText) cmbColumn.SelectedValue;
			var condition = (FilterCondition) cmbCondition.SelectedValue;

			return condition.RequiresConditionValue ? string.Format( "{0} {1} {2}", column.HeaderText, condition.Description, cmbValue.Text ) : string.Format( "{0} {1}", column.HeaderText, condition.Description );
		}

		/// <summary>
		/// A condition that needs no value gets an empty string as its value. Otherwise the text is
		/// parsed again, and that throws on bad text, so IsValidFilter should pass first.
		/// </summary>
		public ISpecification<T> GetSpecification()
		{
			if ( cmbColumn.SelectedValue == null )
			{
				return new NullSpecification<T>();
			}

			var column = (ColumnWithHeaderText) cmbColumn.SelectedValue;
			var condition = (FilterCondition) cmbCondition.SelectedValue;
			if ( !condition.RequiresConditionValue )
			{
				return new PropertySpecification<T>( column.Column.DataPropertyName, condition, "" );
			}

			var value = FilterValueParser.Parse( cmbValue.Text, column.Column.ValueType );
			return new PropertySpecification<T>( column.Column.DataPropertyName, condition, value );
		}

		private void UpdateColumns()
		{
			// The handler is detached while the list is rebound, so binding does not fire it
			// halfway through, and so a second AttachTo cannot subscribe it twice. It is then
			// called once by hand so the other two lists match the first column.
			cmbColumn.SelectedIndexChanged -= OnColumnChanged;
			cmbColumn.DataSource = dataGridView.Columns.Cast<DataGridViewColumn>().Select( x => new ColumnWithHeaderText( x ) ).ToArray();
			cmbColumn.DisplayMember = "HeaderText";
			cmbColumn.SelectedIndexChanged += OnColumnChanged;
			OnColumnChanged( cmbColumn, EventArgs.Empty );
		}

		private void OnColumnChanged(object sender, EventArgs e)
		{
			var columnWithHeaderText = cmbColumn.SelectedValue as ColumnWithHeaderText;
			if ( columnWithHeaderText == null )
			{
				return;
			}

			var metadata = new FilterColumnMetadata( columnWithHeaderText.Column );
			// This uses the same detach, rebind, reattach and call-once steps for the condition
			// list, so the value box's visibility matches the first condition.
			cmbCondition.SelectedValueChanged -= OnFilterConditionChanged;
			cmbCondition.DataSource = metadata.AvailableConditions;
			cmbCondition.DisplayMember = "Description";
			cmbCondition.SelectedValueChanged += OnFilterConditionChanged;
			OnFilterConditionChanged( sender, e );

			cmbValue.Items.Clear();
			cmbValue.Items.AddRange( metadata.ExistingValues );

			// The text is cleared so a value typed for the previous column is not kept for this
			// one.
			cmbValue.Text = string.Empty;
			cmbValue.FormatString = columnWithHeaderText.Column.DefaultCellStyle.Format;
		}

		private void OnFilterConditionChanged(object sender, EventArgs e)
		{
			var condition = cmbCondition.SelectedValue as FilterCondition;
			// This hides the value box for conditions that need no value, such as the
			// null-or-empty checks.
			cmbValue.Visible = condition.RequiresConditionValue;
		}

		private void OnRemoveFilter(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if ( RemoveFilter != null )
			{
				RemoveFilter( this );
			}
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			cmbColumn = new ComboBox();
			cmbCondition = new ComboBox();
			cmbValue = new ComboBox();
			lnkRemove = new LinkLabel();
			SuspendLayout();
			// 
			// cmbColumn
			// 
			cmbColumn.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbColumn.FormattingEnabled = true;
			cmbColumn.Location = new Point( 0, 0 );
			cmbColumn.Name = "cmbColumn";
			cmbColumn.Size = new Size( 120, 21 );
			cmbColumn.TabIndex = 0;
			// 
			// cmbCondition
			// 
			cmbCondition.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbCondition.FormattingEnabled = true;
			cmbCondition.Items.AddRange( new object[] { "es igual a", "es distinto de", "es mayor que", "es menor que", "contiene" } );
			cmbCondition.Location = new Point( 124, 0 );
			cmbCondition.Name = "cmbCondition";
			cmbCondition.Size = new Size( 148, 21 );
			cmbCondition.TabIndex = 1;
			// 
			// cmbValue
			// 
			cmbValue.FormattingEnabled = true;
			cmbValue.Location = new Point( 276, 0 );
			cmbValue.Name = "cmbValue";
			cmbValue.Size = new Size( 120, 21 );
			cmbValue.TabIndex = 2;
			// 
			// lnkRemove
			// 
			lnkRemove.ActiveLinkColor = Color.Blue;
			lnkRemove.AutoSize = true;
			lnkRemove.Location = new Point( 412, 4 );
			lnkRemove.Name = "lnkRemove";
			lnkRemove.Size = new Size( 43, 13 );
			lnkRemove.TabIndex = 3;
			lnkRemove.TabStop = true;
			lnkRemove.Text = "Eliminar";
			lnkRemove.VisitedLinkColor = Color.Blue;
			lnkRemove.LinkClicked += OnRemoveFilter;
			// 
			// ColumnFilterControl
			// 
			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add( lnkRemove );
			Controls.Add( cmbValue );
			Controls.Add( cmbCondition );
			Controls.Add( cmbColumn );
			Name = "ColumnFilterControl";
			Size = new Size( 458, 21 );
			ResumeLayout( false );
			PerformLayout();
		}

		/// <summary>
		/// Wraps a grid column so the combo box can show it through DisplayMember "HeaderText"
		/// while SelectedValue still returns the column.
		/// </summary>
		private class ColumnWithHeaderText
		{
			private readonly DataGridViewColumn column;

			public ColumnWithHeaderText(DataGridViewColumn column)
			{
				this.column = column;
			}

			public string HeaderText
			{
				get
				{
					// The header text is computed on each read, using the provider the grid gives
					// for this column; the cast assumes the column belongs to a DataGridView<T>.
					return ( (DataGridView<T>) column.DataGridView ).GetColumnHeaderTextProvider( column )( column );
				}
			}

			public DataGridViewColumn Column
			{
				get
				{
					return column;
				}
			}
		}
	}
}
