/*
 * Reply message carrying the table companions by sale center report as bytes; Report starts as an
 * empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTableCompanionsBySaleCenterFileReportResponse : AbstractMessage
    {
        public GetTableCompanionsBySaleCenterFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
