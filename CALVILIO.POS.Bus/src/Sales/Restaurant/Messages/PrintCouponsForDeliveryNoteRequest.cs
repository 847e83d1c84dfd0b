/*
 * Request to print coupons for the delivery note named by DeliveryNoteId, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class PrintCouponsForDeliveryNoteRequest : AbstractMessage
    {
        public PrintCouponsForDeliveryNoteRequest()
        {
            DeliveryNoteId = 0;
        }

        public int DeliveryNoteId { get; set; }
    }
}
