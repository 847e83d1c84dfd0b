/*
 * Same shape as the by-category request, but filtering by a family id that defaults to zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetProductsForMenuConfigurationByFamilyRequest: AbstractMessage
{
    public int FamilyId { get; set; }

    public GetProductsForMenuConfigurationByFamilyRequest()
    {
        FamilyId = 0;
    }
}
