/*
 * Gathers the POS side of cash-control work: showing or hiding the notification, registering cash
 * in and out, auditing, syncing amounts and printing the close-day result.
 */
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using System.Collections.Generic;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public interface ICashControlActionRegistry
    {
        void ShowCashControlNotification();

        void HideCashControlNotification();

        void RegisterInputOperation(string provider, string description, decimal amount, bool printReceipt);

        /// <summary>
        /// Only the output registration returns a result DTO; input registration returns nothing.
        /// </summary>
        Bus.Sales.Cashdrawer.DTOs.RegisterCashTransactionResultDTO RegisterOutputOperation(
            string provider, string description, decimal amount, bool printReceipt);

        /// <summary>
        /// When details is omitted, it defaults to an empty string.
        /// </summary>
        void RegisterAuditEvent(AuditEventType type, string action, string details = "");

        void UpdatePosAmountToCashControlAmount();

        void PrintCloseDayResult(decimal remainingChange, decimal coinsValues, decimal notesValues);

        IEnumerable<CashControlAction> GetAllAndDiscard();
    }
}
