/*
 * Request/response pair that fetches one pending sales order by id, together with a training-mode
 * flag. These default to 0 and false, and the response constructor creates an empty SalesOrderDTO
 * so Order is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPendingSalesOrderByIdRequest : AbstractMessage
{
    public GetPendingSalesOrderByIdRequest()
    {
        OrderId = 0;
        IsTrainingMode = false;
    }
    
    public int OrderId { get; set; }

    public bool IsTrainingMode { get; set; }
}

[TypeScriptMessage]
public class GetPendingSalesOrderByIdResponse : AbstractMessage
{
    public GetPendingSalesOrderByIdResponse()
    {
        Order = new SalesOrderDTO();
    }

    public SalesOrderDTO Order { get; set; }
}
