/*
 * Presenter for the close-day screen, run with a CloseDayFromCashControlContext; it closes either
 * directly or after printing a given CashControlStatusResult.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public interface ICloseDayFromCashControlPresenter
        : IPresenterWithContext<CloseDayFromCashControlContext, Result>
    {
        void Close();

        void PrintAndClose(CashControlStatusResult result);
    }
}
