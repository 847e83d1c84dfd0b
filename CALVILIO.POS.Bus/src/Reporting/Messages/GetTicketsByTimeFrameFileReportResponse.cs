/*
 * Reply message carrying the tickets by time frame report bytes, with Report starting empty rather
 * than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTicketsByTimeFrameFileReportResponse : AbstractMessage
    {
        public GetTicketsByTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
