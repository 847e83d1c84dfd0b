/*
 * Reply to a coupon print request for a delivery note. It adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class PrintCouponsForDeliveryNoteResponse : AbstractMessage
    {
        public PrintCouponsForDeliveryNoteResponse()
        {
        }
    }
}
