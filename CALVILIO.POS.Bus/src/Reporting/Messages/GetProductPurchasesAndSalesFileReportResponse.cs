/*
 * Reply message carrying the product purchases and sales report bytes; Report is an empty array
 * after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductPurchasesAndSalesFileReportResponse : AbstractMessage
    {
        public GetProductPurchasesAndSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
