/*
 * Request and response pair for the web print result of a system close-out, identified by an
 * integer id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetSystemCloseOutWebPrintResultRequest : AbstractMessage
    {
        public GetSystemCloseOutWebPrintResultRequest()
        {
            SystemCloseOutId = 0;
        }

        public int SystemCloseOutId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSystemCloseOutWebPrintResultResponse : AbstractMessage
    {
        /// <summary>
        /// No constructor sets Result, so it stays null until assigned.
        /// </summary>
        public WebPrintResultDTO Result { get; set; }
    }
}
