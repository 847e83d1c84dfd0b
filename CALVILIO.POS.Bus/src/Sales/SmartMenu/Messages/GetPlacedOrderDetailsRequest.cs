/*
 * Asks for the details of a placed order by its ticket's global id, which is Guid.Empty until set.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetPlacedOrderDetailsRequest : AbstractMessage
{
    public GetPlacedOrderDetailsRequest()
    {
        TicketGlobalId = Guid.Empty;
    }

    public Guid TicketGlobalId { get; set; }
}
