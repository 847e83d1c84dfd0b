/*
 * Reply message whose Report byte array holds the major group sales report and starts empty rather
 * than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetMajorGroupSalesFileReportResponse : AbstractMessage
    {
        public GetMajorGroupSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
