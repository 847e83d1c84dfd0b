/*
 * Runs the cash-control operations menu. Execute binds the view to the context, attaches itself
 * and shows the view as an owned dialog, and the view's buttons call back into the public methods.
 * Each operation first records an audit event and then drives the cash service while the view is
 * hidden, showing it again in a finally block. Status, add-change and advanced options go through
 * RegisterOperation. Unless the context says to ignore amount changes, it reads the device amount
 * before and after the action and books the difference as a cash input or output, using the
 * settings store's print-discrepancy flag. Reset runs without any amount check.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Security;
using System;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using System.Windows.Forms;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;

[NotInLite]
public class CashControlOperationsPresenter : PresenterWithContext<CashControlOperationsContext>,
    ICashControlOperationsPresenter
{
    private readonly ICashControlService cashControl;
    private readonly ICashControlOperationsView view;
    private readonly log4net.ILog log;
    private readonly CALVILIO.POS.Infrastructure.Configuration.ICashControlSettingsStore
        cashControlSettingsStore;
    /// <summary>
    /// Records both the audit events and the cash input and output operations.
    /// </summary>
    private readonly ICashControlActionRegistry actionRegistry;

    public CashControlOperationsPresenter(ICashControlService cashControl,
        ICashControlOperationsView view,
        log4net.ILog log,
        CALVILIO.POS.Infrastructure.Configuration.ICashControlSettingsStore cashControlSettingsStore,
        ICashControlActionRegistry actionRegistry)
    {
        this.cashControl = cashControl;
        this.view = view;
        this.log = log;
        this.cashControlSettingsStore = cashControlSettingsStore;
        this.actionRegistry = actionRegistry;
    }

    public override void Execute()
    {
        view.BindTo(Context);
        view.AttachPresenter(this);
        ShowOwnedDialog(view);
    }

    public void Back()
    {
        // Setting DialogResult on the dialog shown by Execute closes it with Cancel, and nothing
        // is booked here.
        view.DialogResult = DialogResult.Cancel;
    }

    public void ShowStatus()
    {
        this.actionRegistry.RegisterAuditEvent(
            AuditEventType.CashControl_ShowStatus,
            Localize.Text(Res.Msg.MSG_CASHCONTROL_SHOW_STATUS),
            String.Empty);

        RegisterOperation(() => this.cashControl.ShowStatus());
    }

    public void AddChange()
    {
        this.actionRegistry.RegisterAuditEvent(
            AuditEventType.CashControl_AddChange,
            Localize.Text(Res.Msg.MSG_CASHCONTROL_ADD_CHANGE),
            String.Empty);

        RegisterOperation(() => this.cashControl.AddChange());
    }

    public void ShowAdvancedOptions()
    {
        this.actionRegistry.RegisterAuditEvent(
            AuditEventType.CashControl_ShowAdvancedOptions,
            Localize.Text(Res.Msg.MSG_CASHCONTROL_SHOW_ADVANCED_OPTIONS),
            String.Empty);

        RegisterOperation(() => this.cashControl.ShowAdvancedOptions());
    }

    public void Reset()
    {
        this.actionRegistry.RegisterAuditEvent(
            AuditEventType.CashControl_Reset,
            Localize.Text(Res.Msg.MSG_CASHCONTROL_RESET),
            String.Empty);

        // Reset bypasses RegisterOperation, so any amount change it causes is not booked as an
        // input or output.
        try
        {
            view.SetVisible(false);
            cashControl.Reset();
        }
        finally
        {
            view.SetVisible(true);
        }
    }

    private void RegisterOperation(Action action)
    {
        try
        {
            this.view.SetVisible(false);

            // With Ignore the action still runs, but no amounts are read and nothing is booked.
            if (this.Context.OnAmountChanged == OnAmountChanged.Ignore)
            {
                action();
                return;
            }

            var (ok, amountBeforeAction) = this.cashControl.TryGetCurrentAmount();
            // If the starting amount cannot be read, the action is not run at all, because there
            // would be no baseline to compare against.
            if (!ok)
            {
                return;
            }

            action();

            var (ok2, amountAfterAction) = this.cashControl.TryGetCurrentAmount();
            // The action has already run at this point, so the user is warned and a warning is
            // logged that the operation was not registered and the closing totals may show
            // discrepancies.
            if (!ok2)
            {
                MessageBox.Show(
                    Localize.Text(Res.Msg.MSG_REGISTER_OPERATION_INCOMPLETED),
                    Localize.Text(Res.Common.WARNING),
                    MessageBoxIcon.Information);

                this.log.WarnFormat(
                    "No se ha podido registrar la operación realizada por el sistema de efectivo. "
                    + "Podrían existir discrepancias en la Z de Ágora");

                return;
            }

            // For example, 150 before and 120 after give -30, which is booked as an output of 30.
            // 100 before and 125 after give 25, which is booked as an input. Equal amounts book
            // nothing.
            var netOperationAmount = amountAfterAction - amountBeforeAction;
            if (netOperationAmount == 0)
            {
                return;
            }

            if (netOperationAmount > 0)
            {
                RegisterInputTransaction(netOperationAmount);
            }
            else
            {
                RegisterOutputTransaction(netOperationAmount);
            }

        }
        finally
        {
            // Runs on every path, including the early returns and exceptions from the device, so
            // the menu reappears.
            this.view.SetVisible(true);
        }
    }

    /// <summary>
    /// Books a positive net amount as a cash input. print-discrepancy is false when the key is
    /// missing, and a value Convert.ToBoolean cannot read throws. A PrintException is shown to the
    /// user and swallowed, while any other exception reaches the caller.
    /// </summary>
    private void RegisterInputTransaction(decimal amount)
    {
        try
        {
            var settings = this.cashControlSettingsStore.GetSettings();
            var printDiscrepancy = settings.ContainsKey("print-discrepancy")
                && Convert.ToBoolean(settings["print-discrepancy"]);

            this.actionRegistry.RegisterInputOperation(
                Localize.Text(Res.Msg.MSG_CASH_CONTROL_PROVIDER),
                Localize.Text(Res.Msg.MSG_CASH_AMOUNT_CHANGES),
                amount,
                printDiscrepancy);
        }
        catch (PrintException exception)
        {
            MessageBox.Show(
                Localize.Text(
                    Res.Msg.MSG_OPEN_CASH_DRAWER_ERROR,
                    exception.Message),
                Localize.Text(Res.Common.ERROR),
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Books a negative net amount as an output of its absolute value, with no catch. The result
    /// can carry two independent failures, each with its own box: not registered because the POS
    /// amount would become negative, and not printed.
    /// </summary>
    private void RegisterOutputTransaction(decimal amount)
    {
        var settings = this.cashControlSettingsStore.GetSettings();
        var printDiscrepancy = settings.ContainsKey("print-discrepancy")
            && Convert.ToBoolean(settings["print-discrepancy"]);

        var result = this.actionRegistry.RegisterOutputOperation(
            Localize.Text(Res.Msg.MSG_CASH_CONTROL_PROVIDER),
            Localize.Text(Res.Msg.MSG_CASH_AMOUNT_CHANGES),
            Math.Abs(amount),
            printDiscrepancy);

        if (!result.Registered)
        {
            MessageBox.Show(
                Localize.Text(
                    Res.Msg.MSG_INVALID_TRANSACTION_BECAUSE_POS_AMOUNT_BECOMES_NEGATIVE,
                    Currency.ToCurrencyNoSymbolString(amount)),
                Localize.Text(Res.Common.WARNING),
                MessageBoxIcon.Information);
        }

        if (!result.Printed)
        {
            MessageBox.Show(
                Localize.Text(Res.Msg.MSG_REGISTER_CASH_TRANSACTION_PRINT_ERROR),
                Localize.Text(Res.Common.ERROR),
                MessageBoxIcon.Error);
        }
    }
}
