/*
 * Reply message carrying the table companions by time frame report as bytes; Report starts as an
 * empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTableCompanionsByTimeFrameFileReportResponse : AbstractMessage
    {
        public GetTableCompanionsByTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
