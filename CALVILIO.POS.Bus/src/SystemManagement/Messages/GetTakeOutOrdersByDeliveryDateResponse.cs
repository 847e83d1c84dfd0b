/*
 * Response message returning full SalesOrderDTO items from the Sales.Restaurant DTOs namespace,
 * not the SystemManagement list DTOs; SalesOrders starts as an empty array.
 */
using PosSalesDTO = CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetTakeOutOrdersByDeliveryDateResponse : PosMessages.AbstractMessage
    {
        public GetTakeOutOrdersByDeliveryDateResponse()
        {
            // default values
            SalesOrders = new PosSalesDTO.SalesOrderDTO[0];
        }

        public PosSalesDTO.SalesOrderDTO[] SalesOrders { get; set; }
    }
}
