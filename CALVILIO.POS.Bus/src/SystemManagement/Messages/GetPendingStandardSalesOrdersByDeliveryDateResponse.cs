/*
 * Response message returning full SalesOrderDTO objects from the restaurant sales DTOs rather than
 * list summaries; the SalesOrders array starts empty instead of null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPendingStandardSalesOrdersByDeliveryDateResponse : AbstractMessage
{
    public GetPendingStandardSalesOrdersByDeliveryDateResponse()
    {
        SalesOrders = [];
    }
    
    public SalesOrderDTO[] SalesOrders { get; set; }
}
