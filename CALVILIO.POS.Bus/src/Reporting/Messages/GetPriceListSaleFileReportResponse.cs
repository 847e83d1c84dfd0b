/*
 * Reply message whose Report holds the price list sales report as bytes and is empty, not null,
 * when constructed.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetPriceListSaleFileReportResponse : AbstractMessage
    {
        public GetPriceListSaleFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
