/*
 * Asks for the sale formats of one product as main items for a ticket; both ids default to zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainFormatsByProductRequest: AbstractMessage
{
    public int ProductId { get; set; }

    public int TicketId { get; set; }

    public GetSaleableAsMainFormatsByProductRequest()
    {
        ProductId = 0;
        TicketId = 0;
    }
}
