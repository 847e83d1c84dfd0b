/*
 * Treats several RadioButtonBinders for the same property as one binder. Register creates a child
 * binder for a button using the group's property and error provider; the caller then sets each
 * returned binder's BoundValue. BindTo stores the model and its current value and binds every
 * child; UpdateModel and ShowNotification pass through to every child; IsDirty compares the stored
 * value with the BoundValue of the first checked button.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class RadioButtonGroupBinder<TModel> : IControlBinder<TModel>
    {
        private readonly IErrorProvider errorProvider;
        private readonly string propertyName;
        private readonly PropertyNavigator propertyNavigator;
        private readonly List<RadioButtonBinder<TModel>> radioButtonBinders;
        private TModel model;
        private object originalValue;

        public RadioButtonGroupBinder(string propertyName, IErrorProvider errorProvider)
        {
            this.propertyName = propertyName;
            this.errorProvider = errorProvider;
            this.radioButtonBinders = new List<RadioButtonBinder<TModel>>();
            this.propertyNavigator = PropertyNavigator.Create(typeof(TModel), propertyName);
        }

        public List<RadioButtonBinder<TModel>> RadioButtonBinders
        {
            get { return radioButtonBinders; }
        }

        #region IControlBinder<TModel> Members

        public void BindTo(TModel model)
        {
            this.model = model;
            originalValue = propertyNavigator.GetValue(model);
            radioButtonBinders.ForEach(binder => binder.BindTo(this.model));
        }

        public bool UpdateModel()
        {
            var ok = true;
            // The child call comes before && so every child runs even after one has failed; the
            // result is false if any child returned false.
            radioButtonBinders.ForEach(binder => ok = binder.UpdateModel() && ok);
            return ok;
        }

        public void ShowNotification(Notification notification)
        {
            radioButtonBinders.ForEach(binder => binder.ShowNotification(notification));
        }

        public bool IsDirty
        {
            // With no button checked, the checked value is null, so a null original value counts
            // as unchanged.
            get { return !Equals(originalValue, GetCheckedValue()); }
        }

        public Control Control
        {
            // First throws InvalidOperationException when no button has been registered.
            get { return radioButtonBinders.First().Control; }
        }

        public string PropertyPath
        {
            get { return propertyNavigator.PropertyPath; }
        }

        public void ReBind()
        {
            BindTo(model);
        }

        #endregion

        public RadioButtonBinder<TModel> Register(RadioButton radioButton)
        {
            var binder = new RadioButtonBinder<TModel>(radioButton, propertyName, errorProvider);
            radioButtonBinders.Add(binder);
            return binder;
        }

        private object GetCheckedValue()
        {
            foreach (var binder in radioButtonBinders)
            {
                if (binder.Control.Checked)
                {
                    return binder.BoundValue;
                }
            }
            // Null means no registered button is checked.
            return null;
        }
    }
}
