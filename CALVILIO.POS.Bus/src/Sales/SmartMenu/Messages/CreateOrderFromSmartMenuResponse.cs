/*
 * Reply to order creation. It carries the final ticket identifier as a string, which stays empty
 * until set.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class CreateOrderFromSmartMenuResponse : AbstractMessage
{
    public CreateOrderFromSmartMenuResponse()
    {
        FinalTicketId = string.Empty;
    }

    public string FinalTicketId { get; set; }
}
