/*
 * Asks for shopping cart data for a smart menu order; Order starts as a fresh SmartMenuOrderDTO
 * with its own defaults.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetShoppingCartDataRequest : AbstractMessage
{
    public GetShoppingCartDataRequest()
    {
        Order = new SmartMenuOrderDTO();
    }

    public SmartMenuOrderDTO Order { get; set; }
}
