/*
 * Request message that selects a sales order by a Serie string and a Number together; Serie starts
 * as an empty string and Number starts at 0.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderDetailsBySerieAndNumberRequest : PosMessages.AbstractMessage
    {
        public GetSalesOrderDetailsBySerieAndNumberRequest()
        {
            // default values
            Serie = "";
            Number = 0;

        }   

        public string Serie { get; set; }

        public int Number { get; set; }
    }
}
