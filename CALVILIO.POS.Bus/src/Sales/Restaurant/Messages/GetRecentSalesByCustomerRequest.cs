/*
 * Request for a customer's recent sales, naming the customer by CustomerId, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRecentSalesByCustomerRequest : AbstractMessage
    {
        public GetRecentSalesByCustomerRequest()
        {
            CustomerId = 0;
        }

        public int CustomerId { get; set; }
    }
}
