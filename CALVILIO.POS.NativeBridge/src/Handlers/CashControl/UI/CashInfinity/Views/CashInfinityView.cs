/*
 * Runs device actions for Cash Infinity popup views, turning a CashControlException into stored
 * state instead of letting it escape the UI event. InTryCatch records the exception and aborts the
 * dialog. ShowOwnedDialog then rethrows it to whoever opened the view.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    public class CashInfinityView : CALVILIO.UI.SkinnableControls.PopupForm
    {
        public event Action OnLoadView = delegate { };

        protected CashInfinityView()
        {
            // Showing the form before raising OnLoadView makes it visible while subscribers work;
            // failures there also abort the dialog.
            this.Load += (x, y) => this.InTryCatch(() => { this.Show(); this.OnLoadView(); });
        }

        protected CashControlException Exception { get; set; }

        public bool HasException
        {
            get { return this.Exception != null; }
        }

        public DialogResult ShowOwnedDialog()
        {
            var result = ViewExtensions.ShowOwnedDialog(this);

            if (this.Exception != null)
            {
                // The dialog has already closed by now, so the caller gets the device error after
                // the UI is gone.
                throw this.Exception;
            }
            return result;
        }

        protected void InTryCatch(Action action)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                action();
            }
            catch (CashControlException ex)
            {
                this.Exception = ex;
                this.DialogResult = DialogResult.Abort;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
