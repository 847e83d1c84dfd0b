/*
 * Drives a networked cash device for the point of sale: payments, refunds, change top-ups, change
 * giving and end-of-day cassette handling. Every device task follows one pattern: start an
 * operation and get its id through an out parameter, acknowledge it, then poll it every 500 ms
 * while pumping Windows Forms messages so the open view stays responsive. Transact is the shared
 * engine for Collect, Refund and GiveChange, and it decides between success, silent cancel, or
 * warning plus automatic refund. All calls go through one lazily built API client, and the UI
 * thread blocks inside these polling loops until the device or the user ends them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS
{
    using Environment = global::System.Environment;

    public class CashDroWS : ICashControl
    {
        private const int MS_BETWEEN_POLLS = 500;
        
        /// <summary>
        /// Built on first access to API, so the settings store is read then and not when the object
        /// is constructed.
        /// </summary>
        private readonly Lazy<CashDroAPI> lazyApi;

        /// <summary>
        /// Needed because Func and Action cannot declare out parameters, and the API hands back
        /// operation ids through out.
        /// </summary>
        private delegate void StartOperationDelegate(out string id);
        private readonly IMessageBoxProvider messageBox;
        private readonly ICashControlActionRegistry actionRegistry;

        public CashDroWS(ICashControlSettingsStore settingsStore, IMessageBoxProvider messageBox, ICashControlActionRegistry actionRegistry)
        {
            this.messageBox = messageBox;
            this.actionRegistry = actionRegistry;
            lazyApi = new Lazy<CashDroAPI>(() =>
            {
                var settings = settingsStore.GetSettings();
                var ip = settings["cashdrows.ip"];
                var user = settings["cashdrows.user"];
                var password = settings["cashdrows.password"];
                return new CashDroAPI(ip, user, password);
            });
        }

        private CashDroAPI API => lazyApi.Value;
        
        public void Connect()
        {
            API.CheckConnection();
        }

        public void Disconnect()
        {
            /// do nothing
        }

        public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
        {
            Check.Require(quantity > 0, "La cantidad debe ser mayor que cero");
            // The delegate captures quantity, so the sale is started inside Transact only after
            // the payment view is shown.
            StartOperationDelegate startOperation = (out string operationId) => API.StartSale(quantity, out operationId);
            Transact(quantity, startOperation, onSuccess, isRefund: false);
        }

        public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
        {
            Check.Require(quantity > 0, "La cantidad debe ser mayor que cero, aunque sea una devolución");

            void startOperation(out string operationId) => API.StartRefund(quantity, out operationId);
            Transact(quantity, startOperation, onSuccess, isRefund: true);
        }

        /// first we insert money (IN) and later the cash device may return change (OUT)
        private void Transact(decimal amount, StartOperationDelegate startOperation, Action<CashControlResult> onSuccess, bool isRefund)
        {
            using (var view = new PaymentView())
            {
                view.Show();
                view.IsRefund = isRefund;
                view.TotalAmount = amount;
                view.IntroducedAmount = 0;

                // Acknowledging right after starting is the order every operation in this class
                // follows before polling.
                startOperation(out string operationId);
                API.AcknowledgeOperation(operationId);
                
                // Polling continues until the device completes, or until the user cancels while
                // the amount is still off by more than 0.01. For example, collecting 10 with 10
                // already inserted keeps polling despite a cancel.
                OperationState state;
                do
                {
                    Thread.Sleep(MS_BETWEEN_POLLS);
                    Application.DoEvents();
                    state = API.AskOperation(operationId);
                    view.IntroducedAmount = state.TotalIn;
                }
                while (!state.IsCompleted && (!view.IsCancelled || OperationWasCompleted(state, amount, isRefund)));

                // Reached only through a cancel: the operation is cancelled and waited on until
                // its status is Completed, then re-read so TotalIn and TotalOut are final.
                if (!state.IsCompleted)
                {
                    API.CancelOperation(operationId);
                    WaitUntil(operationId, ExecutionStatus.Completed);
                    state = API.AskOperation(operationId);
                }

                // A cancel with the amount not reached ends here without marking the operation
                // imported and without calling onSuccess; the using block disposes the view.
                if(view.IsCancelled && !OperationWasCompleted(state, amount, isRefund))
                    return;

                API.SetOperationImported(operationId);
                view.Close();

                // Missing change or a mismatch shows a warning and returns whatever the device
                // kept, TotalIn minus TotalOut, through a nested Refund with a no-op callback.
                // Example: 20 in and 0 out means 20 is refunded. onSuccess is not called.
                if(state.ChangeNotAvailableAmount > 0 || !OperationWasCompleted(state, amount, isRefund))
                {
                    string text = state.ChangeNotAvailableAmount > 0
                        ? Localize.Text(Res.Msg.MSG_CASHDRO_WS_CHANGE_NOT_AVAILABLE)
                        : Localize.Text(Res.Web.CASHDRO_WS_OPERATION_FAILED);

                    messageBox.Show(text, Localize.Text(Res.Common.WARNING),MessageBoxIcon.Information);

                    var pendingAmountToRefund = state.TotalIn - state.TotalOut;
                    if(pendingAmountToRefund > 0)
                    {
                        Refund(pendingAmountToRefund, _ => { });
                    }
                    
                    return;
                }
                
                // From here the amount matches within 0.01, so any rounding entry is at most 0.01
                // either way.
                RegisterRoundingErrorIfNeeded(state, amount, isRefund);
                // For a collect, the reported amount is at least the requested one: inserting 20
                // for 15 reports 20.
                onSuccess(new CashControlResult(isRefund ? state.TotalOut : Math.Max(state.TotalIn, amount)));
            }
        }

        /**
         * There are cases in which there are rounding issues registered in the cash swith to probvide only some denominations,
         * we solve it registering the diference in the cash control flow.
         */
        private void RegisterRoundingErrorIfNeeded(OperationState state, decimal amount, bool isRefund)
        {
            // The net amount the device moved is compared with the requested amount. A positive
            // difference is recorded as an input and a negative one as an output, both as absolute
            // values. Example: collect 14.99, insert 20, return 5; net 15 gives 0.01, which is
            // registered as an input of 0.01.
            var amountRegistered = isRefund ? state.TotalOut : state.TotalIn - state.TotalOut;
            var roundingError = isRefund ? amount - amountRegistered : amountRegistered - amount;
            
            if(roundingError == 0)
                return;

            if(roundingError > 0)
            {
                actionRegistry.RegisterInputOperation(Localize.Text(Res.Msg.MSG_CASH_CONTROL_PROVIDER), Localize.Text(Res.Msg.MSG_CASH_AMOUNT_CHANGES),
                    Math.Abs(roundingError), false);
            } 
            else if(roundingError < 0)
            {
                actionRegistry.RegisterOutputOperation(Localize.Text(Res.Msg.MSG_CASH_CONTROL_PROVIDER), Localize.Text(Res.Msg.MSG_CASH_AMOUNT_CHANGES),
                    Math.Abs(roundingError), false);
            }
        }

        /** In some cases there might be a rounding error, for example when the user only inputs a 20 coin, and then the device retruns a 5 coin, being
         * the change different to 15.
         */
        private static bool OperationWasCompleted(OperationState state, decimal amount, bool isRefund)
        {
            // For a collect the net kept, TotalIn minus TotalOut, is compared; for a refund only
            // TotalOut. A 0.01 tolerance absorbs denomination rounding: for 15, inserting 20 and
            // getting 5 back gives exactly 15.
            var operationAmount = isRefund ? state.TotalOut : state.TotalIn - state.TotalOut;
            return Math.Abs(operationAmount - amount) <= 0.01m;
        }

        public void ShowStatus()
        {
            using (var view = new CurrencyLevelsView())
            {
                view.BindTo(API.GetCurrencyLevels());
                view.ShowOwnedDialog();
            }
        }

        public decimal GetTotalAmount()
        {
            return API.GetTotalAmount();
        }
        
        /// <summary>
        /// Money inserted to top up change is only counted by the device; nothing is paid back.
        /// </summary>
        public void AddChange()
        {
            InsertMoney(Localize.Text(Res.Web.CASHDRO_WS_ADD_CHANGE_INFO_LBL));
            Sleep();
        }
        
        public void GiveChange()
        {
            // The user first inserts money, then the device returns the same total as change. Zero
            // inserted ends here with no refund.
            var amountToChange = InsertMoney(Localize.Text(Res.Web.CASHDRO_WS_GIVE_CHANGE_INTRODUCE_MONEY_INFO_LBL));
            if(amountToChange == 0)
                return;
            
            var levels = API.GetCurrencyLevels();
            using var view = new GiveChangeView(levels, amountToChange);
            // OK means the user chose the denominations, so the refund is started with those
            // counts. Otherwise the device gets only the amount and picks the denominations
            // itself.
            if(view.ShowOwnedDialog() == DialogResult.OK) // the user has modified the default change values
            {
                void StartRefundOperation(out string operationId) => API.StartRefund(view.GetChangeValues(), out operationId);
                Transact(amountToChange, StartRefundOperation, _ => { }, isRefund: true);
            }
            else
            {
                void StartRefundOperation(out string operationId) => API.StartRefund(amountToChange, out operationId);
                Transact(amountToChange, StartRefundOperation, _ => {}, isRefund: true);
            }
        }
        
        /// <summary>
        /// Polling stops when the device reports completion, returning the amount shown at that
        /// moment, or when the user ends the view. In the second case the operation is completed
        /// explicitly, there is a pause, and TotalIn is re-read so late insertions are counted.
        /// </summary>
        private decimal InsertMoney(string message)
        {
            using var view = new InsertMoneyView();
            view.Message = message;
            view.Show();
            API.StartAddChange(out var operationId);
            API.AcknowledgeOperation(operationId);
            do
            {
                Thread.Sleep(MS_BETWEEN_POLLS);
                Application.DoEvents();
                var state = API.AskOperation(operationId);
                view.IntroducedAmount = state.TotalIn;
                if(state.IsCompleted)
                    return view.IntroducedAmount;
            }
            while (!view.IsCompleted);
            API.CompleteOperation(operationId);
            Sleep();
            return API.AskOperation(operationId).TotalIn;
        }
        
        /// <summary>
        /// The steps run in a fixed order because each waits on the physical state the previous one
        /// leaves. Coin and bill amounts in the result are before minus after, which is what was
        /// moved out of the recycler. For example, 300 in bills before and 50 after gives 250.
        /// </summary>
        public void CloseDay(Action<CashControlStatusResult> onSuccess)
        {
            using(var view = new CloseDayView())
            {
                view.Show();
                var levelsBefore = API.GetCurrencyLevels();
                view.ShowMessage(Localize.Text(Res.Web.CASHDRO_WS_CLOSE_DAY_MOVING_TO_CASSETTES_INFO_LBL));
                MoveToCassettes();
                view.ShowMessage(Localize.Text(Res.Web.CASHDRO_WS_CLOSE_DAY_WAITING_TO_REMOVE_BILL_CASSETTE_INFO_LBL));
                RemoveBillCassette();
                view.ShowMessage(Localize.Text(Res.Web.CASHDRO_WS_CLOSE_DAY_WAITING_TO_INSERT_BILL_CASSETTE_INFO_LBL));
                WaitForBillCassette();
                if(UserWantsToRemoveCoinCassette())
                {
                    view.ShowMessage(Localize.Text(Res.Web.CASHDRO_WS_CLOSE_DAY_WAITING_TO_REMOVE_AND_INSERT_COIN_CASSETTE_INFO_LBL));
                    RemoveAndInsertCoinCassette(view);    
                }
                var levelsAfter =  API.GetCurrencyLevels();
                onSuccess(new CashControlStatusResult(
                    levelsAfter.GetTotalRecyclerAmount(),
                    levelsBefore.GetTotalCoinsAmount() - levelsAfter.GetTotalCoinsAmount(),
                    levelsBefore.GetTotalBillsAmount() - levelsAfter.GetTotalBillsAmount()
                ));
            }
        }
        
        private bool UserWantsToRemoveCoinCassette()
        {
            return messageBox.ShowYesNo(Localize.Text(Res.Web.CASHDRO_WS_CLOSE_DAY_CONFIRM_EXTRACT_COIN_CASSETTE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information) == DialogResult.Yes;
        }

        /// <summary>
        /// The loop ends either when the user presses the now visible OK button, which completes
        /// the operation explicitly, or when the device reports completion on its own.
        /// </summary>
        private void RemoveAndInsertCoinCassette(CloseDayView view)
        {
            API.StartRemoveCoinCassette(out var operationId);
            API.AcknowledgeOperation(operationId);
            view.OkButtonVisible = true;
            do
            {
                Thread.Sleep(MS_BETWEEN_POLLS);
                Application.DoEvents();
                if(view.IsCompleted)
                {
                    API.CompleteOperation(operationId);
                    break;
                }
            } while (!API.AskOperation(operationId).IsCompleted);

            Sleep();
        }
        
        /// <summary>
        /// Pumps UI messages in 10 ms steps until 3000 ms of tick count have passed. Subtracting
        /// TickCount values keeps working when the counter wraps.
        /// </summary>
        private static void Sleep(int ms = 30000)
        {
            var now = Environment.TickCount;
            while (Environment.TickCount - now < 3000)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Waiting for the device to report OK stands in for detecting that the bill cassette is
        /// back in place; there is no timeout.
        /// </summary>
        private void WaitForBillCassette()
        {
            do
            {
                Application.DoEvents();
                Thread.Sleep(MS_BETWEEN_POLLS);
            }
            while (!API.IsDeviceOk());
        }
        
        /// <summary>
        /// Only completion is awaited, which happens once the cassette has been physically removed,
        /// and the operation is then marked imported.
        /// </summary>
        private void RemoveBillCassette()
        {
            API.StartRemoveBillCassette(out string operationIdRemoveBillCassette);
            API.AcknowledgeOperation(operationIdRemoveBillCassette);
            WaitUntil(operationIdRemoveBillCassette, ExecutionStatus.Completed);
            API.SetOperationImported(operationIdRemoveBillCassette);
        }
        
        /// <summary>
        /// A two-phase operation: finishing is only sent once the device reports Executing, and the
        /// operation is marked imported after Completed.
        /// </summary>
        private void MoveToCassettes()
        {
            API.StartMoveToCassettes(out string operationId);
            API.AcknowledgeOperation(operationId);
            WaitUntil(operationId, ExecutionStatus.Executing);
            API.FinishMoveToCassettes(operationId);
            WaitUntil(operationId, ExecutionStatus.Completed);
            API.SetOperationImported(operationId);
        }
        
        /// <summary>
        /// Requires an exact status match and has no timeout, so a status that never comes keeps
        /// the UI thread in this loop.
        /// </summary>
        private OperationState WaitUntil(string operationId, ExecutionStatus status)
        {
            OperationState state;
            do
            {
                Thread.Sleep(MS_BETWEEN_POLLS);
                Application.DoEvents();
                state = API.AskOperation(operationId);
            } while (state.ExecutionStatus != status);

            return state;

        }
        
        public void ShowAdvancedOptions()
        {
            // Process.Start returns without waiting for the page to close, so the amount sync
            // below runs immediately after launch.
            Process.Start(new ProcessStartInfo { FileName = API.AdvancedOptionsUrl, UseShellExecute = true });
            actionRegistry.UpdatePosAmountToCashControlAmount();
        }

        public void Reset()
        {
            messageBox.Show(Localize.Text(Res.Msg.MSG_CASHDRO_OPERATION_NOT_SUPPORTED), Localize.Text(Res.Common.WARNING),
                MessageBoxIcon.Exclamation);
        }
    }
}
