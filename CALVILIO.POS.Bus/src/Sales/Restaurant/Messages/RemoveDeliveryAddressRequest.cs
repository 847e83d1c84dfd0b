/*
 * Request to remove one delivery address from the customer named by CustomerId. Address starts as
 * a blank AddressDTO rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class RemoveDeliveryAddressRequest : AbstractMessage
    {
        public RemoveDeliveryAddressRequest()
        {
            CustomerId = 0;
            Address = new AddressDTO();
        }

        public int CustomerId { get; set; }

        public AddressDTO Address { get; set; }
    }
}
