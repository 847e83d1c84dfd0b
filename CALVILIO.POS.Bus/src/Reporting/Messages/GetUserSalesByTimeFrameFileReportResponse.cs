/*
 * Bus message carrying a finished report file as raw bytes in Report, which starts as an empty
 * array rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetUserSalesByTimeFrameFileReportResponse : AbstractMessage
    {
        public GetUserSalesByTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }

    }
}
