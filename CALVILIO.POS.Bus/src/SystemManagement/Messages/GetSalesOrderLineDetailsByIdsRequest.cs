/*
 * Request message carrying several sales order ids at once in SalesOrdersIds, which starts as an
 * empty array rather than null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderLineDetailsByIdsRequest : PosMessages.AbstractMessage
    {
        public GetSalesOrderLineDetailsByIdsRequest()
        {
            // default values
            SalesOrdersIds = new int[0];
        }   

        public int[] SalesOrdersIds { get; set; }
    }
}
