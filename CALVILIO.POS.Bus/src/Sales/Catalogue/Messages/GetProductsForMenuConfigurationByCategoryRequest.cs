/*
 * Asks for products to use in menu configuration within one category, by integer id, which
 * defaults to zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetProductsForMenuConfigurationByCategoryRequest: AbstractMessage
{
    public int CategoryId { get; set; }

    public GetProductsForMenuConfigurationByCategoryRequest()
    {
        CategoryId = 0;
    }
}
