/*
 * Response to CloseBusinessDayRequest. It adds no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class CloseBusinessDayResponse : AbstractMessage
    {
    }
}
