/*
 * Reply message holding the product sales report as bytes; Report is an empty array after
 * construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductSalesFileReportResponse : AbstractMessage
    {
        public GetProductSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
