/*
 * Carries one service charge as a ServiceChargeDTO. The constructor pre-fills it with a default
 * instance, so a new response does not start with null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class GetTicketServiceChargeResponse : AbstractMessage
    {
        public GetTicketServiceChargeResponse()
        {
            ServiceCharge = new ServiceChargeDTO();
        }

        public ServiceChargeDTO ServiceCharge { get; set; }
    }
}
