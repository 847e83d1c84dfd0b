/*
 * Request gives a sales order id with a replacement AddressDTO and an AddressLocationDTO
 * coordinate pair. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class UpdateSalesOrderDeliveryAddressRequest : AbstractMessage
    {
        public UpdateSalesOrderDeliveryAddressRequest()
        {
            OrderId = 0;
            UpdatedDeliveryAddress = new AddressDTO();
            // A new AddressLocationDTO is (0, 0), and under its value equality it equals any other
            // unset location.
            Location = new AddressLocationDTO();
        }

        public int OrderId { get; set; }
        public AddressDTO UpdatedDeliveryAddress { get; set; }
        public AddressLocationDTO Location { get; set; }
    }

    [TypeScriptMessage]
    public class UpdateSalesOrderDeliveryAddressResponse : AbstractMessage
    {
        public UpdateSalesOrderDeliveryAddressResponse()
        {
        }
    }
}
