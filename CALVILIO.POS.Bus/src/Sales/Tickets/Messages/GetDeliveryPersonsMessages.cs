/*
 * Request with no members of its own, paired with a response carrying an array of
 * DeliveryPersonDTO. That type comes from the Restaurant DTO namespace.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetDeliveryPersonsRequest : AbstractMessage
    {
        public GetDeliveryPersonsRequest()
        {
        }
    }

    [TypeScriptMessage]
    public class GetDeliveryPersonsResponse : AbstractMessage
    {
        public GetDeliveryPersonsResponse()
        {
            // Statuses starts as a zero-length array, so an unfilled response holds an empty list
            // rather than null.
            Statuses = new DeliveryPersonDTO[0];
        }

        public DeliveryPersonDTO[] Statuses { get; set; }
    }
}
