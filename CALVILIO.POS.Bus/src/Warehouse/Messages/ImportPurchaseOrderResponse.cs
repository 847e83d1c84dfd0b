/*
 * Returns PurchaseOrderLineForEditionDTO items in Lines, created empty, so a reply with no lines
 * has a zero-length array. Its attribute does not set IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ImportPurchaseOrderResponse : AbstractMessage
    {
        #region Properties

        public PurchaseOrderLineForEditionDTO[] Lines { get; set; }

        #endregion

        #region Constructors

        public ImportPurchaseOrderResponse()
        {
            Lines = new PurchaseOrderLineForEditionDTO[0];
        }

        #endregion
    }
}
