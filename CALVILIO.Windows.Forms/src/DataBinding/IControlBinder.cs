/*
 * Contract for binding one control to one model property path: bind, read back, report dirtiness,
 * show validation notifications.
 */
using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding;

public interface IControlBinder<TModel> {
    Control Control { get; }
    string PropertyPath { get; }

    bool IsDirty { get; }
    void BindTo(TModel model);
    bool UpdateModel();
    void ShowNotification(Notification notification);
    void ReBind();
}
