/*
 * Returns a single DocumentTotalDTO in Total. The constructor creates it empty, so readers of a
 * fresh response get a default object instead of null.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseInvoiceTotalResponse : AbstractMessage
    {
        #region Properties

        public DocumentTotalDTO Total { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceTotalResponse()
        {
            Total = new DocumentTotalDTO();
        }

        #endregion
    }
}
