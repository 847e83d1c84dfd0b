/*
 * Returns the invoice as a PurchaseInvoiceForEditionDTO in Data, the same type
 * GetPurchaseInvoiceTotalRequest sends. The constructor sets a new empty DTO, so Data is not null.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UndoAccountPurchaseInvoiceResponse : AbstractMessage
    {
        #region Properties

        public PurchaseInvoiceForEditionDTO Data { get; set; }


        #endregion

        #region Constructors

        public UndoAccountPurchaseInvoiceResponse()
        {
            Data = new PurchaseInvoiceForEditionDTO();
        }

        #endregion
    }
}
