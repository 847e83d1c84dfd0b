/*
 * Reply message returning the tickets by sale center report as bytes, with Report initialised to
 * an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTicketsBySaleCenterFileReportResponse : AbstractMessage
    {
        public GetTicketsBySaleCenterFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
