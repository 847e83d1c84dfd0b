/*
 * Response message holding an order's details in one SalesOrderDetailsDTO, the same as the
 * by-serie-and-number response; Details starts as a new instance rather than null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderDetailsResponse : PosMessages.AbstractMessage
    {
        public GetSalesOrderDetailsResponse()
        {
            // default values
            Details = new PosDTO.SalesOrderDetailsDTO();
        }   

        public PosDTO.SalesOrderDetailsDTO Details { get; set; }
    }
}
