/*
 * Reply message carrying the product sales by time frame report bytes; the constructor sets Report
 * to an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductSalesByTimeFrameFileReportResponse : AbstractMessage
    {
        public GetProductSalesByTimeFrameFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
