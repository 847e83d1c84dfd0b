/*
 * Presenter contract for cash-control operations, run with a CashControlOperationsContext and
 * producing a Result, plus navigation and device commands.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public interface ICashControlOperationsPresenter : IPresenterWithContext<CashControlOperationsContext, Result>
    {
        void Back();

        void ShowStatus();

        void AddChange();

        void ShowAdvancedOptions();

        void Reset();
    }
}
