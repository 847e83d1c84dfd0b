/*
 * View paired with ICloseDayFromCashControlPresenter; it binds the same CashControlStatusResult
 * type that PrintAndClose receives.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public interface ICloseDayFromCashControlView : IView<ICloseDayFromCashControlPresenter>
    {
        void BindTo(CashControlStatusResult data);
    }
}
