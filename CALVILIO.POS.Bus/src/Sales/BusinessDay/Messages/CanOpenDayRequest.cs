/*
 * Request with no fields that asks whether a business day can be opened.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class CanOpenDayRequest : AbstractMessage
    {
    }
}
