/*
 * Returns the matching menu-configuration products as an array that starts empty, so no results
 * and an unfilled reply look the same.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetProductsForMenuConfigurationByCategoryResponse: AbstractMessage
{
    public ProductForMenuConfigurationDTO[] Products { get; set; }

    public GetProductsForMenuConfigurationByCategoryResponse()
    {
        Products = new ProductForMenuConfigurationDTO[0];
    }
}
