/*
 * Defines two cash-control contracts: a POS-facing service that takes a single transaction amount,
 * and a device-level interface with separate Collect and Refund calls. Both report their outcomes
 * through success callbacks rather than return values.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
    public interface ICashControlService
    {
        (bool TransactionIsCommited, decimal CurrentAmount) TryGetCurrentAmount();

        /// <summary>
        /// The result arrives only through onSuccess; this signature offers no failure callback.
        /// </summary>
        void ApplyTransaction(decimal amount, Action<CashControlResult> onSuccess);

        void CloseDay(Action<CashControlStatusResult> onSuccess);

        void GiveChange();

        void AddChange();

        void ShowAdvancedOptions();

        void ShowStatus();

        void Connect();

        void Disconnect();

        void Reset();
    }

    public interface ICashControl
    {
        void Connect();
        void Disconnect();
        /// <summary>
        /// Collect and Refund share one signature and differ only in name, so callers must pick the
        /// right one for the direction of the cash movement.
        /// </summary>
        void Collect(decimal quantity, Action<CashControlResult> onSuccess);
        void Refund(decimal quantity, Action<CashControlResult> onSuccess);
        void ShowStatus();
        decimal GetTotalAmount();
        void AddChange();
        void GiveChange();
        void CloseDay(Action<CashControlStatusResult> onSuccess);
        void ShowAdvancedOptions();
        void Reset();
    }
}
