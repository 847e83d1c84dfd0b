/*
 * Binds one model property to a combo box or list box whose entries are ListControlItem wrappers.
 * FillWith builds the entries, led by a null entry when AllowNullValue is set; BindTo reads the
 * property and selects the matching entry; UpdateModel writes the selected entry's Value back. Set
 * AllowNullValue before FillWith and call FillWith before BindTo, because the null entry is only
 * added while filling and selection searches the items present at bind time. ShowOptionProperty
 * and FormatValueWith change both the present items and those created by later FillWith calls.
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
    public class ListControlBinder<TModel> : IControlBinder<TModel>
    {
        private readonly ListControlAdapter control;
        private readonly IErrorProvider errorProvider;
        private readonly Type modelType;
        private readonly PropertyNavigator propertyNavigator;
        /// <summary>
        /// When true, index 0 holds the null entry and a null property value selects it.
        /// </summary>
        private bool allowNullValue;
        private TModel model;
        private string nullValueText;
        private Type optionsType;
        private object originalValue;
        private string propertyShown;
        private FormatFunction formatFunction;

        public ListControl Control
        {
            get { return control.Control; }
        }

        public PropertyNavigator PropertyNavigator
        {
            get { return propertyNavigator; }
        }

        internal object Model
        {
            get { return model; }
        }

        internal IErrorProvider ErrorProvider
        {
            get { return errorProvider; }
        }

        public List<object> Items
        {
            // Returns a copy, so changes to it do not reach the control.
            get { return new List<object>(control.Items); }
        }

        public Type ModelType
        {
            get { return modelType; }
        }

        public Type OptionType
        {
            get { return optionsType; }
        }

        public ListControlBinder(ListControl control, string propertyBound, IErrorProvider errorProvider)
        {
            this.control = new ListControlAdapter(control);
            modelType = typeof(TModel);
            propertyNavigator = PropertyNavigator.Create(typeof(TModel), propertyBound);
            allowNullValue = false;
            nullValueText = string.Empty;
            this.errorProvider = errorProvider;
        }

        public bool AllowNullValue
        {
            get { return allowNullValue; }
            set { allowNullValue = value; }
        }

        public String NullValueText
        {
            get { return nullValueText; }
            set
            {
                nullValueText = value;

                var items = control.Items as List<object>;

                // Only an existing null entry at index 0 is renamed; with no items yet, the new
                // text is used by the next FillWith.
                if (items != null && items.Count > 0 && ((ListControlItem)items[0]).IsNullListControlItem)
                {
                    ((ListControlItem)items[0]).NullValueText = nullValueText;
                }
            }
        }

        public bool IsDirty
        {
            // Compares the value read at bind time with the selected entry's Value; the null
            // entry's Value is null.
            get { return !Equals(originalValue, ((ListControlItem)control.SelectedItem).Value); }
        }

        public void BindTo(TModel model)
        {
            errorProvider.SetError(control.Control, string.Empty);

            this.model = model;
            this.originalValue = propertyNavigator.GetValue(model);

            // A null value cannot be shown unless a null entry is allowed.
            if (originalValue == null && !allowNullValue)
            {
                throw new ArgumentException("El ListControl no está configurado para enlazarse con valores nulos y el valor de la propiedad en el modelo es null");
            }

            SetSelectedIndex();
        }

        Control IControlBinder<TModel>.Control
        {
            get { return Control; }
        }

        public string PropertyPath
        {
            get { return propertyNavigator.PropertyPath; }
        }

        public bool UpdateModel()
        {
            // A read-only property is left untouched and counts as success.
            if (!propertyNavigator.CanWrite) return true;

            try
            {
                propertyNavigator.SetValue(model, ((ListControlItem)control.SelectedItem).Value);
            }
            catch (Exception)
            {
                // Any exception from the setter becomes an error mark on the control and a false
                // result.
                errorProvider.SetError(control.Control, MSG.Err_InvalidValue);
                return false;
            }

            return true;
        }

        public void ShowNotification(Notification notification)
        {
            errorProvider.SetError(control.Control, string.Empty);
            // Shows all messages for this binder's property path joined together; the first call
            // clears the old mark.
            errorProvider.SetError(control.Control, notification.JoinMessagesForProperty(propertyNavigator.PropertyPath));
        }
        
        public void ReBind()
        {
            BindTo(model);
        }

        private void SetSelectedIndex()
        {
            int index = GetIndexToSelect();

            // -1 means the bound value is not among the items.
            if (index == -1)
            {
                if (allowNullValue)
                {
                    // Falls back to the null entry at index 0.
                    control.SelectedIndex = 0;
                    return;
                }

                throw new ArgumentException("El control {0} enlazado a la propiedad {1} no permite valores nulos y no contiene el valor '{2}' entre sus elementos, que actualmente son:\r\n{3}".FormatWith(Control.Name, PropertyNavigator.PropertyPath, originalValue, String.Join("\r\n", control.Items.Cast<ListControlItem>().Select(x => x.Value.ToString()).ToArray())));
            }

            control.SelectedIndex = index;
        }

        private int GetIndexToSelect()
        {
            // A null value picks the null entry, which FillWith puts first.
            if (originalValue == null && allowNullValue)
            {
                return 0;
            }

            var items = new List<object>(control.Items);

            // Matches on Equals against each entry's Value; the null entry's null Value never
            // matches a non-null value. Example: options Red and Green with nulls allowed give
            // [null entry, Red, Green], so a value of Green selects index 2.
            return items.FindIndex(item => originalValue.Equals(((ListControlItem) item).Value));
        }

        public void FillWith<U>(IEnumerable<U> options)
        {
            optionsType = typeof (U);
            var items = new List<object>();

            if (allowNullValue)
            {
                // Added first so the null entry is always at index 0.
                items.Add(new ListControlItem(nullValueText));
            }

            foreach (var o in options)
            {
                var item = new ListControlItem(o);

                if (propertyShown != null)
                {
                    item.PropertyToShow = propertyShown;
                }

                if (formatFunction != null)
                {
                    item.FormatFunction = formatFunction;
                }

                items.Add(item);
            }

            // The list shows each entry's ValueToShow rather than its ToString.
            control.DisplayMember = "ValueToShow";
            control.Items = items;
        }

        public void ShowOptionProperty(string propertyShown)
        {
            this.propertyShown = propertyShown;

            // Applies the new property name to every entry already in the list.
            foreach (var item in (List<object>)control.Items)
            {
                ((ListControlItem) item).PropertyToShow = propertyShown;
            }
        }

        public void FormatValueWith(FormatFunction function)
        {
            formatFunction = function;

            // Applies the new format function to every entry already in the list.
            foreach (var item in (List<object>)control.Items)
            {
                ((ListControlItem)item).FormatFunction = formatFunction;
            }
        }
    }
}
