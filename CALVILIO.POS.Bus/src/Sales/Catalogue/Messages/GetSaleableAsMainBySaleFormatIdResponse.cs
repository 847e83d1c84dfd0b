/*
 * Returns one product for the sale format, never null on a new instance since the constructor
 * builds a default one.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainBySaleFormatIdResponse: AbstractMessage
{
    public ProductForSaleDTO Product { get; set; }

    public GetSaleableAsMainBySaleFormatIdResponse()
    {
        Product = new ProductForSaleDTO();
    }
}
