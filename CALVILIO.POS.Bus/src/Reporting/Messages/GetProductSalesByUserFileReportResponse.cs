/*
 * Reply message returning the product sales by user report as bytes, with Report starting empty
 * rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductSalesByUserFileReportResponse : AbstractMessage
    {
        public GetProductSalesByUserFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
