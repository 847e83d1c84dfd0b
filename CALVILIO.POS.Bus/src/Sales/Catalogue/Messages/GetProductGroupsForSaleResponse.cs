/*
 * Returns the product groups available for sale as an array, empty rather than null on a new
 * instance.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetProductGroupsForSaleResponse: AbstractMessage
{
    public ProductGroupForSaleDTO[] ProductGroups { get; set; }

    public GetProductGroupsForSaleResponse()
    {
        ProductGroups = new ProductGroupForSaleDTO[0];
    }
}
