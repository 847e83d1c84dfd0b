/*
 * Asks for one main product by product id in the context of a ticket, both ids defaulting to zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByProductIdRequest: AbstractMessage
{
    public int ProductId { get; set; }

    public int TicketId { get; set; }

    public GetSaleableAsMainByProductIdRequest()
    {
        ProductId = 0;
        TicketId = 0;
    }
}
