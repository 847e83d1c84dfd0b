/*
 * Request message selecting a sales order by its integer id, which defaults to 0 when the sender
 * leaves it unset.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderDetailsRequest : PosMessages.AbstractMessage
    {
        public GetSalesOrderDetailsRequest()
        {
            // default values
            SalesOrderId = 0;
        }   

        public int SalesOrderId { get; set; }
    }
}
