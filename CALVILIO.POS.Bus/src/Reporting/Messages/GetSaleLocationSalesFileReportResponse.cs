/*
 * Reply message carrying the sale location sales report bytes; Report starts as an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetSaleLocationSalesFileReportResponse : AbstractMessage
    {
        public GetSaleLocationSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
