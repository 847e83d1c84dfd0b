using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to account a purchase invoice
    /// </summary>
    [DebuggerDisplay("PurchaseInvoiceId = {PurchaseInvoiceId}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class AccountPurchaseInvoiceRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the invoice to account
        /// </summary>
        public int PurchaseInvoiceId { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AccountPurchaseInvoiceRequest()
        {
            // Zero is only the value before the caller sets the ID; this request is marked
            // blocking, so the caller waits for the reply before going on.
            PurchaseInvoiceId = 0;
        }
    }
}
