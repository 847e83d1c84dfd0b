/*
 * Looks up a main product by price look-up code text for a given ticket; the code starts empty and
 * the ticket id at zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByPriceLookUpCodeRequest: AbstractMessage
{
    public string PriceLookUpCode { get; set; }

    public int TicketId { get; set; }

    public GetSaleableAsMainByPriceLookUpCodeRequest()
    {
        PriceLookUpCode = string.Empty;
        TicketId = 0;
    }
}
