using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    /// <summary>
    /// Base for binders that tie one control to one model property. It keeps the value read at bind
    /// time so it can tell whether the control has changed.
    /// </summary>
    public abstract class BasicControlBinder<TControl, TModel> : IControlBinder<TModel> where TControl : Control
    {
        private readonly TControl control;
        private readonly IErrorProvider errorProvider;
        private readonly PropertyNavigator propertyNavigator;

        private TModel model;
        private object originalValue;

        protected BasicControlBinder(TControl control, string propertyName, IErrorProvider errorProvider)
        {
            this.control = control;
            this.errorProvider = errorProvider;
            this.propertyNavigator = PropertyNavigator.Create(typeof (TModel), propertyName);
        }

        #region IControlBinder<TModel> Members

        public virtual bool IsDirty
        {
            // Compares with object.Equals, so the control value must be of the same type as the
            // property value. The default value is the control's text.
            get { return !Equals(originalValue, GetControlValue()); }
        }

        Control IControlBinder<TModel>.Control
        {
            get { return control; }
        }

        public TControl Control
        {
            get { return control; }
        }

        protected object OriginalValue
        {
            get { return originalValue; }
        }

        public PropertyNavigator PropertyNavigator
        {
            get { return propertyNavigator; }
        }

        /// <summary>
        /// Gets the model object that is bound to the control.
        /// </summary>
        protected internal object Model
        {
            get { return model; }
        }

        protected internal IErrorProvider ErrorProvider
        {
            get { return errorProvider; }
        }

        public string PropertyPath
        {
            get { return propertyNavigator.PropertyPath; }
        }

        public void BindTo(TModel model)
        {
            // Clears any earlier error before rebinding, so a stale message does not stay on a
            // freshly loaded model.
            errorProvider.SetError(control, "");
            this.model = model;
            // The snapshot is taken before OnBindTo writes to the control, which makes it the
            // baseline for IsDirty.
            originalValue = PropertyNavigator.GetValue(model);
            OnBindTo();
        }

        /// <summary>
        /// When overriden by a derived class, performs the respective actions to bind it control to the current property
        /// </summary>
        public abstract void OnBindTo();

        /// <summary>
        /// When overriden by a derived class, tries to update the model with the data in the
        /// control.
        /// </summary>
        /// <returns><c>true</c> if the model could be updated with the control's data.</returns>
        public abstract bool UpdateModel();

        public virtual void ShowNotification(Notification notification)
        {
            // The error is cleared first, so an empty joined message removes any earlier error.
            errorProvider.SetError(control, string.Empty);
            errorProvider.SetError(control, notification.JoinMessagesForProperty(propertyNavigator.PropertyPath));
        }

        /// <summary>
        /// Reloads the control from the current model and takes a new IsDirty baseline.
        /// </summary>
        public void ReBind()
        {
            BindTo(model);
        }

        #endregion

        protected virtual object GetControlValue()
        {
            return control.Text;
        }
    }
}
