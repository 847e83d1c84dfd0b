/*
 * Groups a customer's single billing address with any number of delivery addresses. Both start
 * non-null, and the delivery list starts empty.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CustomerAddressesDTO
    {
        public CustomerAddressesDTO()
        {
            BillingAddress = new AddressDTO();
            DeliveryAddresses = new AddressDTO[0];
        }

        public AddressDTO BillingAddress { get; set; }

        public AddressDTO[] DeliveryAddresses { get; set; }
    }
}
