/*
 * Asks for ticket data tied to a location code, which starts as an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetTicketDataFromLocationCodeRequest : AbstractMessage
{
    public GetTicketDataFromLocationCodeRequest()
    {
        LocationCode = string.Empty;
    }

    public string LocationCode { get; set; }
}
