/*
 * Reply carrying a DeliveryNoteDraftDTO. The constructor creates an empty one, so Draft is
 * non-null until the sender replaces it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetDeliveryNoteDraftResponse : AbstractMessage
    {
        public GetDeliveryNoteDraftResponse()
        {
            Draft = new DeliveryNoteDraftDTO();
        }

        public DeliveryNoteDraftDTO Draft { get; set; }
    }
}
