/*
 * View paired with ICashControlOperationsPresenter that can toggle its visibility and bind to the
 * presenter's context type.
 */
using System.Windows.Forms;

using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public interface ICashControlOperationsView : IView<ICashControlOperationsPresenter>
    {
        void SetVisible(bool value);

        void BindTo(CashControlOperationsContext context);
    }
}
