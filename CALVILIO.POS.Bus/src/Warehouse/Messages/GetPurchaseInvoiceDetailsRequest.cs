/*
 * Asks for several invoices at once by their ids in InvoiceIds, which starts as an empty array
 * rather than null. The attribute sets IsBlocking to true.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPurchaseInvoiceDetailsRequest : AbstractMessage
    {
        #region Properties

        public int[] InvoiceIds { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceDetailsRequest()
        {
            InvoiceIds = new int[0];
        }

        #endregion
    }
}
