/*
 * Asks for menu-item products of a product group, passing the whole ProductGroupForSaleDTO rather
 * than just its id, plus a ticket id.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMenuItemByProductGroupRequest: AbstractMessage
{
    public ProductGroupForSaleDTO ProductGroup { get; set; }

    public int TicketId { get; set; }

    public GetSaleableAsMenuItemByProductGroupRequest()
    {
        ProductGroup = new ProductGroupForSaleDTO();
        TicketId = 0;
    }
}
