/*
 * Request to record a cash movement with a provider, a description, a decimal amount and an
 * optional date. It also says whether to print a receipt and whether the amount is a cash control
 * discrepancy.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class RegisterCashTransactionRequest: AbstractMessage
    {
        public RegisterCashTransactionRequest()
        {
            Provider = string.Empty;
            Description = string.Empty;
            Amount = 0;
            PrintReceipt = false;
            // The ! in null! only suppresses the nullable warning. Date is still null until a
            // caller sets it.
            Date = null!;
        }

        public string Provider { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public bool PrintReceipt { get; set; }
        /// <summary>
        /// This flag is not set in the constructor, so it keeps the bool default of false.
        /// </summary>
        public bool IsCashControlDiscrepancyAmount { get; set; }
        public DateTime? Date { get; set; }
    }
}
