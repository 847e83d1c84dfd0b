/*
 * Bus response, marked IsBlocking true, holding inventory-line-for-edition DTOs in an array
 * started empty by the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetInventoryLinesFromCountsResponse : AbstractMessage
{
    public GetInventoryLinesFromCountsResponse()
    {
        this.Lines = [];
    }

    public InventoryLineForEditionDTO[] Lines { get; set; }
}
