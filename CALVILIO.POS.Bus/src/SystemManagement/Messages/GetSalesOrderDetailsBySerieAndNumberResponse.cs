/*
 * Response message carrying one SalesOrderDetailsDTO, the same type returned when an order is
 * looked up by id; Details is created up front, so it is not null by default.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderDetailsBySerieAndNumberResponse : PosMessages.AbstractMessage
    {
        public GetSalesOrderDetailsBySerieAndNumberResponse()
        {
            // default values
            Details = new PosDTO.SalesOrderDetailsDTO();
        }

        public PosDTO.SalesOrderDetailsDTO Details { get; set; }
    }
}
