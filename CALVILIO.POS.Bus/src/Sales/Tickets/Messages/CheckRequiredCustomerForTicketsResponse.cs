/*
 * Response wrapping a CheckRequiredCustomerResultDTO, which it shares with the invoice variant.
 * The constructor creates it, so Result starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CheckRequiredCustomerForTicketsResponse : AbstractMessage
    {
        public CheckRequiredCustomerForTicketsResponse()
        {
            this.Result = new CheckRequiredCustomerResultDTO();
        }

        public CheckRequiredCustomerResultDTO Result { get; set; }
    }
}
