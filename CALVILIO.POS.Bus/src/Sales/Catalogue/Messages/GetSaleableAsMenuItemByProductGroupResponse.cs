/*
 * Returns the menu-item products of the group as an array that starts empty rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMenuItemByProductGroupResponse: AbstractMessage
{
    public ProductForSaleDTO[] Products { get; set; }

    public GetSaleableAsMenuItemByProductGroupResponse()
    {
        Products = new ProductForSaleDTO[0];
    }
}
