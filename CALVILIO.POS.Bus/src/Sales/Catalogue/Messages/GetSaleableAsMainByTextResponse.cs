/*
 * Returns the products matching a text search together with an integer MaxResults, which is zero
 * until a handler sets it.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByTextResponse: AbstractMessage
{
    public ProductForSaleDTO[] Products { get; set; }

    public int MaxResults { get; set; }

    public GetSaleableAsMainByTextResponse()
    {
        Products = new ProductForSaleDTO[0];
        MaxResults = 0;
    }
}
