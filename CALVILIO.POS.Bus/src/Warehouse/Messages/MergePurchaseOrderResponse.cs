/*
 * Returns a single int, NewOrderId, which starts at 0, so a reply whose id was never set carries
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class MergePurchaseOrderResponse : AbstractMessage
    {
        #region Properties

        public int NewOrderId { get; set; }

        #endregion

        #region Constructors

        public MergePurchaseOrderResponse()
        {
            NewOrderId = 0;
        }

        #endregion
    }
}
