/*
 * Returns the menu-configuration products of a family; the array starts empty, so an unfilled
 * reply reads as no results.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetProductsForMenuConfigurationByFamilyResponse: AbstractMessage
{
    public ProductForMenuConfigurationDTO[] Products { get; set; }

    public GetProductsForMenuConfigurationByFamilyResponse()
    {
        Products = new ProductForMenuConfigurationDTO[0];
    }
}
