/*
 * Response returning an array of TipPaymentDTO rather than a single tip. The array starts empty,
 * not null, so readers can iterate it without a null check.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTipResponse : AbstractMessage
    {
        public AddTipResponse()
        {
            this.Tips = new TipPaymentDTO[0];
        }
        public TipPaymentDTO[] Tips { get; set; }
    }
}
