/*
 * Carries one tip as a TipDTO. The constructor pre-fills it with a default instance instead of
 * leaving it null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class GetTicketTipResponse : AbstractMessage
    {
        public GetTicketTipResponse()
        {
            Tip = new TipDTO();
        }

        public TipDTO Tip { get; set; }
    }
}
