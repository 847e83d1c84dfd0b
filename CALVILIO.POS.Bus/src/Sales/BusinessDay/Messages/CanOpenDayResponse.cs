/*
 * Answer to CanOpenDayRequest. CanOpen defaults to false with an empty Reason, so a response that
 * was never filled in reads as a refusal.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class CanOpenDayResponse : AbstractMessage
    {
        public CanOpenDayResponse()
        {
            CanOpen = false;
            Reason = string.Empty;
        }

        public bool CanOpen { get; set; }
        public string Reason { get; set; }
    }
}
