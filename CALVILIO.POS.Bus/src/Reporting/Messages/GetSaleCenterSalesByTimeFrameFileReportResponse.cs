/*
 * Reply message returning the sale center sales by time frame report as bytes, with Report
 * starting as an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetSaleCenterSalesByTimeFrameFileReportResponse : AbstractMessage
    {
        public GetSaleCenterSalesByTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
