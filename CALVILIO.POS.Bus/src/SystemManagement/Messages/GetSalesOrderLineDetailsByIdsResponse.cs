/*
 * Response message returning an array of SalesOrderLineDetailsDTO in LineDetails for the ids sent
 * in the request; LineDetails starts empty, not null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderLineDetailsByIdsResponse : PosMessages.AbstractMessage
    {
        public GetSalesOrderLineDetailsByIdsResponse()
        {
            // default values
            LineDetails = new PosDTO.SalesOrderLineDetailsDTO[0];
        }   

        public PosDTO.SalesOrderLineDetailsDTO[] LineDetails { get; set; }
    }
}
