/*
 * Asks for main products in one product group of a given type for a ticket; type defaults to
 * Family and both ids to zero, matching ProductGroupForSaleDTO's defaults.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Ordering;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainByProductGroupRequest: AbstractMessage
{
    public ProductGroupType ProductGroupType { get; set; }

    public int TicketId { get; set; }

    public int ProductGroupId { get; set; }

    public GetSaleableAsMainByProductGroupRequest()
    {
        ProductGroupType = ProductGroupType.Family;
        TicketId = 0;
        ProductGroupId = 0;
    }
}
