/*
 * Response message returning SalesOrderInListDTO summaries in SalesOrders, initialised to an empty
 * array so a reply with no orders still holds a list.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPendingSalesOrdersByProductResponse : AbstractMessage
{
    public GetPendingSalesOrdersByProductResponse()
    {
        SalesOrders = [];
    }

    public SalesOrderInListDTO[] SalesOrders { get; set; }
}
