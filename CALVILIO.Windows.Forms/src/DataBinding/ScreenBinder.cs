/*
 * Coordinates a screen's control binders around one model instance: BindTo pushes the model to
 * every binder, and UpdateModel pulls values back and then validates the model. ShowNotification
 * passes validation messages to the binders and can move focus to the first control in error.
 * Binders are kept in registration order, and that order decides which control gets focus. The
 * validator starts as a NullValidator and focus-on-error starts enabled, until the setters change
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Validation;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class ScreenBinder<TModel> : IScreenBinder<TModel>
    {
        readonly List<IControlBinder<TModel>> controlBinders;
        readonly IErrorProvider errorProvider;
        bool autoFocusOnError;
        TModel entity;
        IValidator<TModel> validator;
        
        public ScreenBinder(IErrorProvider errorProvider)
        {
            validator = new NullValidator<TModel>();
            controlBinders = new List<IControlBinder<TModel>>();
            this.errorProvider = errorProvider;
            autoFocusOnError = true;
        }

        public TModel GetModel()
        {
            return entity;
        }

        public void SetAutoFocusOnError(bool autoFocusOnError)
        {
            this.autoFocusOnError = autoFocusOnError;
        }

        public void AddControlBinder(IControlBinder<TModel> controlBinder)
        {
            controlBinders.Add(controlBinder);
        }

        public void SetValidator(IValidator<TModel> validator)
        {
            this.validator = validator;
        }

        public void BindTo(TModel model)
        {
            entity = model;
            // entity is stored before the binders run, so GetModel and UpdateModel work on this
            // same instance.
            controlBinders.ForEach(c => c.BindTo(model));
        }

        public bool UpdateModel()
        {
            bool updated = true;
            // The binder call comes before &&, so every binder updates even after one has failed;
            // e.g. binders returning true, false, true leave updated false, all three run, and
            // validation is skipped.
            controlBinders.ForEach(c => updated = c.UpdateModel() && updated);
            if (updated)
            {
                // Validation runs only when every binder succeeded, and it checks the stored
                // entity, which is default(TModel) if BindTo was never called.
                Notification notification = validator.Validate(entity);
                ShowNotification(notification);
                updated = notification.IsValid;
            }
            return updated;
        }
        
        public void ShowNotification(Notification notification)
        {
            controlBinders.ForEach(c => c.ShowNotification(notification));
            
            if (autoFocusOnError)
            {
                // Finds the first binder, in registration order, whose control has non-empty error
                // text in the error provider.
                var controlInError = controlBinders.Select(b => b.Control).FirstOrDefault(c => !string.IsNullOrEmpty(errorProvider.GetError(c)));
                if (controlInError != null)
                {
                    controlInError.Focus();
                }
            }
        }

        public IErrorProvider GetErrorProvider()
        {
            return errorProvider;
        }

        public bool IsDirty
        {
            get
            {
                // Returns false when no binders are registered; otherwise returns true as soon as
                // any binder reports changes.
                foreach (var binder in controlBinders)
                {
                    if (binder.IsDirty)
                        return true;
                }

                return false;
            }
        }

        public void ReBind()
        {
            controlBinders.ForEach(binder => binder.ReBind());
        }

        public bool UpdateModelAndRebind()
        {
            bool updated = UpdateModel();
            // ReBind runs only after an update that succeeded and passed validation, so rejected
            // input is not overwritten from the model.
            if (updated)
                ReBind();
            
            return updated;
        }

        public List<IControlBinder<TModel>> GetControlBinders()
        {
            // Returns the live list, so binders added through it are also used by BindTo,
            // UpdateModel and the other methods.
            return controlBinders;
        }

        public IValidator<TModel> GetValidator()
        {
            return validator;
        }
    }
}
