/*
 * Wraps one purchase invoice, as a PurchaseInvoiceForEditionDTO, in a message derived from
 * AbstractMessage. The constructor sets PurchaseInvoice to a new empty DTO, so it is not null on
 * creation.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseInvoiceAsPdfRequest : AbstractMessage
    {
        #region Properties

        public PurchaseInvoiceForEditionDTO PurchaseInvoice { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceAsPdfRequest()
        {
            PurchaseInvoice = new PurchaseInvoiceForEditionDTO();
        }

        #endregion
    }
}
