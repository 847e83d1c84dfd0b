/*
 * Contract for binding a whole screen to a model: it collects control binders, validates with a
 * set validator, updates or rebinds, and reports errors.
 */
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding;

public interface IScreenBinder<TModel> {
    bool IsDirty { get; }
    void BindTo(TModel model);
    bool UpdateModel();
    void ShowNotification(Notification notification);
    void ReBind();
    IErrorProvider GetErrorProvider();
    void AddControlBinder(IControlBinder<TModel> controlBinder);
    void SetValidator(IValidator<TModel> validator);
    bool UpdateModelAndRebind();
    TModel GetModel();
    void SetAutoFocusOnError(bool autoFocusOnError);
}
