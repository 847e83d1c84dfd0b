/*
 * Bus response whose All property holds internal order DTOs, started as an empty array by the
 * constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetAllInternalOrdersResponse : AbstractMessage
{
    public GetAllInternalOrdersResponse()
    {
        this.All = [];
    }

    public InternalOrderDTO[] All { get; set; }
}
