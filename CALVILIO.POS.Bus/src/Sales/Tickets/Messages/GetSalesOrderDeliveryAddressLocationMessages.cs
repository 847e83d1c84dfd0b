/*
 * Request and response pair. The request names an order by integer id. The response returns two
 * objects: an AddressDTO and an AddressLocationDTO.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetSalesOrderDeliveryAddressLocationRequest : AbstractMessage
    {
        public GetSalesOrderDeliveryAddressLocationRequest()
        {
            // OrderId defaults to 0 until the sender assigns it.
            OrderId = 0;
        }
        public int OrderId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderDeliveryAddressLocationResponse : AbstractMessage
    {
        public GetSalesOrderDeliveryAddressLocationResponse()
        {
            // Both reply members are created empty here, so DeliveryAddress and Location are each
            // non-null on a new response and can be filled field by field.
            this.DeliveryAddress = new AddressDTO();
            Location = new AddressLocationDTO();
        }

        public AddressDTO DeliveryAddress { get; set; }
        public AddressLocationDTO Location { get; set; }
    }
}
