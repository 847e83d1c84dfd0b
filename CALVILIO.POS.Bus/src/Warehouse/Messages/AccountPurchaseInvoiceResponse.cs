using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to account a purchase invoice
    /// </summary>
    [DebuggerDisplay("Data = {Data}")]
    [TypeScriptMessage]
    public class AccountPurchaseInvoiceResponse : AbstractMessage
    {
        /// <summary>
        /// The accounted invoice
        /// </summary>
        public PurchaseInvoiceForEditionDTO Data { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AccountPurchaseInvoiceResponse()
        {
            // A new empty invoice rather than null, so the response serializes with a Data object
            // and the debugger display has a value to show before the handler fills it.
            Data = new();
        }
    }
}
