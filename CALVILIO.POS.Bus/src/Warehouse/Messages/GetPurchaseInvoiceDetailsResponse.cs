/*
 * Returns an array of PurchaseInvoiceDetailsDTO in Invoices, starting empty, so a reply with
 * nothing in it has zero elements. Like the request's attribute, this attribute sets IsBlocking to
 * true.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetPurchaseInvoiceDetailsResponse : AbstractMessage
    {
        #region Properties

        public PurchaseInvoiceDetailsDTO[] Invoices { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceDetailsResponse()
        {
            Invoices = new PurchaseInvoiceDetailsDTO[0];
        }

        #endregion
    }
}
