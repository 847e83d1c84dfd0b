/*
 * Request message with no fields; the type alone makes the request, and the response carries the
 * schedule table.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetPriceListScheduleTableRequest : PosMessages.AbstractMessage
    {
        public GetPriceListScheduleTableRequest()
        {
        }
    }
}
