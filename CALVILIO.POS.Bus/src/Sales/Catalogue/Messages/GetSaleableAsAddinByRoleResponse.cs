/*
 * Returns the allowed addin products as full ProductForSaleDTO entries, empty rather than null by
 * default.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsAddinByRoleResponse: AbstractMessage
{
    public ProductForSaleDTO[] AllowedAddins { get; set; }

    public GetSaleableAsAddinByRoleResponse()
    {
        AllowedAddins = new ProductForSaleDTO[0];
    }
}
