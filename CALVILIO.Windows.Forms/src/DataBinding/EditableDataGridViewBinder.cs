/*
 * Binds a collection property of the model, reached through a property path, to an editable
 * DataGridView, and maps validation messages onto the grid. BindTo reads the collection with the
 * PropertyNavigator, turns it into a binding list with the BindingListConverter and sets that list
 * as the grid's DataSource. UpdateModel converts the grid's data source back and writes it into
 * the model that BindTo stored. ShowNotification clears old errors, then turns each notification
 * message into a small command object that marks the whole control, one row or one cell, depending
 * on how the message's property name relates to the bound path. Call BindTo before UpdateModel or
 * ReBind, because both use the stored model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using static CALVILIO.Common.Loc;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class EditableDataGridViewBinder<TModel> : IControlBinder<TModel>
    {
        private readonly DataGridView dataGridView;
        private readonly PropertyNavigator navigator;
        private readonly IErrorProvider errorProvider;
        private readonly BindingListConverter converter;
        /// <summary>
        /// Model passed to the last BindTo call; UpdateModel writes into it and ReBind reloads from
        /// it.
        /// </summary>
        private TModel originalModel;

        public EditableDataGridViewBinder(DataGridView dataGridView, string propertyPath, IErrorProvider errorProvider)
		{
            this.dataGridView = dataGridView;
            this.navigator = PropertyNavigator.Create(typeof(TModel), propertyPath);
            this.errorProvider = errorProvider;
            // The converter is built from the property's declared type, so FromBindingList can
            // turn the grid's list back into that type.
            this.converter = new BindingListConverter(navigator.PropertyType);

            // With a DataError handler attached, the grid reports bad cell values through
            // OnDataError as a row error instead of its default error dialog.
            dataGridView.DataError += OnDataError;
            dataGridView.CellEndEdit += OnCellEndEdit;
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Ending any edit in a row clears that row's error text, so a message set by
            // OnDataError goes away once the user leaves the cell.
            dataGridView.Rows[e.RowIndex].ErrorText = String.Empty;
        }

        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            var columnName = dataGridView.Columns[e.ColumnIndex].HeaderText;
            // The message names the column by its header text, which is what the user sees.
            var message = String.Format(MSG.Err_InvalidColumnValue, columnName);
            dataGridView.Rows[e.RowIndex].ErrorText = message;
        }

        #region IControlBinder<TModel> Members

		public Control Control
		{
			get { return dataGridView; }
		}

		public string PropertyPath
		{
			get { return navigator.PropertyPath; }
		}

		public bool IsDirty
		{
			get 
			{
                // The grid is always reported as changed, so callers that check IsDirty will
                // always call UpdateModel for it.
                return true;
			}
		}

        public void BindTo(TModel model)
		{
            ClearErrors();
            this.originalModel = model;
            // Replacing DataSource drops whatever rows the grid showed before.
            this.dataGridView.DataSource = converter.ToBindingList(navigator.GetValue(model));
        }

		public bool UpdateModel()
		{
            navigator.SetValue(originalModel, converter.FromBindingList(dataGridView.DataSource));
			return true;
		}

		public void ShowNotification(Notification notification)
		{
            // Old errors are cleared first, so marks from an earlier validation pass do not stay
            // next to the new ones.
            ClearErrors();

            notification
                .GetAllMessages()
                .Select(x => DataGridViewNotification<TModel>.Create(this, x))
                .Each(y => y.Apply());
		}

        private void ClearErrors()
        {
            // Clears the control-level error first, then the error text of every row and every
            // cell.
            errorProvider.SetError(dataGridView, "");

            for (var i = 0; i < dataGridView.Rows.Count; i++)
            {
                dataGridView.Rows[i].ErrorText = "";

                for (var j = 0; j < dataGridView.Columns.Count; j++)
                {
                    dataGridView[j, i].ErrorText = "";
                }
            }
        }

		public void ReBind()
		{
            this.BindTo(this.originalModel);
		}

		#endregion

        /// <summary>
        /// Command objects, one per notification message, each knowing where on the grid its
        /// message belongs; Apply does the marking.
        /// </summary>
        private abstract class DataGridViewNotification<M>
        {
            public abstract void Apply();

            /// <summary>
            /// Example with bound path "Lines" (PropertyDepth 0): the message "Lines" gives a
            /// global notification; "Lines[2]" splits to ["Lines[2]"], its last index 0 equals the
            /// depth, so row 2 is marked; "Lines[2].Price" splits to ["Lines[2]","Price"], so the
            /// cell in row 2 of the column whose DataPropertyName is "Price" is marked. Any other
            /// message gives the null notification and is ignored.
            /// </summary>
            public static DataGridViewNotification<M> Create(EditableDataGridViewBinder<M> binder, NotificationMessage message)
            {
                PropertyNavigator navigator = binder.navigator;

                if (IsGlobalNotification(message, navigator))
                {
                    return new GlobalDataGridViewNotification<M>(binder, message.MessageText);
                }

                if (IsIndexedNotification(message, navigator))
                {
                    // The segment at PropertyDepth is the indexed one, such as "Lines[2]", and its
                    // index is the row number.
                    var messagePath = message.PropertyName.Split('.');
                    var rowIndex = PseudoPropertyInfo
                        .Create(typeof(M), messagePath[navigator.PropertyDepth])
                        .IndexValue;

                    if (IsRowNotification(navigator, messagePath))
                    {
                        return new RowDataGridViewNotification<M>(binder, rowIndex, message.MessageText);
                    }

                    // The segments after the indexed one are joined back with dots to match a
                    // column's DataPropertyName.
                    var valuePath = String.Join(".", messagePath.Skip(navigator.PropertyDepth + 1).ToArray());
                    var columnIndex = GetColumnIndex(binder.dataGridView, valuePath);
                    return new CellDataGridViewNotification<M>(binder, rowIndex, columnIndex, message.MessageText);
                }

                return new NullDataGridViewNotification<M>();
            }

            private static bool IsIndexedNotification(NotificationMessage message, PropertyNavigator navigator)
            {
                // Appending "[" keeps paths such as "LinesOld[0]" from matching a bound path of
                // "Lines".
                return message.PropertyName.StartsWith(navigator.PropertyPath + "[");
            }

            private static bool IsGlobalNotification(NotificationMessage message, PropertyNavigator navigator)
            {
                return message.PropertyName == navigator.PropertyPath;
            }

            private static bool IsRowNotification(PropertyNavigator navigator, ICollection<string> messagePath)
            {
                // A row notification ends at the indexed segment; anything after it names a cell.
                return messagePath.Count - 1 == navigator.PropertyDepth;
            }

            private static int GetColumnIndex(DataGridView dataGridView, string columnPath)
            {
                for (var i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (dataGridView.Columns[i].DataPropertyName == columnPath)
                    {
                        return i;
                    }
                }

                // -1 means no column is bound to that path; CellDataGridViewNotification then does
                // nothing.
                return -1;
            }

            /// <summary>
            /// Used for messages about other properties, so Apply has nothing to do.
            /// </summary>
            private class NullDataGridViewNotification<T> : DataGridViewNotification<T>
            {
                public override void Apply()
                {
                }
            }

            private class CellDataGridViewNotification<T> : DataGridViewNotification<T>
            {
                private readonly EditableDataGridViewBinder<T> binder;
                private readonly int rowIndex;
                private readonly int columnIndex;
                private readonly String errorMessage;

                public CellDataGridViewNotification(EditableDataGridViewBinder<T> binder, int rowIndex, int columnIndex, string errorMessage)
                {
                    this.binder = binder;
                    this.rowIndex = rowIndex;
                    this.columnIndex = columnIndex;
                    this.errorMessage = errorMessage;
                }

                public override void Apply()
                {
                    // Skips messages whose path matched no column.
                    if (columnIndex != -1)
                    {
                        binder.dataGridView[columnIndex, rowIndex].ErrorText = errorMessage;
                    }
                }
            }

            private class GlobalDataGridViewNotification<T> : DataGridViewNotification<T>
            {
                private readonly EditableDataGridViewBinder<T> binder;
                private readonly String errorMessage;

                public GlobalDataGridViewNotification(EditableDataGridViewBinder<T> binder, string errorMessage)
                {
                    this.binder = binder;
                    this.errorMessage = errorMessage;
                }

                public override void Apply()
                {
                    // Puts the message on the error provider next to the whole grid.
                    binder.errorProvider.SetError(binder.dataGridView, errorMessage);
                }
            }

            private class RowDataGridViewNotification<T> : DataGridViewNotification<T>
            {
                private readonly EditableDataGridViewBinder<T> binder;
                private readonly int rowIndex;
                private readonly String errorMessage;

                public RowDataGridViewNotification(EditableDataGridViewBinder<T> binder, int rowIndex, string errorMessage)
                {
                    this.binder = binder;
                    this.rowIndex = rowIndex;
                    this.errorMessage = errorMessage;
                }

                public override void Apply()
                {
                    binder.dataGridView.Rows[rowIndex].ErrorText = errorMessage;
                }
            }
        }

    }
}
