/*
 * Declares the contract for a cash-handling device. It covers connecting and disconnecting,
 * collecting or refunding an amount with a result callback, status and total queries, change
 * handling and closing the day.
 */
using System;

namespace CALVILIO.POS.Infrastructure.CashControl
{
    public interface ICashControl
    {
        void Connect();
        void Disconnect();
        void Collect(decimal quantity, Action<CashControlResult> onSuccess);
        void Refund(decimal quantity, Action<CashControlResult> onSuccess);
        void GetStatus();
        decimal GetTotalAmount();
        void AddChange();
        void GiveChange();
        void CloseDay(Action<CashControlStatusResult> onSuccess);
        void ShowAdvancedOptions();
    }
}
