using System;
using System.Windows.Forms;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    /// <summary>
    /// Base of the CashGuard screens that take cash in: while one is open it listens to the
    /// machine, which reports each change of the amount introduced through OnHandle.
    /// </summary>
    public abstract class CashGuardView : PopupForm, ICashGuardListener
    {
        protected readonly CashGuardIntegration cg;

        protected CashGuardView(CashGuardIntegration cg)
        {
            this.cg = cg;
        }

        public void HandleStatusChange(CashGuardStatus status, int introducedAmount)
        {
            OnHandle(status, introducedAmount);
        }

        protected abstract void OnHandle(CashGuardStatus status, int amount);

        /// <summary>
        /// A machine error is shown and leaves the screen open.
        /// </summary>
        protected void InTryCatch(Action action)
        {
            try
            {
                action();
            }
            catch (CashControlException ex)
            {
                MessageView.ShowError(ex.ToErrorMessage());
            }
        }
    }
}
