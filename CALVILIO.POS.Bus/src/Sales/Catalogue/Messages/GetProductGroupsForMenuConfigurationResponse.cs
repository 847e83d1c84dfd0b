/*
 * Response message carrying product group DTOs as an array; the constructor starts it at length
 * zero, so a response with no groups reads as empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class GetProductGroupsForMenuConfigurationResponse: AbstractMessage
    {
        public GetProductGroupsForMenuConfigurationResponse()
        {
            ProductGroups = new ProductGroupForSaleDTO[0];
        }

        public ProductGroupForSaleDTO[] ProductGroups { get; set; }
    }
}
