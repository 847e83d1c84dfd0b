/*
 * Reply message carrying the product sales by offer report as bytes, with Report starting as an
 * empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductSalesByOfferFileReportResponse : AbstractMessage
    {
        public GetProductSalesByOfferFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
