/*
 * Sends a whole PurchaseInvoiceForEditionDTO in Invoice rather than an invoice id. The constructor
 * sets Invoice to a new empty DTO, so it is not null on creation.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseInvoiceTotalRequest : AbstractMessage
    {
        #region Properties

        public PurchaseInvoiceForEditionDTO Invoice { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceTotalRequest()
        {
            Invoice = new PurchaseInvoiceForEditionDTO();
        }

        #endregion
    }
}
