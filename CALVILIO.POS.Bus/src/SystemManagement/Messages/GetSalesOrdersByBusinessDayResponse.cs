/*
 * Response message listing sales orders as SalesOrderInListDTO items in SalesOrders, which starts
 * as an empty array rather than null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrdersByBusinessDayResponse : PosMessages.AbstractMessage
    {
        public GetSalesOrdersByBusinessDayResponse()
        {
            // default values
            SalesOrders = new PosDTO.SalesOrderInListDTO[0];
        }   

        public PosDTO.SalesOrderInListDTO[] SalesOrders { get; set; }
    }
}
