/*
 * Asks which products may be added as addins for one addin role on one ticket, with a flag for
 * addins inside a menu.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsAddinByRoleRequest: AbstractMessage
{
    public int AddinRoleId { get; set; }

    public int TicketId { get; set; }

    public bool IsAddinInMenu { get; set; }

    public GetSaleableAsAddinByRoleRequest()
    {
        AddinRoleId = 0;
        TicketId = 0;
        IsAddinInMenu = false;
    }
}
