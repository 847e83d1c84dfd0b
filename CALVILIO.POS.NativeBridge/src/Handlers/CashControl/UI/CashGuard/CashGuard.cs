/*
 * Drives a cash device through one CashGuardIntegration instance kept in cg, which Connect creates
 * and Disconnect tears down, so every other operation needs a successful Connect first. Connect
 * runs its body through UIThreadChecker, then registers event listeners, initialises on the
 * configured COM port, logs in with the configured register and cashier ids and disables pay-in,
 * in that order. Collect, AddChange and GiveChange each open a modal view that is registered with
 * the integration, with pay-in enabled, and unregistered when the form closes. Refund asks the
 * device whether it can pay out before dispensing, and CloseDay routes its amounts back through
 * Refund.
 */
using System;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard
{
    public class CashGuard : ICashControl
    {
        /// <summary>
        /// The live device session, or null when disconnected; Connect checks it to refuse a second
        /// connection.
        /// </summary>
        private CashGuardIntegration cg;
        private readonly ILog log;
        /// <summary>
        /// Read once in the constructor; Connect takes its port and login ids from this snapshot on
        /// every call.
        /// </summary>
        private readonly CashControlSettings settings;

        public CashGuard(ICashControlSettingsStore cashControlSettingsStore, ILog log)
        {
            this.log = log;
            settings = cashControlSettingsStore.GetSettings();
        }

        public void Connect()
        {
            UIThreadChecker.Invoke(() =>
            {
                log.Debug("Cashguard: Iniciando Connect");

                // A second Connect while a session exists throws instead of opening another
                // integration on the same port.
                if (cg != null)
                    throw new CashControlException("COMUNICATION", Localize.Text(Res.Msg.MSG_CASHGUARD_ALREADY_CONNECTED));

                cg = new CashGuardIntegration(log);
                try
                {
                    cg.RegisterEventListenersCG();
                    cg.InitCG(settings["cashguard.com-port"]);
                    cg.LoginCG(settings["cashguard.cash-register-id"], settings["cashguard.cashier-id"]);
                    cg.DisablePayinCG();
                }
                catch
                {
                    // The field is cleared before disposing, so a failed Connect leaves the object
                    // disconnected and a later Connect can retry; the bare throw keeps the
                    // original exception and stack.
                    var failed = cg;
                    cg = null;
                    failed.Dispose();
                    throw;
                }

                log.Debug("Cashguard: Finalizado Connect");
            });
        }

        public void Disconnect()
        {
            try
            {
                log.Debug("Cashguard: Iniciando Disconnect");

                cg.LogoutCG();
                cg.ExitCG();
                cg.Dispose();

                log.Debug("Cashguard: Finalizado Disconnect");
            }
            finally
            {
                cg = null;
            }
        }

        public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
        {
            log.Debug("Cashguard: Iniciando Collect");

            var quantityInCents = Currency.ToCents(quantity);
            // The amount is passed to PaymentView as Currency.ToCents returns it, together with
            // onSuccess, so reporting the collected amount is left to the view; the view is
            // disposed once the modal dialog returns.
            using (var view = RegisterAndEnablePayin(new PaymentView(quantityInCents, cg, onSuccess)))
                view.ShowOwnedDialog();

            log.Debug("Cashguard: Finalizado Collect");
        }

        public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
        {
            log.Debug("Cashguard: Iniciando Refund");

            // When AskPayout returns false the user gets an info message and nothing is dispensed
            // or reported; otherwise DispenseCG gets the same cent amount and a new Guid string on
            // every call, and onSuccess runs only if it returns true, with the amount negated,
            // e.g. a refund of 5 reports -5.
            if (!cg.AskPayout(Currency.ToCents(quantity)))
            {
                MessageView.ShowInfo(Localize.Text(Res.Msg.MSG_CASHGUARD_NOT_ENOUGH_CHANGE_TO_REFUND, quantity));
            }
            else if (cg.DispenseCG(Currency.ToCents(quantity), Guid.NewGuid().ToString()))
                onSuccess(new CashControlResult(-quantity));

            log.Debug("Cashguard: Finalizado Refund");
        }

        public void ShowStatus()
        {
            var quantityInEuros = GetTotalAmount();

            MessageView.ShowInfo(Localize.Text(Res.Msg.MSG_CASHGUARD_STATUS, quantityInEuros));
        }

        public decimal GetTotalAmount()
        {
            log.Debug("Cashguard: Iniciando GetTotalAmount");

            var totalAmount = cg.GetTotalCG();

            log.Debug("Cashguard: Finalizado GetTotalAmount");
            return totalAmount;
        }

        public void AddChange()
        {
            log.Debug("Cashguard: Iniciando AddChange");

            using (var view = RegisterAndEnablePayin(new AddChangeView(cg)))
                view.ShowOwnedDialog();

            log.Debug("Cashguard: Finalizado AddChange");
        }

        public void GiveChange()
        {
            log.Debug("Cashguard: Iniciando GiveChange");

            using (var view = RegisterAndEnablePayin(new GiveChangeView(cg)))
                view.ShowOwnedDialog();

            log.Debug("Cashguard: Finalizado GiveChange");
        }

        public void CloseDay(Action<CashControlStatusResult> onSuccess)
        {
            log.Debug("Cashguard: Iniciando CloseDay");

            // The view gets the current total and a callback that sends a given amount through
            // Refund with an empty success handler, so those results are not reported to anyone.
            using (var view = new CloseDayView(GetTotalAmount(), cg, _ => Refund(_, result => {})))
                view.ShowOwnedDialog();

            log.Debug("Cashguard: Finalizado CloseDay");
        }

        public void ShowAdvancedOptions()
        {
            MessageView.ShowInfo(Localize.Text(Res.Msg.MSG_CASHGUARD_ACTION_NOT_SUPPORTED));
        }

        public void Reset()
        {
            MessageView.ShowInfo(Localize.Text(Res.Msg.MSG_CASHGUARD_ACTION_NOT_SUPPORTED));
        }

        /// <summary>
        /// Registers the view before enabling pay-in so the view is already subscribed when cash
        /// starts to arrive; the FormClosing handler unregisters the same view when its dialog
        /// closes.
        /// </summary>
        private T RegisterAndEnablePayin<T>(T view) where T : CashGuardView
        {
            cg.Register(view);
            cg.EnablePayinCG();
            view.FormClosing += (x, y) =>
            {
                cg.UnRegister(view);
            };

            return view;
        }
    }
}
