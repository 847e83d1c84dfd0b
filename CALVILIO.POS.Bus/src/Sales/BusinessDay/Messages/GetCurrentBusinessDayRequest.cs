/*
 * Request with no fields that asks for the current business day.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class GetCurrentBusinessDayRequest : AbstractMessage
    {
    }
}
