/*
 * Searches main products by text for a ticket, optionally restricted to one POS id; a null
 * OnlyInPosId leaves that filter unset.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByTextRequest: AbstractMessage
{
    public string Text { get; set; }

    public int TicketId { get; set; }

    public int? OnlyInPosId { get; set; }

    public GetSaleableAsMainByTextRequest()
    {
        Text = string.Empty;
        TicketId = 0;
        OnlyInPosId = null;
    }
}
