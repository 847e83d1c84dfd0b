/*
 * Binds a CheckedListBox to a model property that holds a collection of TOptions, with each
 * checked item meaning that the option is in the collection. BindTo keeps the collection instance
 * read from the model and checks every list item it contains; UpdateModel clears the collection
 * the property returns and refills it with the checked items, so the model changes in place and
 * the property setter is never called. FillWith and ShowOptionProperty supply the items and their
 * display text, and they must run before BindTo, because BindTo only checks items already in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class CheckedListBoxBinder<TModel, TOptions> : IControlBinder<TModel>
    {
        private readonly CheckedListBox checkedListBox;
        private readonly IErrorProvider errorProvider;
        private readonly PropertyNavigator propertyNavigator;
        private TModel model;
        private ICollection<TOptions> originalValue;

        public CheckedListBoxBinder(CheckedListBox checkedListBox, string propertyPath, IErrorProvider errorProvider)
        {
            this.checkedListBox = checkedListBox;
            this.errorProvider = errorProvider;
            this.propertyNavigator = PropertyNavigator.Create(typeof (TModel), propertyPath);

            // The property type is checked once, at construction, so the casts in BindTo and
            // UpdateModel can assume an ICollection<TOptions>.
            if (!typeof (ICollection<TOptions>).IsAssignableFrom(propertyNavigator.PropertyType))
            {
                throw new ArgumentException(string.Format("Property {0} must implement ICollection<{1}>", propertyPath, typeof(TOptions)));
            }
        }

        public CheckedListBox Control
        {
            get
            {
                return checkedListBox;
            }
        }

        internal PropertyNavigator PropertyNavigator
        {
            get { return propertyNavigator; }
        }

        #region IControlBinder<TModel> Members

        /// <summary>
        /// Compares the checked items with the original collection as sets in both directions,
        /// ignoring order and repeats. For example, original {A, B} with A and C checked is dirty
        /// because C is new; original {A, B} with only A checked is dirty because B is missing.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                var current = new List<TOptions>();
                GetCheckedOptions(current);

                foreach (TOptions current1 in current)
                {
                    if (!originalValue.Contains(current1))
                    {
                        return true;
                    }
                }

                foreach (var orig in originalValue)
                {
                    if (!current.Contains(orig))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        Control IControlBinder<TModel>.Control
        {
            get { return Control; }
        }

        public string PropertyPath
        {
            get { return propertyNavigator.PropertyPath; }
        }

        public void BindTo(TModel model)
        {
            this.model = model;
            originalValue = (ICollection<TOptions>) propertyNavigator.GetValue(model);
            for (var i = 0; i < checkedListBox.Items.Count; i++)
            {
                // Every list item must be castable to TOptions, or the cast throws.
                bool check = originalValue.Contains((TOptions) checkedListBox.Items[i]);
                checkedListBox.SetItemChecked(i, check);
            }
        }

        /// <summary>
        /// Does not call SetValue: the collection the property returns is emptied and refilled, so
        /// that instance changes. Always returns true.
        /// </summary>
        public bool UpdateModel()
        {
            var currentOptions = (ICollection<TOptions>) propertyNavigator.GetValue(model);
            GetCheckedOptions(currentOptions);
            return true;
        }

        public void ShowNotification(Notification notification)
        {
            errorProvider.SetError(checkedListBox, string.Empty);
            errorProvider.SetError(checkedListBox, notification.JoinMessagesForProperty(propertyNavigator.PropertyPath));
        }

        public void ReBind()
        {
            BindTo(model);
        }

        #endregion

        /// <summary>
        /// Clears the target first, so after the call it holds exactly the currently checked items.
        /// </summary>
        private void GetCheckedOptions(ICollection<TOptions> currentOptions)
        {
            currentOptions.Clear();
            foreach (var item in checkedListBox.CheckedItems)
            {
                currentOptions.Add((TOptions) item);
            }
        }

        /// <summary>
        /// Asigna la colección de Options a los ítems
        /// </summary>
        /// <param name="options"></param>
        public void FillWith(IEnumerable<TOptions> options)
        {
            checkedListBox.DataSource = options;
        }

        /// <summary>
        /// Asigna la propiedad que se mostrará en la lista desplegable.
        /// </summary>
        /// <param name="propertyShown"></param>
        public void ShowOptionProperty(string propertyShown)
        {
            checkedListBox.DisplayMember = propertyShown;
        }
    }
}
