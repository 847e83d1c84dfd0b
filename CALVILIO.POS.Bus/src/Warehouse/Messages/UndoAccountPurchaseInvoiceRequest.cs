/*
 * Names one purchase invoice by its integer id, which starts at 0. This attribute sets IsBlocking
 * to true, while the response's attribute does not.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UndoAccountPurchaseInvoiceRequest : AbstractMessage
    {
        #region Properties

        public int PurchaseInvoiceId { get; set; }

        #endregion

        #region Constructors

        public UndoAccountPurchaseInvoiceRequest()
        {
            PurchaseInvoiceId = 0;
        }

        #endregion
    }
}
