/*
 * Returns the products found in the group as an array that starts empty rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByProductGroupResponse: AbstractMessage
{
    public ProductForSaleDTO[] Products { get; set; }

    public GetSaleableAsMainByProductGroupResponse()
    {
        Products = new ProductForSaleDTO[0];
    }
}
